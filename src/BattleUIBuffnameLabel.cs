/*
 * Pooled label that follows a target's on-screen position in LateUpdate. It hides adjustTransform
 * while the target is behind the battle camera. main_ must be set before SetTarget, and StopChase
 * leaves the label where it last was.
 */
using UnityEngine;

public class BattleUIBuffnameLabel : MonoBehaviour {
	protected Transform targetTransform;
	
	[SerializeField]
	protected Transform adjustTransform;
	
	public Battle.UI.BattlUIActionLabel target_buff_name_sprite;
	public BattleMain main_; // OnDestroy時の修正用
	
	private Transform thisTransform;
	public Vector3 add_pos_offset = Vector3.zero; // 加算オフセット用
	
	private void Awake () {
		thisTransform = transform;
	}
	
	public void SetTarget ( Transform target ) {
		targetTransform = target;
	}
	
	public void StopChase () {
		// With a null target LateUpdate skips ChaseTarget, so the label stops moving.
		targetTransform = null;
	}
	
	private void LateUpdate () {
		if ( targetTransform != null ) {
			ChaseTarget();
		}
	}
	
	private void ChaseTarget () {
		if(main_.maya_camera.mayacamera.transform.InverseTransformPoint(targetTransform.position).z < 0){
			//ターゲットがカメラの後ろにあったら表示を消す
			adjustTransform.gameObject.SetActive(false);
		}else{
			adjustTransform.gameObject.SetActive(true);
		}
		var screenPos = main_.maya_camera.mayacamera.WorldToScreenPoint(targetTransform.position);
		// The pixel offset is added in screen space before conversion, so -30 in y moves the label
		// 30 pixels down. z is then pinned to 2.5.
		screenPos = main_.ui_camera.ScreenToWorldPoint(screenPos + add_pos_offset);
		screenPos.z = 2.5f;
		thisTransform.position = screenPos;		
	}
}
