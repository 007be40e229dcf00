/*
 * Keeps a UI panel over a character by projecting a point below that character's HP gauge through
 * the 3D battle camera into the UI camera every frame. Until SetTarget is called, Update does
 * nothing. The circle coroutine scales from 0 up to 1.1, then settles back to 1.0.
 */
using UnityEngine;
using System.Collections;

public class ActionMarker : MonoBehaviour
{
	[SerializeField]
	private Transform circle_action_tf_; // UIのPanel

	[SerializeField]
	private Transform circle_tf_; // Animationの設定先
	[SerializeField]
	private ScaleAnimation circle_scale_;
	
	private CharacterControl target_;
	
	public void SetTarget( CharacterControl target)
	{
		this.target_ = target;
	}

	public void Update()
	{
		this.SetHeight();
	}


	public void SetHeight()
	{
		if( target_ != null)
		{
			// ViewportToScreenPointではスクリーン座標が取れないのでWorldToScreenPointから持ってくる
			Vector3 pos = target_.tf_HpGauge_.position;
			// Halves the world height, so a gauge at y = 3.0 is projected from y = 1.5. The x and
			// z values stay unchanged.
			pos.y = pos.y/2; // 縦幅の中心をとるため
			// The world point becomes a screen pixel position in the battle camera. The UI camera
			// then turns that position back into its own world space.
			Vector3 orgUIScreenPoint = target_.GetManager.maya_camera.mayacamera.WorldToScreenPoint( pos );
			Vector3 resultPos = target_.GetManager.battle_main.ui_camera.ScreenToWorldPoint(orgUIScreenPoint);
			
			circle_action_tf_.position = resultPos;
		}
	}
	
	public void CircleActionChangeActive( bool flag )
	{
		circle_action_tf_.gameObject.SetActive(flag);
	}
	
	/// <summary>
	/// ランク表示の拡大縮小
	/// </summary>
	private IEnumerator StartCircleAnimation()
	{
		circle_tf_.localScale = Vector3.zero;
		circle_scale_.paramStart = 0.00f;
		circle_scale_.paramEnd	 = 1.10f;
		circle_scale_.play();
		// Checks the tween once per frame. The second phase starts only after the first has ended.
		while( circle_scale_.isEnd() == false )
		{
			yield return null;
		}

		circle_scale_.paramStart = 1.10f;
		circle_scale_.paramEnd	 = 1.00f;
		circle_scale_.play();
		while( circle_scale_.isEnd() == false )
		{
			yield return null;
		}
	}

}
