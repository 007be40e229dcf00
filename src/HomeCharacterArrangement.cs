/*
 * Places home-screen characters in a classroom background and moves them around a grid of seats
 * and aisles. Initialization must run first, because it stores the HomeMain and pool system that
 * the background loader and CreateCharacter use. BackGroundLoadCoroutine then spawns the classroom
 * and keeps its ClassRoomChairManager for the chair methods. CreateCharacter registers each
 * character in character_list and, for grid placement, marks a cell of used_pos_list.
 * ChangeDontUsePosition and the SetDontUsePosition overloads free the old cell and mark the new
 * one when a character moves. Volume tweens set the shadow alpha of every registered character.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// 家の中のキャラクターの管理
public class HomeCharacterArrangement : MonoBehaviour
{
	/// <summary>
	/// Set false when background loading starts and true once the classroom is spawned.
	/// ClassRoomDespawn only despawns the background while it is true.
	/// </summary>
	public bool bg_load_ = false;

	// 登場人物位置取り数
	const int pos_x_count = 8;
	/// <summary>
	/// The second grid index has six slots. The chair methods divide it by 2, so each pair of slots
	/// shares one of three chairs.
	/// </summary>
	const int pos_y_count = 3*2;
	const int desk_x_count = 5;
	const int desk_y_count = 3;
	const int root_x_count = 3;

	private PoolSystem pool_system_;
	HomeMain main_;

	// オートアバタの当たり判定
	[SerializeField]GameObject model_collider_;

	// オートアバタの親
	[SerializeField]Transform model_parent_;

	// 授業風景の椅子
	ClassRoomChairManager chair_manaegr_;

	// キャラクターのリストの作り出し
	public List<HomeCharacterControl> character_list = new List<HomeCharacterControl>();

	// 会話時の重なりの設定
	[SerializeField]VolumAnimation volum_animation_;
	/// <summary>
	/// Base shadow colour. Its alpha of 0.7 is multiplied by the volume tween value, so a tween
	/// value of 0.5 gives 0.35.
	/// </summary>
	Color shadow_color_ = new Color(0.6f,0.5f,0.4f,0.7f);



	// キャラクタの生成時の状態
	// 使用されていないキャラクターのステートを記録
	bool[,] used_pos_list = new bool[pos_x_count,pos_y_count];

	/// <summary>
	/// Pool tag created in Initialization. It is used for the background and, unless
	/// CreateCharacter is given another tag, for character resources.
	/// </summary>
	string pool_tag_ = "Home";

	/// <summary>
	/// Each entry is initialised in Initialization and matched to a character by personality in
	/// CreateCharacter.
	/// </summary>
	[SerializeField]List<HomeWaitProbabilityParam> probability_params_ = new List<HomeWaitProbabilityParam>();

	/// <summary>
	/// Must be called before the other methods here, because the background loader, CreateCharacter
	/// and the camera helpers read main_ and pool_system_.
	/// </summary>
	public void Initialization(HomeMain main)
	{
		main_ = main;

		pool_system_ = GameSystem.instance.pool_system;
		pool_system_.CreateTag(pool_tag_);

		foreach(HomeWaitProbabilityParam param in probability_params_)
		{
			param.Init();
		}


		// 会話時の重なりの設定の割り当て
		volum_animation_.OnTween += new Action<float>(ChangeShadowAlpha);
	}

	/// <summary>
	/// Reuses a pooled copy of the classroom prefab when there is one; otherwise it loads the
	/// prefab asynchronously from Resources, polling once per frame. The spawned instance must
	/// carry a ClassRoomChairManager, because the chair methods index into it.
	/// </summary>
	public IEnumerator BackGroundLoadCoroutine()
	{
		bg_load_ = false;

		string resources_name = "bg_classroom_00";

		Transform bg_ = pool_system_.GetPoolPrefab(pool_tag_,resources_name);
		if(bg_ == null)
		{
			ResourceRequest reg = Resources.LoadAsync("Prefabs/Home/" +resources_name);

			while(reg.isDone==false){
				yield return null;
			}

			bg_ = (reg.asset as GameObject).transform;
		}
		chair_manaegr_ = pool_system_.Spawn(pool_tag_,bg_,Vector3.zero,Quaternion.identity,null).GetComponent<ClassRoomChairManager>();

		bg_load_ = true;
	}

	/// <summary>
	/// Only the character whose id matches gets true; every other registered character gets false.
	/// </summary>
	public void SetAdvState(int character_id)
	{
		main_.view_control.AngleReset(true);
		foreach(HomeCharacterControl ctrl in character_list)
		{
			ctrl.SetAdvState(ctrl.character_id == character_id);
		}

		main_.home_room_camera.PlayCameraIn();
	}

	public void ExitAdvState()
	{
		main_.view_control.AngleReset(false);
		foreach(HomeCharacterControl ctrl in character_list)
		{
			ctrl.ExitAdvState();
		}
		main_.home_room_camera.PlayCameraOut();
	}
	
	/// <summary>
	/// StartCoroutine runs CreateCharacter up to its first yield, and the control is added to
	/// character_list before that yield, so index 0 exists when it is read here. It is this
	/// character only if the list was empty. The login setup itself waits in wait_login until the
	/// model has started.
	/// </summary>
	public HomeCharacterControl SetLoginState(int character_id)
	{
		StartCoroutine(CreateCharacter(character_id,false));
		main_.view_control.AngleReset(true);

		StartCoroutine(wait_login(character_list[0]));
		return character_list[0];
	}

	/// <summary>
	/// Same pattern as SetLoginState, but the character resources use the "introduce" pool tag and
	/// wait_introduce applies the introduce state.
	/// </summary>
	public HomeCharacterControl SetIntroduceState(int character_id)
	{
		StartCoroutine(CreateCharacter(character_id,false,"introduce"));
		main_.view_control.AngleReset(true);

		StartCoroutine(wait_introduce(character_list[0]));
		return character_list[0];
	}

	/// <summary>
	/// Polls each frame until the character reports on_start, because the introduce state needs the
	/// loaded model.
	/// </summary>
	IEnumerator wait_introduce(HomeCharacterControl ctrl)
	{
		while(ctrl.on_start == false)
		{
			yield return null;
		}

		ctrl.SetIntroduceState();
	}

	/// <summary>
	/// Polls each frame until on_start is set before the login setup is applied.
	/// </summary>
	IEnumerator wait_login(HomeCharacterControl ctrl)
	{
		while(ctrl.on_start == false)
		{
			yield return null;
		}
		// キャラクターのセットアップ
		ctrl.SetLogInState(true);
	}

	/// <summary>
	/// 保持してるオブジェクトを削除
	/// </summary>
	public void ClassRoomDespawn()
	{
		GameSystem game_system = GameSystem.instance;
		game_system.sound_ctrl.SoundDataClear("sound_menu");

		foreach(HomeCharacterControl character in character_list)
		{
			HomeCharacterCollider[] cols = character.colliders_;
			
			Destroy(cols[0].gameObject);
			Destroy(cols[1].gameObject);

			character.character_resources_manager_.CharacterDespawn();
			Destroy(character.gameObject);
		}
		// chair_manaegr_ is only assigned once loading finished, so the background is despawned
		// only in that case.
		if(bg_load_)
		{
			pool_system_.Despawn(pool_tag_,chair_manaegr_.transform,0f);
		}
	}

	/// <summary>
	/// 全キャラクターのボイスをロードと生成
	/// </summary>
	/// <returns>The character coroutine.</returns>
	public IEnumerator AllCreateCharacter(List<int> list)
	{
		// 暫定的なカウントをする
		GameSystem.instance.now_loading.play();

		// Runs up to eight passes. Each pass draws a random id, starts that character's creation
		// with grid placement, downloads its three event scripts and removes the id from the
		// caller's list, so the passed list is consumed. With fewer than eight ids, the remaining
		// passes do nothing. For example, id 10000012 gives 12, formatted as 012, so the scripts
		// are home_event_012_a, _b and _c.
		for(int i=0;i<8;++i)
		{
			if(list.Count > 0)
			{
				int num = UnityEngine.Random.Range(0,list.Count);
				StartCoroutine(CreateCharacter(list[num],true));
				HomeEventCtrl home_event_ctrl = home_main.adventure_main.home_event_ctrl;
				StartCoroutine(home_event_ctrl.lua_downLoadCoroutine("home_event_"+(list[num]%10000000).ToString("D3")+"_a"));
				StartCoroutine(home_event_ctrl.lua_downLoadCoroutine("home_event_"+(list[num]%10000000).ToString("D3")+"_b"));
				StartCoroutine(home_event_ctrl.lua_downLoadCoroutine("home_event_"+(list[num]%10000000).ToString("D3")+"_c"));

				list.RemoveAt(num);
			}
		}

		// 形成キャラクター数を数えられたらゲージ読込終わり
		while(true)
		{
			// Waits until every registered character has on_start set. With no characters, the
			// first check passes at once.
			bool load = true;
			foreach(HomeCharacterControl ctrl in character_list)
			{
				if(ctrl.on_start == false)
				{
					load = false;
					break;
				}
			}
			if(load)
			{
				break;
			}
			yield return null;
		}
		GameSystem.instance.now_loading.stop();
	}

	/// <summary>
	/// 紹介時のキャラクターのリソースをロードする
	/// </summary>
	/// <returns>The resources load.</returns>
	public IEnumerator AllIntroduceResourcesLoad()
	{
		List<int> result_introduce_list_ = new List<int>();

		GameSystem.instance.downloading.play();

		result_introduce_list_ = new List<int>(GameSystem.instance.home_resources_manager.GetNewCharacterList());

		List<int> id_list = new List<int>();
		int count = 0;
		// Ids are loaded four at a time. For example, ten ids give batches of 4, 4 and 2, with
		// count stepping 0, 4, 8, 12.
		while(result_introduce_list_.Count > count){

			// ギリギリのメモリでの限界人数
			for(int i=0;i<4;++i)
			{
				if(result_introduce_list_.Count > count){
					id_list.Add(result_introduce_list_[count]);	
				}
				count++;
			}
			// Each batch finishes before the next one starts, and two empty frames follow it.
			yield return StartCoroutine(IntroduceResourcesLoad(id_list));
			id_list.Clear();
			yield return null;
			yield return null;	// メモリーリソースの待ち時間
		}

		GameSystem.instance.downloading.end();
	}

	/// <summary>
	/// 紹介用のリソースのロード処理
	/// </summary>
	/// <returns>The resources load.</returns>
	/// <param name="id_list">C id list.</param>
	IEnumerator IntroduceResourcesLoad(List<int> id_list)
	{
		// キャラボイスのロード
		List <HomeVoiceLoader> voice_load_list_ = new List<HomeVoiceLoader>();
		// Creates one temporary HomeVoiceLoader object per id, parented here. All of them are
		// started, then polled each frame until every one reports is_load, and then destroyed.
		foreach(int id in id_list)
		{
			GameObject obj = new GameObject("resources_load_"+id);
			obj.transform.parent = transform;
			HomeVoiceLoader loader =	obj.AddComponent<HomeVoiceLoader>();
			voice_load_list_.Add(loader);
			loader.character_id = id;
		}

		// An empty batch skips loading entirely.
		if(voice_load_list_.Count > 0){
			foreach(HomeVoiceLoader loader in voice_load_list_){
				loader.load(main_);
			}

			while(true){
				bool is_load = true;
				foreach(HomeVoiceLoader loader in voice_load_list_){
					if(loader.is_load == false){
						is_load = false;	
					}
				}
				if(is_load == true) break;
				
				yield return null;
			}

			foreach(HomeVoiceLoader loader in voice_load_list_){
				Destroy (loader.gameObject);
			}
			voice_load_list_.Clear();
		}

	}

	// ホームのキャラクターを削除
	public void DeleteCharacter(HomeCharacterControl chara)
	{
		// Besides destroying the colliders and resources, this removes the character from
		// character_list, so later shadow updates and state changes no longer reach it.
		foreach(HomeCharacterCollider col in chara.colliders_)
		{
			Destroy (col.gameObject);
		}
		chara.character_resources_manager_.CharacterDespawn();
		character_list.Remove(chara);

		Destroy(chara.gameObject);
	}

	/// <summary>
	/// ホームのキャラクターを生成
	/// </summary>
	/// <returns>The character.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="use_postion">If set to <c>true</c> use postion.</param>
	IEnumerator CreateCharacter(int id , bool use_postion , string tag = null)
	{
		// Builds one character from the model_collider_ prefab under model_parent_. Everything
		// before the first yield runs synchronously inside StartCoroutine, including registration
		// in character_list, so callers can read the list right after starting it. The model
		// itself finishes loading later.
		GameObject obj = null;
		obj = GameObject.Instantiate(model_collider_) as GameObject;
		obj.transform.parent = model_parent_;
		obj.name = "model_"+id;
		HomeCharacterControl ctrl = obj.GetComponent<HomeCharacterControl>();
		ctrl.character_arrangement = this;
		// Grid placement claims a free cell, positions the object there and loads the home voice.
		// Otherwise the character sits on the conversation anchor rotated 180 degrees, and its
		// voice is marked loaded without being loaded.
		if( use_postion )
		{
			// ポジションを空けてる位置を取り出し
			int[] pos = GetDontUsePosition();

			// キャラのポジションの位置を決める
			HomeCharacterControl.HomeRoomPositionManager room_pos = new HomeCharacterControl.HomeRoomPositionManager();
			room_pos.SetPositionIndex(pos);
			ctrl.position_manager = room_pos;
			obj.transform.localPosition = room_pos.GetPostion();
			// 高さの設定を追加
			switch(GameSystem.instance.data_system.resources_data_system.GetCharacterAvatarDictionary(id).height_type)
			{
			// move_time is scaled by 1.1, 1.0 or 0.9 by height type. height_ is set to 0, 1 or 2,
			// matching the three chair anchors that GetChairAnchorPosition indexes by height.
			case ResourcesAvatar.ModelType.kLow:
				room_pos.move_time *= 1.1f;
				ctrl.height_ = 0;
				break;
			case ResourcesAvatar.ModelType.kMiddle:
				room_pos.move_time *= 1.0f;
				ctrl.height_ = 1;
				break;
			case ResourcesAvatar.ModelType.kHight:
				room_pos.move_time *= 0.9f;
				ctrl.height_ = 2;
				break;
			}

			// For example, id 10000012 gives vo_home_0012. ctrl.VoiceLoaded is passed as the
			// callback for when the sound data is loaded.
			string voice_name = "vo_home_"+(id%10000000).ToString("D4");
			GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/home/",voice_name,ctrl.VoiceLoaded);
		}
		else
		{
			ctrl.transform.parent = adv_anchor_transform_;
			ctrl.transform.localPosition = Vector3.zero;
			ctrl.transform.localEulerAngles = Vector3.up*180f;
			ctrl.VoiceLoad = true;
		}

		ctrl.character_id = id;

		// 登録
		character_list.Add(ctrl);

		// Character resources use the given pool tag, or the home tag when none is given.
		CharacterResourcesManager chara_manager = obj.AddComponent<CharacterResourcesManager>();
		// tagの設定
		if(tag != null)
		{
			chara_manager.SetTagName(tag);
		}
		else
		{
			chara_manager.SetTagName(pool_tag_);
		}

		ctrl.character_resources_manager_ = chara_manager;
		StartCoroutine(chara_manager.loadCoroutine (id , CharacterResourcesManager.ControlType.Normal));

		// Polls each frame until the model resources are loaded. The setup below needs the
		// animator, motion control and shadow that the load provides.
		while(chara_manager.is_load == false){
			yield return null;
		}

		chara_manager.CharacterInitialize(CharacterResourcesManager.ControlType.Normal , true , false);
		chara_manager.body_tf.localEulerAngles = new Vector3(0f,180f,0f);
		ctrl.motion_ctrl = (chara_manager.motion_control as MotionControl);
		ctrl.motion_ctrl.animator = chara_manager.animator;

		ctrl.model_ctrl = ctrl.gameObject.AddComponent<ModelControl>();
		ctrl.model_ctrl.motion_ctrl = chara_manager.motion_control as MotionControl;
		ctrl.model_ctrl.resources_manager = chara_manager;
		
		// 状態初期化
		CharacterPersonality personality = GameSystem.instance.data_system.dictionary_data_system.GetCharacterDictionary(id).personality;
		// The wait-probability parameter is the entry whose personality matches this character's;
		// List.Find yields null when none matches.
		ctrl.Initializ(probability_params_.Find((HomeWaitProbabilityParam item)=>{return item.personality_ == personality;}));
		
		// 影をつける
		Utility.SetLayerAllChildren( chara_manager.ShadowCtrl.transform , LayerMask.NameToLayer("Background"));
		chara_manager.ShadowCtrl.shadow_color = shadow_color_;
		// Uses the current volume value, so a character created during a tween matches the others.
		chara_manager.ShadowCtrl.shadow_alpha = shadow_color_.a * volum_animation_.vol_param;

		// スピーチをつけるキャラクタのレンダラを格納
		ctrl.renderes = new List<Renderer>(ctrl.gameObject.GetComponentsInChildren<Renderer>());

		// レイヤーの変更
		foreach(HomeCharacterCollider col in ctrl.colliders_)
		{
			// Collider objects go on the Character layer.
			col.gameObject.layer = LayerMask.NameToLayer("Character");
		}
		chara_manager.SetIconLayer("Effect");
		// Emotion icons billboard toward the camera's central eye-line anchor.
		chara_manager.SetEmotionalIconBillbordTarget(main_.home_room_camera.GetEyeLineAnchor(Anchor.Centor));
	}

	public int GetMaxPositionx
	{
		get{ return pos_x_count;}
	}

	/// <summary>
	/// 指定した机の椅子を引く
	/// </summary>
	/// <param name="x_pos">The x position.</param>
	/// <param name="y_pos">The y position.</param>
	/// <param name="push">If set to <c>true</c> push.</param>
	public void ChairPush(int x_pos,int y_pos , bool push)
	{
		// y_pos/2 maps two grid slots onto one chair, so y_pos 4 and 5 both use chair 2 in column
		// x_pos.
		chair_manaegr_.chars_list_[x_pos][y_pos/2].PlayChair(push);
	}

	/// <summary>
	/// イスを引いた状態に
	/// </summary>
	public void ChairPull(int x_pos,int y_pos)
	{
		chair_manaegr_.chars_list_[x_pos][y_pos/2].SetPullChair();
	}

	public Vector3 GetChairAnchorPosition(int x_pos,int y_pos,int height)
	{
		// height selects one of the chair's three anchors. The world position is converted into
		// model_parent_ space so it can serve as a localPosition for characters parented there.
		Vector3 pos = model_parent_.InverseTransformPoint(chair_manaegr_.chars_list_[x_pos][y_pos/2].GetAnchor(height).position);
		return pos;
	}

	public Transform model_parent{
		get{return model_parent_;}
	}
	
	/// <summary>
	/// 視点となるカメラ
	/// </summary>
	/// <value>The camera transform.</value>
	public Transform camera_transform_{
		get{
			return main_.home_room_camera.GetEyeLineAnchor(Anchor.Centor);
		}
	}
	
	public Transform adv_anchor_transform_{
		get{
			return main_.home_room_camera.adv_anchor_transform;
		}
	}

	public Transform login_anchor_transform_{
		get{
			return main_.home_room_camera.login_adv_anchor_transform;
		}
	}

	public HomeMain home_main
	{
		get{return main_;}
	}
	
	/********** ポジション情報の変更 **********/
	/// <summary>
	/// 指定した位置の指定方向へ移動
	/// </summary>
	/// <returns><c>true</c>, if position used was changed, <c>false</c> otherwise.</returns>
	/// <param name="current_pos">Current position.</param>
	public bool ChangeDontUsePosition(HomeCharacterControl.HomeRoomPositionManager current_pos)
	{
		// Keeps the old indices so the direction can be derived after the move. Returns false when
		// no move happens.
		int temp_z = current_pos.GetPositionIndex[0];
		int temp_x = current_pos.GetPositionIndex[1];
		
		// 使われてる机の位置情報を取得
		if(current_pos.is_desk){
			// Desk cells only move along xAxis.
			if(SetDontUsePosition(current_pos , HomeCharacterControl.HomeRoomPositionManager.previous_move.xAxis) == false)return false;
			
		}
		else if(current_pos.is_pathway)
		{
			// Pathway cells only move along zAxis.
			if(SetDontUsePosition(current_pos , HomeCharacterControl.HomeRoomPositionManager.previous_move.zAxis) == false)return false;
		}
		else
		{
			// On other cells, a coin flip tries xAxis if the last move was not along it. Otherwise
			// zAxis is tried if the last move was not along it; failing that, nothing moves.
			int rnd = UnityEngine.Random.Range(0,2);
			if(rnd > 0 && current_pos.previous_move_ != HomeCharacterControl.HomeRoomPositionManager.previous_move.xAxis)
			{
				// 横軸
				if(SetDontUsePosition(current_pos , HomeCharacterControl.HomeRoomPositionManager.previous_move.xAxis) == false)return false;
			}
			else if(current_pos.previous_move_ != HomeCharacterControl.HomeRoomPositionManager.previous_move.zAxis)
			{
				// 縦軸
				if(SetDontUsePosition(current_pos , HomeCharacterControl.HomeRoomPositionManager.previous_move.zAxis) == false)return false;
			}
			else
			{
				return false;
			}
		}
		
		// If the first index got smaller the direction is left, and if it got larger it is right.
		// If the first index is unchanged, a smaller second index gives back and a larger one
		// gives front.
		if(temp_z > current_pos.GetPositionIndex[0]){
			current_pos.to_move = HomeCharacterControl.HomeRoomPositionManager.move.left;
		}else if(temp_z < current_pos.GetPositionIndex[0]){
			current_pos.to_move = HomeCharacterControl.HomeRoomPositionManager.move.right;
		}else if(temp_x > current_pos.GetPositionIndex[1]){
			current_pos.to_move = HomeCharacterControl.HomeRoomPositionManager.move.back;
		}else if(temp_x < current_pos.GetPositionIndex[1]){
			current_pos.to_move = HomeCharacterControl.HomeRoomPositionManager.move.front;
		}
		
		return true;
	}

	/// <summary>
	/// True while a character holds that cell. pos is ordered {first index, second index}, as
	/// returned by GetDontUsePosition.
	/// </summary>
	public bool GetPositionUsed(int[] pos){
		return used_pos_list[pos[0] , pos[1]];
	}
	
	/// <summary>
	/// 指定した位置の両端を設定
	/// </summary>
	/// <returns>The don't use.</returns>
	/// <param name="horizontal">Horizontal.</param>
	/// <param name="fix_num_X">Fix number x.</param>
	/// <param name="fix_num_Y">Fix number y.</param>
	public List <int> GetDontUse(bool horizontal, int fix_num_X , int fix_num_Y)
	{
		// Xに対する列に使われていない位置を渡す
		List <int> list = new List<int>();
		
		// Collects free cells along one line, moving outward from the fixed cell in both
		// directions and stopping each direction at the first occupied cell; the downward scan
		// never reaches index 0. horizontal varies the first index, otherwise the second. For
		// example, with horizontal, fix_num_X 3, cell 5 used and cells 0 to 4 free, the result is
		// 4, 2, 1.
		if(horizontal){
			// 外側の処理
			// Xを固定して、増加
			for(int x=fix_num_X+1;x<pos_x_count;++x){
				if(used_pos_list[x,fix_num_Y] == false){	// 空いている位置
					list.Add(x);
				}else{
					break;
				}
			}
			
			// 内側の処理
			for(int x=fix_num_X-1;x>0;--x){
				if(used_pos_list[x,fix_num_Y] == false){	// 空いている位置
					list.Add(x);
				}else{
					break;
				}
			}
		}
		else
		{
			// 外側の処理
			// Xを固定して、増加
			for(int y=fix_num_Y+1;y<pos_y_count;++y){
				if(used_pos_list[fix_num_X,y] == false){	// 空いている位置
					list.Add(y);
				}else{
					break;
				}
			}
			
			// 内側の処理
			for(int y=fix_num_Y-1;y>0;--y){
				if(used_pos_list[fix_num_X,y] == false){	// 空いている位置
					list.Add(y);
				}else{
					break;
				}
			}
		}
		
		return list;
	}

	/// <summary>
	/// 使用されていない机の位置情報を取得
	/// </summary>
	/// <returns>The don't use position.</returns>
	public int[] GetDontUsePosition()
	{
		// 使われてない座標を調べる
		int z = 0;
		int x = 0;
		// Draws random cells with first index 0 to 7 and an even second index (0, 2 or 4) until it
		// finds a free one, so such a free cell must exist for the loop to end. The cell is then
		// marked used and returned as {first, second}.
		do{
			x = UnityEngine.Random.Range(0,3);
			x *= 2;
			if(x==5){
				z = UnityEngine.Random.Range(1,6);
			}else{
				z = UnityEngine.Random.Range(0,8);
			}
		}while(used_pos_list[z,x]);

		// 使わない机にする
		used_pos_list[z,x] = true;

		// 指定した座標で机の位置情報を取得
		
		return new int[]{z,x};
	}
	
	/// <summary>
	/// 直接座標を指定して移動させる
	/// </summary>
	/// <param name="current_pos">Current position.</param>
	/// <param name="goto_pos">Goto position.</param>
	public void SetDontUsePosition(HomeCharacterControl.HomeRoomPositionManager current_pos, int[] goto_pos)
	{
		// Frees the current cell before marking the target. If goto_pos equals the current cell,
		// the cell therefore stays marked.
		used_pos_list[current_pos.GetPositionIndex[0],current_pos.GetPositionIndex[1]] = false;
		used_pos_list[goto_pos[0],goto_pos[1]] = true;
		current_pos.SetPositionIndex(goto_pos);
	}
	
	/// <summary>
	/// 現在の位置から使われていない位置へ
	/// </summary>
	/// <param name="current_pos">現在の位置</param>
	/// <param name="move">移動方向</param>
	private bool SetDontUsePosition(HomeCharacterControl.HomeRoomPositionManager current_pos,HomeCharacterControl.HomeRoomPositionManager.previous_move move)
	{
		// Returns false and leaves the grid untouched when no free cell lies on the line, or when
		// the character last moved along this axis. Otherwise it picks a cell from the free list,
		// records the axis, moves the occupancy mark and updates the stored index.
		int z = current_pos.GetPositionIndex[0];										// z軸の位置
		int x = current_pos.GetPositionIndex[1];										// x軸の位置
		List<int> list = GetDontUse(move == HomeCharacterControl.HomeRoomPositionManager.previous_move.xAxis ,z,x);			// 使われていない位置
		
		if(list.Count==0 || current_pos.previous_move_ == move){
			list = null;
			return false;
		}

		do{
			if(move == HomeCharacterControl.HomeRoomPositionManager.previous_move.xAxis){
				if(x != 5){
					// 普通の端の処理
					list.Remove(0);
					list.Remove(8);
					if(list.Count <= 0){
						return false;
					}
				}
				z = list[UnityEngine.Random.Range(0,list.Count-1)];
			}else{
				x = list[UnityEngine.Random.Range(0,list.Count-1)];
			}
		}while(used_pos_list[z,x]);		// 指定位置が使われていた場合
		
		list.Clear();	// メモリ解放
		list = null;
		current_pos.previous_move_ = move;


		// 現在の位置の解放
		used_pos_list[current_pos.GetPositionIndex[0],current_pos.GetPositionIndex[1]] = false;
		// 指定位置
		used_pos_list[z,x] = true;

		// 指定した座標で机の位置情報を取得
		current_pos.SetPositionIndex(new int[]{z,x});
		return true;
	}

	// 会話ボリューム処理
	// 影の色
	void ChangeShadowAlpha(float alpha)
	{
		// Registered on volume_animation_.OnTween in Initialization. Characters whose shadow
		// control is still null are skipped.
		foreach(HomeCharacterControl ctrl in character_list)
		{
			if(ctrl.character_resources_manager_.ShadowCtrl != null)
			{
				ctrl.character_resources_manager_.ShadowCtrl.shadow_alpha = shadow_color_.a * alpha;
			}
		}
	}
}
