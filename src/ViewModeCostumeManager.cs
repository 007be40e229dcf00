/*
 * One slot of the character manager's four, adding load coroutines, remembered motion and facial
 * ids, and yaw rotation to CostumeBase. loadCoroutine clears is_load, waits for the resources,
 * builds the character, enables the collider and sets is_load, which CreateCharacter polls. load
 * reloads the current id and goes through ChangeCostume, so pose and gaze carry over, then fires
 * call_back_.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityChan;

/// <summary>
/// キャラクター着せ替えクラス
/// </summary>
public class ViewModeCostumeManager : CostumeBase
{
	/// <summary>
	/// True while the slot holds a character; SetNextCreatIndex picks the lowest false one.
	/// </summary>
	public 	bool		active	= false;	//	キャラ管理クラスだけで使用
	public 	int			index	= -1;		//	キャラ管理クラスだけで使用
	public	System.Action	call_back_;

	public	bool		is_load	= false;	//	ロードが完了したら true

	//--- Update内のInspector情報
	public bool			outline_active_	= true;
	private Transform	cacheed_tranform;
	private	bool		model_active_;	//	model本体のactiveステータス

	//	不整合チェック用
	public	int						play_motion_id_	= 1;//	前回指定したID
	public	int						play_facial_id_ = 1;

	public int						character_id{			get{ return manager.CharacterID; }}
	public Transform				cacheedTranform	{		get{ return cacheed_tranform;}}
	public bool						model_avtive	{		get{ return model_active_;}}

	/// <summary>
	/// Euler y lies in 0 to 360, so 44.9 floors to 44.
	/// </summary>
	public float	GetAngle { get { return Mathf.FloorToInt( cacheed_tranform.eulerAngles.y); } }						//　現在角度を返す
	
	public void	Reset()
	{
		play_motion_id_		=	1;
		play_facial_id_		=	1;
	}
	/// <summary>
	/// モーションを切り替える
	/// </summary>
	/// <param name="motion_dictionary">ポーズ</param>
	public void	PlayMotion(DictionaryViewModeMotion motion_dictionary)
	{
		play_motion_id_ = motion_dictionary.id;
		manager.motion_control.AnimatorCrossFade(motion_dictionary.motion_name, 0.5f);
	}
	/// <summary>
	/// 表情を切り替える
	/// </summary>
	/// <param name="motion_dictionary">表情</param>
	public void	PlayFacialMotion(ResourcesViewModeFacialMotion	motion_dictionary)
	{
		play_facial_id_ = motion_dictionary.id;
		// The face groups are offset by hundreds: eye_id 3 becomes 103, eyebrow_id 3 becomes 203
		// and mouth_id 3 becomes 303.
		manager.motion_control.FaceCrossFade(100+motion_dictionary.eye_id, 2f);
		manager.motion_control.FaceCrossFade(200+motion_dictionary.eyebrow_id, 2f);
		manager.motion_control.FaceCrossFade(300+motion_dictionary.mouth_id, 2f);
	}
	/// <summary>
	/// 右回転
	/// </summary>
	/// <param name="angle">角度</param>
	public void RotateLeft(float angle)
	{
		// Flooring keeps yaw on whole degrees. At yaw 30, RotateLeft(45) sets -15, which reads
		// back as 345.
		cacheed_tranform.eulerAngles=new Vector3(0,Mathf.FloorToInt(	-angle+cacheed_tranform.eulerAngles.y),0);
	}
	/// <summary>
	/// 左回転
	/// </summary>
	/// <param name="angle">角度</param>
	public void RotateRight(float angle)
	{
		cacheed_tranform.eulerAngles=new Vector3(0,Mathf.FloorToInt(	+angle+cacheed_tranform.eulerAngles.y),0);
	}
	/// <summary>
	/// キャラクターを非表示にする
	/// </summary>
	public void CharacterDespawn(){
		
		model_active_=false;
		box_collider.enabled = false;

		manager.CharacterDespawn();
	}
	/// <summary>
	/// キャラクターを表示
	/// </summary>
	/// <param name="id">キャラID</param>
	public IEnumerator loadCoroutine(int id){

		is_load = false;
		model_active_=false;
		yield return manager.loadCoroutine(id,CharacterResourcesManager.ControlType.View);
		CharacterCreate();
		model_active_=true;
		// The collider goes live only once a model exists; CharacterDespawn turns it off again.
		box_collider.enabled = true;
		is_load = true;
	}
	/// <summary>
	/// 着せ替え
	/// </summary>
	public IEnumerator load(){
		yield return manager.loadCoroutine(character_id,CharacterResourcesManager.ControlType.View);
		ChangeCostume();
	}
	//--- CostumeBase override Method
	/// <summary>
	/// キャラクターの生成
	/// </summary>
	public override void CharacterCreate(){
		base.CharacterCreate();
		manager.SetViewModeAnimatorController();
		// The body is turned 180 degrees about Y inside the slot.
		manager.body_tf.localEulerAngles = new Vector3 (0, 180, 0);
	}

	/// <summary>
	/// キャラ変更
	/// </summary>
	public override void ChangeCostume(){
		base.ChangeCostume();
		if(call_back_!=null)call_back_.Invoke();	//　キャラ切り替え終了　コールバック
	}
	//--- CostumeBase protected Method
	protected override void Awake(){
		base.Awake();
		// Cached after base.Awake, so the character manager can use cacheedTranform right after
		// AddComponent.
		cacheed_tranform = transform;
	}
}
