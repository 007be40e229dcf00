/*
 * Runs the view-mode characters through a fixed pool of four ViewModeCostumeManager slots built in
 * Start, so at most four can be shown. MakeChara flags the id active and starts CreateCharacter,
 * which claims a free slot, loads the model and makes it the selection. DeleteChara frees the
 * slot, moves the selection to a neighbouring active slot and despawns it. On each selection
 * change the old slot's bFixEyes goes false and the new one gets fixed_eyes. LateUpdate keeps a
 * marker sprite above the selected character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityChan;

/// <summary>
///  キャラクター管理クラス
/// </summary>
public class ViewModeCharacterManager : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.Camera			ui_camera_;
	[SerializeField]
	private UnityEngine.Camera			main_camera_;
	[SerializeField]
	private UnityEngine.Transform		main_camera_tf_;
	[SerializeField]
	private UnityEngine.Transform		sprite_target_tf_;
	[SerializeField]
	private MapTouchSystemManager		tapSystem;
	[SerializeField]
	private float 	chara_distance_	= 1f;

	private UserParam									user_data_param_;
	private CharacterViewMain							main_;

	/// <summary>
	/// Slot index into chara_list_, not a character id.
	/// </summary>
	private int	select_character_index	= 0;	
	/// <summary>
	/// Count of active slots; raised in CreateCharacter and lowered in DeleteChara.
	/// </summary>
	private	int	total_count				= 0;
	private int	next_create_index		= 0;

	/// <summary>
	/// Filled in Start with every user character id set to false, so its indexer throws for any id
	/// the user doesn't own.
	/// </summary>
	public Dictionary<int,bool>	chara_active_dictionary_=new Dictionary<int, bool>();
	private bool fixed_eyes						= true;

	/// <summary>
	/// Keys are the four slot GameObjects, which also carry the box colliders added in
	/// CostumeBase.Awake.
	/// </summary>
	private Dictionary<GameObject,ViewModeCostumeManager>	chara_model_dictionary_	=new Dictionary<GameObject, ViewModeCostumeManager>();	//	モデル毎登録したnubleをキーにしてキャラを引き出す
	private List<ViewModeCostumeManager>					chara_list_ 			=new List<ViewModeCostumeManager>();			//	生成したチャラクター値

	public event System.Action OnChangeSelectCharacterCallback;

	/* 公開プロパティ */
	public int								select_character_id{get{return	chara_list_[select_character_index].character_id;}}
	public int								total_count_{get{return	total_count;}}
	public	bool							is_fixed_eyes{get{return fixed_eyes;}set{fixed_eyes=value;chara_list_[select_character_index].bFixEyes=fixed_eyes;}}

	public	List<ViewModeCostumeManager>	GetList(){return chara_list_;}

	/// <summary>
	/// シルエットモード切替
	/// </summary>
	public void SetPicture(){
		sprite_target_tf_.gameObject.SetActive(false);
	}
	/// <summary>
	/// ノーマルモード切替
	/// </summary>
	public void SetNormal(){
		// Two or more characters show the marker; one or none hides it.
		if( total_count>1 ){
			sprite_target_tf_.gameObject.SetActive(true);
		}
		else{
			sprite_target_tf_.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// モーションを切り替える
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <param name="motion_dictionary">モーション</param>
	public void PlayMotion(int character_id,DictionaryViewModeMotion motion_dictionary){
		var character=GetViewModeCostumeManager(character_id);
		character.PlayMotion(motion_dictionary);
	}
	/// <summary>
	/// 表情を切り替える
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <param name="motion_dictionary">表情</param>
	public void PlayFacialMotion(int character_id,ResourcesViewModeFacialMotion motion_dictionary){

		var character=GetViewModeCostumeManager(character_id);
		character.PlayFacialMotion(motion_dictionary);
	}
	/// <summary>
	/// 再生中のモーションIDを返す
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <returns>モーションID</returns>
	public int	GetPlayMotionId(int character_id){
		return GetViewModeCostumeManager(character_id).play_motion_id_;
	}
	/// <summary>
	/// 再生中の表情IDを返す
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <returns>表情ID</returns>
	public int	GetPlayFacialMotionId(int character_id){
		return GetViewModeCostumeManager(character_id).play_facial_id_;
	}

	/// <summary>
	/// 3D座標を書く座標から2D座標に変換
	/// </summary>
	void LateUpdate()
	{
		var playerName = GetViewModeCostumeManager(select_character_id);
		// Viewport coordinates are normalised per camera, so the point maps from the 3D camera to
		// the UI camera whatever their pixel sizes.
		var pos = playerName.transform.position+new Vector3(0,1.45f,0);//	ボタンの中央までの距離
		
		//オブジェクトから見たScreen上の2Dの座標
		var screenPos = main_camera_.WorldToViewportPoint (pos);
		//２D座標から
		var uiPos = ui_camera_.ViewportToWorldPoint (screenPos);
		
		sprite_target_tf_.position = uiPos;
	}

	/// <summary>
	/// キャラクターを生成
	/// </summary>
	/// <param name="character_id"></param>
	/// <param name="x"></param>
	/// <param name="z"></param>
	public void MakeChara (int character_id,int x=0,int z=0){
		
		// Rejected when four slots are in use or the id is already placed. The flag is set before
		// the coroutine, so a repeat call during loading returns here.
		if( total_count>=4)return;
		if( chara_active_dictionary_[character_id] )return;
		chara_active_dictionary_[character_id]	= true;
		
		StartCoroutine(CreateCharacter(character_id,x,z));
		// CreateCharacter runs synchronously up to its first yield, so total_count already
		// includes the new character here; placing a second character turns the marker on.
		SetNormal();
	}
	/// <summary>
	/// キャラクターを削除
	/// </summary>
	/// <param name="character_id"></param>
	public void DeleteChara(int character_id){
		// With nothing placed the id is left as is, but the next free slot is still recomputed
		// below.
		if(total_count>0){
			chara_active_dictionary_[character_id]	= false;
			
			var	delete_character=GetViewModeCostumeManager(character_id);
			delete_character.Reset();

			delete_character.active	= false;
			// When the deleted slot was selected, the search goes down for an active slot, then up
			// from 0 if none is found. With slots 0 and 2 active and 0 selected, the downward scan
			// ends at -1 and the upward one stops at 2.
			if(select_character_index>=0){
				if(chara_list_[select_character_index] == delete_character){
					--select_character_index;
					while(select_character_index>=0){
						if(chara_list_[select_character_index].active)
							break;
						--select_character_index;
					}
					if(select_character_index<0){
						++select_character_index;
						while(chara_list_.Count>select_character_index){
							if(chara_list_[select_character_index].active)
								break;
							++select_character_index;
						}
					}
				}
			}
			--total_count;
			// If no active slot was left, the upward scan ends at 4. total_count is then 0, so the
			// index falls back to 0.
			if((select_character_index>=0) && (total_count>0) ){
				chara_list_[select_character_index].bFixEyes=fixed_eyes;
			}
			else {
				select_character_index = 0;
			}
			if(total_count<=1) {
				sprite_target_tf_.gameObject.SetActive(false);
			}
			delete_character.CharacterDespawn();
		}
		// The lowest inactive slot, often the one just freed, becomes the next creation target.
		SetNextCreatIndex();
	}
	/// <summary>
	/// 指定キャラを着せ替え
	/// </summary>
	/// <param name="character_id"></param>
	/// <param name="call_back"></param>
	public void ChangeCos(int character_id,System.Action call_back=null){
		var target = GetViewModeCostumeManager(character_id);
		// The callback stays on the slot after firing, and the next ChangeCos replaces it or
		// clears it with null.
		target.call_back_=call_back;
		// load reloads the same character id and carries its pose and gaze over before invoking
		// the callback.
		StartCoroutine(target.load());
	}
	/// <summary>
	/// 座標をセットする
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <param name="x">座標(x)</param>
	/// <param name="z">座標(z)</param>
	public void LocateChara (int character_id,int x,int z)
	{
		var target = GetViewModeCostumeManager(character_id);
		// List.Find returns null when no slot holds the id, in which case nothing moves.
		if(target!=null)	target.cacheedTranform.localPosition=GetPos(x,z);
	}
	/// <summary>
	/// 角度を返す
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <returns>角度</returns>
	public float GetRotateAngle(int character_id){

		return GetViewModeCostumeManager(character_id).GetAngle;
	}
	/// <summary>
	/// 右回転
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <param name="angle">回転角度(デフォルトでは45)</param>
	public void RotateLeft(int character_id,float angle = 45f){
		GetViewModeCostumeManager(character_id).RotateLeft(angle);
	}
	/// <summary>
	/// 左回転
	/// </summary>
	/// <param name="character_id">キャラID</param>
	/// <param name="angle">回転角度(デフォルトでは45)</param>
	public void RotateRight(int character_id,float angle = 45f){
		GetViewModeCostumeManager(character_id).RotateRight(angle);
	}
	/// <summary>
	/// 選択キャラを設定
	/// </summary>
	/// <param name="character_id">キャラID</param>
	public void SetCurrentChara(int character_id)
	{
	}

	/// <summary>
	/// 画面全体をタッチ時、コールバック
	/// </summary>
	public void OnClickAll(){
	}

	public void ExePose(int character_id){
		Debug.LogWarning("ExePose is obsolete!");
	}

	public void SetAccessorie(int index){
		Debug.LogWarning("SetAccessorie is obsolete!");
	}

	//------- Private Method --------
	/// <summary>
	/// キャラクターをタップした際のコールバック
	/// </summary>
	/// <param name="tap_object">タップされたオブジェクト</param>
	void OnClickBody(GameObject tap_object)
	{
		
		// The order is: release the old gaze, switch the index, notify listeners, then give the
		// new slot fixed_eyes and light its board entry.
		chara_list_[select_character_index].bFixEyes = false;

		if(chara_model_dictionary_.ContainsKey(tap_object))
		{
			var character=chara_model_dictionary_[tap_object];
			select_character_index=	character.index;
			if (OnChangeSelectCharacterCallback != null)
			{
				OnChangeSelectCharacterCallback();
			}

			chara_list_[select_character_index].bFixEyes = fixed_eyes;

			if(main_.arrange_window!=null)
				main_.arrange_window.ChangeBoardActive(
					chara_list_[select_character_index].character_id
					);
		}

	}

	/// <summary>
	/// キャラクターを選択状態に設定
	/// </summary>
	/// <param name="character_id">キャラID</param>
	public void SetActiveByCharaId(int character_id)
	{
		chara_list_[select_character_index].bFixEyes = false;
		
		// Same sequence as OnClickBody, but the slot is found by character id instead of by tapped
		// object.
		var character=GetViewModeCostumeManager(character_id);
		select_character_index=	character.index;
		if (OnChangeSelectCharacterCallback != null)
		{
			OnChangeSelectCharacterCallback();
		}
		
		chara_list_[select_character_index].bFixEyes = fixed_eyes;
		
		main_.arrange_window.ChangeBoardActive(
			chara_list_[select_character_index].character_id
			);
	}
	
	/// <summary>
	/// キャラクターの生成
	/// </summary>
	/// <param name="character_id">生成対象のキャラクターのID</param>
	/// <param name="x"></param>
	/// <param name="z"></param>
	private IEnumerator CreateCharacter(int character_id,int x,int z)
	{
		// Claims the slot before any yield and recomputes next_create_index at once, so a second
		// MakeChara in the same frame takes a different slot.
		var vcm=chara_list_[next_create_index];
		vcm.active=true;
		SetNextCreatIndex();

		++total_count;
		
		vcm.cacheedTranform.localPosition=GetPos(x,z);
		
		StartCoroutine(vcm.loadCoroutine(character_id));
		while(!vcm.is_load)yield return null;
		// Assigning lock_target also records the camera position as the held gaze point and turns
		// the head toward the camera.
		vcm.lock_target = main_camera_tf_;
		if (select_character_index>=0){
			chara_list_[select_character_index].bFixEyes = false;
		}
		select_character_index=vcm.index;
		chara_list_[select_character_index].bFixEyes = fixed_eyes;
	}



	/// <summary>
	/// 座標情報を返す
	/// </summary>
	/// <param name="x">マスのX座標</param>
	/// <param name="z">マスのZ座標</param>
	/// <returns>3D空間上の座標情報</returns>
	UnityEngine.Vector3	GetPos(int x,int z)
	{
		//1PlayerあたりのPlayerを並べる間隔のゲームオブジェクトを配置
		float iPosX = ((chara_distance_/2)*3)-((x)*chara_distance_/2);
		// x steps by half of chara_distance_ from a start of 1.5 distances. With distance 1, x=0
		// gives 1.5, x=3 gives 0 and x=6 gives -1.5; z=2 gives -1 on Z.
		float iPosZ = -(((z)*chara_distance_/2));
		
		return  new Vector3(iPosX, 0 , iPosZ);
	}

	/// <summary>
	/// ゲームオブジェクトの座標に2Dスプライトを表示
	/// </summary>
	/// <returns>The player position.</returns>
	/// <param name="player">Player.</param>
	UnityEngine.Vector3 GetPlayerPos(UnityEngine.Transform player){
		
		//オブジェクトから見たScreen上の2Dの座標
		UnityEngine.Vector3 screenPos = main_camera_.WorldToScreenPoint(player.position);
		screenPos = ui_camera_.ScreenToWorldPoint(screenPos);
		
		return screenPos;
	}
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		main_ = GameObject.Find ("CharacterViewMain").GetComponent<CharacterViewMain>();
		main_.mode_character_manager = this;
		user_data_param_	= GameSystem.instance.data_system.user_param;

		// キャラ表示状態
		chara_active_dictionary_.Clear ();
		// Every user character starts unplaced; MakeChara and the clear popup read these flags by
		// id.
		foreach(UserCharacterParam character in user_data_param_.character_param) {
			chara_active_dictionary_.Add(character.character_id,false);
		}
		GameSystem.instance.pool_system.CreateTag("CharacterView");

		tapSystem.OnTapGameObject+=this.OnClickBody;
		tapSystem.OnTap+=this.OnClickAll;
		
		sprite_target_tf_.localPosition = Vector3.zero;
		
		//	for NewGUI
		for(int i=0;i<4;i++){
			// AddComponent runs the slot's Awake immediately, which adds the
			// CharacterResourcesManager and collider and caches the transform, so cacheedTranform
			// is usable on the next lines.
			var vcm = new GameObject().AddComponent<ViewModeCostumeManager>();
			chara_list_.Add(vcm);
			chara_model_dictionary_.Add(vcm.gameObject,vcm);
			vcm.cacheedTranform.parent = this.transform;
			vcm.cacheedTranform.localEulerAngles = Vector3.zero;
			vcm.index=i;
			vcm.gameObject.name="model_"+i.ToString("D2");
			vcm.active = false;
		}

		Utility.SetLayerAllChildren(this.transform,LayerMask.NameToLayer("Character"));
	}

	private void SetNextCreatIndex()
	{
		// The lowest-numbered inactive slot wins; with all four active the old value stays.
		for(int i=0;i<chara_list_.Count;i++){
			if(!chara_list_[i].active){
				next_create_index=i;
				return;
			}
		}
	}

	public ViewModeCostumeManager GetViewModeCostumeManager(int character_id){
		// Returns the first slot whose manager reports this character id, or null when none does.
		return chara_list_.Find(item => item.character_id == character_id);
	}
}
