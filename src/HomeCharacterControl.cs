/*
 * Drives one home-room character through a state machine whose states are nested here. It starts
 * in HomeCharacterInitializationState, which waits until Initializ has run and voice loading is
 * reported, then cycles through wait, move, talk, listen and sit-down states picked by weights
 * from a HomeWaitProbabilityParam. Grid cells and facing live in the nested
 * HomeRoomPositionManager, which maps integer indices to local positions and keeps the previous
 * facing that the turn coroutine starts from. ADV states hide the model, run a staged load through
 * the home event controller and reveal the model when it finishes; ExitAdvState then returns the
 * model to its room cell through HomeCharacterAdvEndState. Shared flags on the controller
 * (is_wait, is_desc, is_rotation, adv_load_, render_active_) are how states, coroutines and other
 * characters coordinate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several methods use thisTransform, which is assigned only in
/// HomeCharacterInitializationState.OnEnter, so that state must have been entered before Initializ,
/// the ADV methods or the rotation helpers are called.
/// </summary>
public class HomeCharacterControl : 
	StateContextBase<HomeCharacterControl, HomeCharacterControl.HomeCharacterInitializationState>
{
	// *************************************************************************
	#region パブリックメンバー

	/// <summary>
	/// ローディング終わったか
	/// </summary>
	public bool on_start
	{
		// True only when Initializ has finished (on_started_) and voice loading has been reported
		// through VoiceLoaded or the VoiceLoad setter; HomeCharacterInitializationState polls this
		// to move on to waiting.
		get { return on_started_ && voice_load_; }
	}
	
	/// <summary>
	/// ルームアレンジメント
	/// </summary>
	public HomeCharacterArrangement character_arrangement { set { character_arrangement_ = value; } }

	/// <summary>
	/// AdvStateに入ってるか
	/// </summary>
	public bool AdvState { get { return  adv_state; } }
	/// <summary>
	/// 回転中かどうか
	/// </summary>
	public bool is_Rotation { get { return is_rotation; } }

	// 計算の高さ
	public int height_ = 0;

	// IDベース値
	public int character_id = 0;

	public bool body_touched = false;

	/// <summary>
	/// Set while the character sits at a desk, by the seated wait state and the sit-down coroutine,
	/// and cleared when it stands; talk partner searches skip seated characters and
	/// HomeCharacterAdvEndState uses it to return straight to the seated loop.
	/// </summary>
	public bool is_desc = false;

	/// <summary>
	/// AdvLoadComplate
	/// </summary>
	public bool adv_load_ = false;

	/// <summary>
	/// 首が行く目印
	/// </summary>
	[SerializeField]
	private Transform head_look_anchor_ = null;

	/// <summary>
	/// 首が行く目印
	/// </summary>
	[SerializeField]
	private Transform head_look_root_ = null;

	/// <summary>
	/// Scaled by height_ in Initializ, and those reporting GetBody are reparented to the Chest
	/// bone; ADV states disable and re-enable all of them together with the renderers.
	/// </summary>
	[SerializeField]
	public HomeCharacterCollider[] colliders_;

	/// <summary>
	/// True only between HomeCharacterWaitState.OnEnter and OnExit; other characters' talk states
	/// look for neighbours with this set.
	/// </summary>
	public bool is_wait = false;

	/// <summary>
	/// モーション
	/// </summary>
	public MotionControl motion_ctrl;

	/// <summary>
	/// キャラクターリソースマネージャー
	/// </summary>
	public CharacterResourcesManager character_resources_manager_;

	/// <summary>
	/// モデル
	/// </summary>
	public ModelControl model_ctrl = null;

	/// <summary>
	/// ポジション管理
	/// </summary>
	public HomeRoomPositionManager position_manager;
	#endregion

	/// <summary>
	/// Cleared when an ADV state hides the model and set again by that state's OnUpdate once
	/// loading completes, so the reveal block runs once per entry.
	/// </summary>
	public bool render_active_ = true;

	/// <summary>
	/// Duration passed to each partial turn in RotWait, and the wait used by rotations that the
	/// move and sit states start.
	/// </summary>
	public float rotation_time = 0.25f;

	/// <summary>
	/// Renderers toggled as one group when ADV states hide or show the model; SetOutLineSize sets
	/// the outline on each of them.
	/// </summary>
	public List<Renderer> renderes = new List<Renderer>();
	// *************************************************************************
	#region プライベートメンバー
	/// <summary>
	/// ルームアレンジメント
	/// </summary>
	private HomeCharacterArrangement character_arrangement_;

	/// <summary>
	/// 確率param
	/// </summary>
	private HomeWaitProbabilityParam probability_param_;

	/// <summary>
	/// 自分のトランスフォーム
	/// </summary>
	private Transform thisTransform;

	/// <summary>
	/// ADVモードかどうか
	/// </summary>
	private bool adv_state = false;

	/// <summary>
	/// 回転中か
	/// </summary>
	private bool is_rotation = false;

	/// <summary>
	/// ローディングが終わったか
	/// </summary>
	private bool on_started_ = false;

	/// <summary>
	/// ボイス関連のローディングが終わったか
	/// </summary>
	private bool voice_load_ = false;

	/// <summary>
	/// 話しかける対象
	/// </summary>
	HomeCharacterControl talk_target_;

	#endregion

	/// <summary>
	/// 椅子のアンカー位置
	/// </summary>
	public Vector3 GetChairAnchorPosition(int x_pos, int y_pos)
	{
		// Delegates to the arrangement, adding this character's height_; callers pass the cell x
		// index divided by 2 as the chair column, e.g. cell x 4 gives column 2.
		return character_arrangement_.GetChairAnchorPosition(x_pos, y_pos, height_);
	}

	public bool IsPlay(string in_name)
	{
		return motion_ctrl.IsPlay(in_name);
	}

	/// <summary>
	/// アウトラインの太さ
	/// </summary>
	public void SetOutLineSize(float size)
	{
		foreach (Renderer over in renderes)
		{
			// Sets the shader float _BaseOutline on each listed renderer's material; ADV states
			// use 1 when they reveal the model and the end state 1.5.
			over.material.SetFloat("_BaseOutline", size);
		}
	}

	/// <summary>
	/// 座ったままの状態にする
	/// </summary>
	private void SetSitDownLoopState()
	{
		// Puts the character straight into the seated pose without walking or the sit clip: chair
		// column is x / 2 of the current cell, the chair is pulled out, the model is placed on the
		// chair anchor facing 180 degrees and the loop motion plays before the seated wait state
		// starts.
		Vector3 chair_pos = GetChairAnchorPosition(position_manager.GetPositionIndex[0] / 2, position_manager.GetPositionIndex[1]);
		character_arrangement_.ChairPull(position_manager.GetPositionIndex[0] / 2, position_manager.GetPositionIndex[1]);
		thisTransform.localPosition = chair_pos;
		thisTransform.localEulerAngles = Vector3.up * 180;
		motion_ctrl.Play("classroom_loop");
		this.SetState<HomeCharacterSitDownWaitState>();
	}

	public void Play(string in_name, float in_fade)
	{
		motion_ctrl.AnimatorCrossFade(in_name, in_fade);
	}

	/// <summary>
	/// 話しかけられる側にする
	/// </summary>
	public void SetListenerState(HomeCharacterControl speaker)
	{
		// The speaker is stored before the state change because the listener state's OnEnter calls
		// Rotation, which reads talk_target_.
		talk_target_ = speaker;
		this.SetState<HomeCharacterTalkListenerState>();
	}

	/// <summary>
	/// ボイス関連も終わったよ
	/// </summary>
	public void VoiceLoaded()
	{
		// Clears sound data under the home voice name, built as in HomeCharacterAdvMainState: id
		// modulo 10000000 padded to at least four digits, so id 12 gives vo_home_0012.
		string voice_file_name = "vo_home_" + (character_id % 10000000).ToString("D4");
		GameSystem.instance.sound_ctrl.SoundDataClear(voice_file_name);

		voice_load_ = true;
	}

	public bool VoiceLoad
	{
		set { voice_load_ = value; }
	}
	/// <summary>
	/// Collider height scale is (100 + height_ * 5) / 100, so height_ 2 gives 1.1.
	/// </summary>
	public void Initializ(HomeWaitProbabilityParam probability_param)
	{
		this.probability_param_ = probability_param;

		for (var i = 0; i < colliders_.Length; i++)
		{
			colliders_[i].SetHeight((100 + height_ * 5) / 100.0f);
			if (colliders_[i].GetBody)
			{
				// Body colliders follow the Chest bone of the body transform, with zero local
				// rotation and an offset of 0.9 down its local up axis.
				colliders_[i].transform.SetParent(Utility.GetChildTrans(character_resources_manager_.body_tf, "Chest"));
				colliders_[i].transform.localEulerAngles = Vector3.zero;
				colliders_[i].transform.localPosition = Vector3.up * -0.9f;
			}
		}
		{
			// Random.Range(1, 4) on ints yields 1, 2 or 3, which are right, left and front in the
			// move enum, so the starting facing is one of those three; the to_move setter moves
			// the old value into bf_move.
			HomeRoomPositionManager.move set_pos = (HomeRoomPositionManager.move)UnityEngine.Random.Range(1, 4);
			thisTransform.localEulerAngles = GetAngle(set_pos);
			position_manager.to_move = set_pos;

			// One half of the on_start condition; the other half is voice_load_.
			on_started_ = true;
		}
	}

	/// <summary>
	/// Returns the yaw in degrees that faces from p1 to p2 on the XZ plane, in the same convention
	/// as GetAngle: a target at +x gives atan2(0, 1) = 0, plus 90 = 90 (right); a target at -z
	/// gives atan2(1, 0) = 90, plus 90 = 180 (front). Results lie in -90..270.
	/// </summary>
	public float GetAimAngle(Vector3 p1, Vector3 p2)
	{
		float deltaX = p2.x - p1.x;
		float deltaZ = p2.z - p1.z;
		float rad = Mathf.Atan2(-deltaZ, deltaX);
		float deg = rad * Mathf.Rad2Deg + 90;

		return deg;
	}

	public void AdvCharacterMouthTalk()
	{
		// Switches to face motion 399 only when the model is not already talking, so repeated
		// calls do not restart it.
		if (!this.model_ctrl.is_talk)
		{
			Debug.Log("CharacterMouthTalk = On");			
			model_ctrl.SetFaceMoiton("399", 0, 0);
		}
	}

	public void AdvCharacterMouthTalkOff()
	{
		if (model_ctrl.is_talk)
		{
			Debug.Log("CharacterMouthTalk = Off");
			// Restores the mouth id held by the model control rather than a fixed id.
			model_ctrl.SetFaceMoiton(model_ctrl.PlayMouthId.ToString(), 0, 0);
		}
	}	
	
	public void AdvCharacterMouthReset()
	{
		if (model_ctrl.is_talk)
		{			
			// Fades to face motion 300 with a last argument of 0.3 divided by the length of the
			// current state on layer 2 of f_anim, e.g. 0.2 for a 1.5 second state.
			model_ctrl.SetFaceMoiton("300", 0, 0.3f / character_resources_manager_.f_anim.GetCurrentAnimatorStateInfo(2).length);
		}
	}

	public void AdvCharacterReset()
	{
		// Ends any looping motion, hides every character icon, aims head and eyes at the room
		// camera, then resets the mouth if talking.
		this.motion_ctrl.PlayEndLoopAnimation();
		
		character_resources_manager_.SetCharaIconAllOff();
		this.character_resources_manager_.HeadLook(this.character_arrangement_.camera_transform_);
		this.character_resources_manager_.EyeLook(this.character_arrangement_.camera_transform_);

		AdvCharacterMouthReset();
	}

	public void CharacterFacialReset()
	{
		character_resources_manager_.SetFaceCheekPower(0);
		// Resets the three face groups to ids 100, 200 and 300, the same bases that PlayFacial
		// adds eye, eyebrow and mouth ids to.
		model_ctrl.SetFaceMoiton("100", 0, 5);
		model_ctrl.SetFaceMoiton("200", 0, 5);
		model_ctrl.SetFaceMoiton("300", 0, 5);
	}

	public void SetIntroduceState()
	{
		// adv_state is set before the state change so a later ExitAdvState acts; unlike
		// SetAdvState, the transform is not moved to an anchor here.
		adv_state = true;

		this.motion_ctrl.AnimatorPlay("idle", true);
		this.SetState<HomeCharacterAdvIntroduceState>();

	}

	public void SetAdvState(bool active = true)
	{
		// Both branches mark the character as in ADV. With active, model coroutines are stopped,
		// the model is parented to the ADV anchor at the origin facing 180 degrees and the main
		// ADV state runs the event load; without it, only the base ADV state runs, which hides
		// renderers and colliders without loading anything.
		adv_state = true;
		if (active)
		{
			render_active_ = false;

			model_ctrl.StopPlayCoroutine();
			thisTransform.parent = this.character_arrangement_.adv_anchor_transform_;
			thisTransform.localPosition = Vector3.zero;
			thisTransform.localEulerAngles = Vector3.up * 180;

			this.motion_ctrl.AnimatorPlay("idle", true);
			this.SetState<HomeCharacterAdvMainState>();
		}
		else
		{
			this.SetState<HomeCharacterAdvState>();
		}
	}

	public void SetLogInState(bool active = true)
	{
		adv_state = true;
		if (active)
		{
			render_active_ = false;

			model_ctrl.StopPlayCoroutine();
			// Same sequence as SetAdvState, but anchored at the login anchor and entering the
			// login ADV state.
			thisTransform.parent = this.character_arrangement_.login_anchor_transform_;
			thisTransform.localPosition = Vector3.zero;
			thisTransform.localEulerAngles = Vector3.up * 180;
			
			this.motion_ctrl.AnimatorPlay("idle", true);
			this.SetState<HomeCharacterAdvLoginState>();
		}
		else
		{
			this.SetState<HomeCharacterAdvState>();
		}
	}

	public void ExitAdvState()
	{
		// Does nothing unless an ADV entry method set adv_state; adv_state itself is cleared later
		// by HomeCharacterAdvEndState.
		if(!adv_state)
		{
			return;
		}
		bool parent_change_flag = false;
		// Reparents only when needed; the flag records whether the parent changed so spring bones
		// are reset at the end.
		if (thisTransform.parent != this.character_arrangement_.model_parent) {
			parent_change_flag = true;
			thisTransform.parent = this.character_arrangement_.model_parent;
		}
		// Room position comes from the position manager, which adds a small random offset on
		// non-desk cells; pitch and roll are dropped and yaw kept.
		thisTransform.localPosition = position_manager.GetPostion();
		thisTransform.localEulerAngles = new Vector3(0, thisTransform.localEulerAngles.y, 0);
		this.character_resources_manager_.HeadLook(null);
		this.character_resources_manager_.EyeLook(null);
			
		motion_ctrl.AnimatorPlay("idle", true);
		this.SetState<HomeCharacterAdvEndState>();
		
		if (parent_change_flag) {
			// Spring bones are reset only when the parent actually changed, after position, look
			// targets and state have been set.
			character_resources_manager_.SpringBonePositionReset ();
		}
	}
	#region 歩く用メソッド

	public bool ChangeDontUsePosition()
	{

		// Delegates choosing a new cell to the arrangement; HomeCharacterMoveState compares
		// to_move before and after this call to decide whether a turn is needed.
		return character_arrangement_.ChangeDontUsePosition(position_manager);
	}
	public void RotateControl(HomeRoomPositionManager.move to_rot, float rot_time)
	{
		is_rotation = true;
		// The guard stops bf_move from being overwritten with the same value, since the to_move
		// setter copies the old value into bf_move on every assignment; RotWait measures the turn
		// from bf_move.
		if (position_manager.to_move != to_rot)
		{
			position_manager.to_move = to_rot;
		}

		// is_rotation stays true until RotWait finishes; callers poll it.
		StartCoroutine(RotWait(GetAngle(to_rot), rot_time));
	}
	public void RotateControl(HomeRoomPositionManager.move to_rot, float angle, float rot_time)
	{
		is_rotation = true;
		if (position_manager.to_move != to_rot)
		{
			position_manager.to_move = to_rot;
		}

		// Overload for an explicit yaw, used when turning toward another character; to_move still
		// records a grid direction.
		StartCoroutine(RotWait(new Vector3(0, angle, 0), rot_time));
	}


	private void RotHorizontal()
	{
		var move = HomeRoomPositionManager.move.left;
		// Used when both characters share a row (same z index): face left if the target's x index
		// is smaller, otherwise right; the exact yaw comes from GetAimAngle on world positions.
		if (talk_target_.position_manager.GetPositionIndex[0] < position_manager.GetPositionIndex[0])
		{
			move = HomeRoomPositionManager.move.left;
		}
		else
		{
			move = HomeRoomPositionManager.move.right;
		}

		float rotDeg = GetAimAngle(thisTransform.position, talk_target_.thisTransform.position);
		RotateControl(move, rotDeg, rotation_time);
	}
	private void RotVertical()
	{
		var move = HomeRoomPositionManager.move.left;
		if (talk_target_.position_manager.GetPositionIndex[1] < position_manager.GetPositionIndex[1])
		{
			// A target with a smaller z index means front, otherwise back; the starting value left
			// is replaced in both branches.
			move = HomeRoomPositionManager.move.front;
		}
		else
		{
			move = HomeRoomPositionManager.move.back;
		}

		float rotDeg = GetAimAngle(thisTransform.position, talk_target_.thisTransform.position);
		RotateControl(move, rotDeg, rotation_time);
	}

	public void Rotation()
	{
		int range = 5;
		// Absolute floored yaw difference between target and self; a value within 175..185 means
		// the two roughly face each other.
		float check_angle = (float)Math.Abs(Math.Floor(talk_target_.thisTransform.localEulerAngles.y - thisTransform.localEulerAngles.y));

		if (check_angle >= 180 - range && check_angle <= 180 + range)
		{
			// Maps the current facing to two bits: right 0, left 1, front 2, back 3. Bit value 2
			// marks front/back and bit value 1 the negative direction, so calc is +1 for right and
			// front and -1 for left and back.
			int clamping_num =(int)position_manager.to_move - 1;
			int x_axis = clamping_num & 2;
			int posi_nega = clamping_num & 1;
			int calc = 1;
			if (posi_nega > 0)
			{
				calc *= -1;
			}

			int[] my_pos = new int[2];
			int[] eh_pos = new int[2];
			my_pos = position_manager.GetPositionIndex;
			eh_pos = talk_target_.position_manager.GetPositionIndex;

			// If the partner already stands one cell ahead along the facing axis, e.g. facing
			// front at (3, 2) with the partner at (3, 3), no turn is made and is_rotation is
			// cleared directly.
			if (x_axis > 0)
			{
				if (my_pos[0] == eh_pos[0] && my_pos[1] + calc == eh_pos[1])
				{
					is_rotation = false;
					return;
				}
			}
			else
			{
				if (my_pos[0] + calc == eh_pos[0] && my_pos[1] == eh_pos[1])
				{
					is_rotation = false;
					return;
				}
			}
		}

		// Otherwise turn: the same row uses the horizontal rule, any other row the vertical one.
		if (talk_target_.position_manager.GetPositionIndex[1] == position_manager.GetPositionIndex[1])
		{
			RotHorizontal();
		}
		else
		{

			RotVertical();
		}
	}

	public Vector3 GetAngle(HomeRoomPositionManager.move to_move)
	{
		Vector3 angles = Vector3.zero;
		// front faces 180 degrees, back 0, right 90 and left -90; non returns zero.
		switch (to_move) {
		case HomeRoomPositionManager.move.front:
			angles.y = 180;
			break;
		case HomeRoomPositionManager.move.back:
			angles.y = 0;
			break;
		case HomeRoomPositionManager.move.right:
			angles.y = 90;
			break;
		case HomeRoomPositionManager.move.left:
			angles.y = -90;
			break;
		}

		return angles;
	}

	private IEnumerator RotWait(Vector3 rot, float rot_time)
	{
		// DeltaAngle gives the signed shortest difference from the previous facing to the target
		// yaw, in -180..180; positive turns right. rot_count is the number of 90-degree clips, at
		// most 2: from back (0) to front (180) the difference is 180, giving two steps, the first
		// aimed at 90 and the second at 180.
		float difference = Mathf.DeltaAngle(GetAngle(position_manager.bf_move).y, rot.y);
		bool right = difference > 0 ? true : false;
		int rot_count = Mathf.CeilToInt(Mathf.Abs(difference) / 90.0f);

		while (rot_count > 0)
		{	
				// Each step plays a 90-degree turn clip, waits 0.15 seconds, then starts the model
				// rotation over rotation_time; earlier steps aim at the halfway yaw and the last
				// at the final one.
				motion_ctrl.AnimatorCrossFade(!right ? "turn_L_90" : "turn_R_90", 0.01f);
				yield return new WaitForSeconds(0.15f);
				if (rot_count == 1) {
					model_ctrl.SetCharaRotTarget(rot, rotation_time);
				} else {
					model_ctrl.SetCharaRotTarget(new Vector3 (0, rot.y -  difference / 2.0f, 0), rotation_time);
				}
				rot_count--;
		}
		// After turning, crossfades to walk and clears is_rotation 0.15 seconds later, which
		// Rotation callers and the move state wait for; a zero difference comes straight here.
		motion_ctrl.AnimatorCrossFade("walk", 0.5f);
		yield return new WaitForSeconds(0.15f);
		is_rotation = false;
	}
	#endregion
	// *************************************************************************
	#region ステート
	/// <summary>
	/// Adv終了ステート
	/// </summary>
	public class HomeCharacterAdvEndState : StateBase<HomeCharacterControl>
	{
		/// <summary>
		/// Set once the 0.75 second hidden period ends, so the restore block runs one time.
		/// </summary>
		bool active;

		float time = 0.75f;
		public override void OnEnter(HomeCharacterControl context)
		{
			// Model and colliders stay hidden while the character is placed back in the room.
			foreach (var col in context.colliders_)
			{
				col.EnableCllider = false;

			}
			foreach (Renderer over in context.renderes)
			{
				over.enabled = false;
			}
		}
		

		public override void OnUpdate(HomeCharacterControl context)
		{
			if (!active)
			{
				time -= Time.deltaTime;
				if (time < 0)
				{
					active = true;
					foreach (var col in context.colliders_)
					{
						col.EnableCllider = true;			
					}
					foreach (Renderer over in context.renderes)
					{
						over.enabled = true;
					}
					// Restore after the delay: outline width 1.5, no head or eye target, base
					// shader quality, and adv_state cleared so a further ExitAdvState does
					// nothing.
					context.SetOutLineSize(1.5f);
					context.character_resources_manager_.HeadLook(null);
					context.character_resources_manager_.EyeLook(null);
					context.character_resources_manager_.SetShadarQuality(CharacterResourcesManager.ShadarQuality.kBase);
					context.adv_state = false;


					// Characters seated before the event go straight back to the seated loop;
					// others return to waiting.
					if (context.is_desc) {						
						context.SetSitDownLoopState ();
					} else {
						context.SetState<HomeCharacterWaitState> ();		
					}			
				}
			}
			
			
		}
	}
	/// <summary>
	/// Advの紹介
	/// </summary>
	public class HomeCharacterAdvIntroduceState : HomeCharacterAdvState
	{
		
		public override void OnEnter(HomeCharacterControl context)
		{
			// Base OnEnter hides renderers, disables colliders and clears adv_load_ before the
			// load coroutine starts.
			base.OnEnter(context);
			context.render_active_ = false;
			context.StartCoroutine(load(context));
		}

		protected override string GetFileName(int character_id)
		{
			// This event fetches no voice, so the voice callback is signalled here and load() does
			// not wait on it.
			CallBack();
			// Only the last two digits of the id are used, padded to three: id 1234 gives
			// introduce_event_034.
			var file_name = "introduce_event_" + (character_id % 100).ToString("D3");
			
			return file_name;
		}


		public override void OnUpdate(HomeCharacterControl context)
		{
			// Runs once after the load coroutine sets adv_load_: re-enables colliders, aims head
			// and eyes at the camera, raises shader quality, snaps to the anchor facing 180
			// degrees and shows the renderers.
			if (!context.render_active_ && context.adv_load_)
			{
				context.render_active_ = true;
				foreach (var col in context.colliders_)
				{
					col.EnableCllider = true;			
				}
				context.character_resources_manager_.HeadLook(context.character_arrangement_.camera_transform_);
				context.character_resources_manager_.EyeLook(context.character_arrangement_.camera_transform_);
				context.character_resources_manager_.SetShadarQuality(CharacterResourcesManager.ShadarQuality.kTalk);
				context.thisTransform.localPosition = Vector3.zero;
				context.thisTransform.localEulerAngles = Vector3.up * 180;

				// Spring bones are reset after the transform is snapped to the anchor.
				context.character_resources_manager_.SpringBonePositionReset();
				
				foreach (Renderer over in context.renderes)
				{
					over.enabled = true;
				}
				context.SetOutLineSize(1);
			}
		}

	}

	/// <summary>
	/// Advのログイン
	/// </summary>
	public class HomeCharacterAdvLoginState : HomeCharacterAdvState
	{		
		public override void OnEnter(HomeCharacterControl context)
		{
			base.OnEnter(context);
			context.StartCoroutine(load(context));
		}

		protected override string GetFileName(int character_id)
		{			
			// Starts loading the common voice set with CallBack as completion; load() waits on the
			// flag it sets.
			var voice = "vo_common_"+ (character_id % 10000000).ToString("D4");
			GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/common/", voice, CallBack);
			
			// Uses the id modulo 100, e.g. id 1234 gives loginbonus_event_034.
			var file_name = "loginbonus_event_" + (character_id % 100).ToString("D3");
			
			return file_name;
		}
		public override void OnUpdate(HomeCharacterControl context)
		{
			// Same reveal as the introduce state, gated only on adv_load_; render_active_ was
			// cleared by SetLogInState before entering.
			if (!context.render_active_ && context.adv_load_)
			{
				context.render_active_ = true;
				foreach (var col in context.colliders_)
				{
					col.EnableCllider = true;			
				}
				context.character_resources_manager_.HeadLook(context.character_arrangement_.camera_transform_);
				context.character_resources_manager_.EyeLook(context.character_arrangement_.camera_transform_);
				context.character_resources_manager_.SetShadarQuality(CharacterResourcesManager.ShadarQuality.kTalk);
				context.thisTransform.localPosition = Vector3.zero;
				context.thisTransform.localEulerAngles = Vector3.up * 180;
				
				foreach (Renderer over in context.renderes)
				{
					over.enabled = true;
				}
				context.SetOutLineSize(1);
	
			}
		}
	}

	/// <summary>
	/// Advメインのやつ
	/// </summary>
	public class HomeCharacterAdvMainState : HomeCharacterAdvState
	{
		/// <summary>
		/// Minimum hidden time; the reveal needs both this countdown and adv_load_.
		/// </summary>
		float time = 0.75f;
		public override void OnEnter(HomeCharacterControl context)
		{
			base.OnEnter(context);
			context.render_active_ = false;
			context.StartCoroutine(load(context));
		}

		protected override string GetFileName(int character_id)
		{		
			// Starts the home voice load with CallBack as completion; load() calls this after the
			// event controller reset.
			var voice = "vo_home_"+ (character_id % 10000000).ToString("D4");
			GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/home/", voice, CallBack);
			
			// Event name is the id modulo 10000000 padded to at least three digits plus an
			// intimacy suffix, e.g. id 12 with rank 20 gives home_event_012_b.
			var file_name = "home_event_" + (character_id % 10000000).ToString("D3");
			
			var chara_data = GameSystem.instance.data_system.user_param.get_character_data(character_id);
			int feeling = chara_data.feeling_point;
			DictionaryDataIntimacyRank intimacy = GameSystem.instance.data_system.dictionary_data_system.IntimacyRank;
			int rank = intimacy.GetIntimacyRank(feeling);
			
			string rank_suffix = "_a";
			// Rank 35 or more selects _c, 15 to 34 selects _b, anything lower keeps _a.
			if (rank >= 35)
			{
				rank_suffix = "_c";
			}
			else if (rank >= 15)
			{
				rank_suffix = "_b";
			}
			
			file_name += rank_suffix;
			
			return file_name;
		}
		public override void OnUpdate(HomeCharacterControl context)
		{
			// time counts down only while hidden; the reveal runs on the first frame where it is
			// below zero and loading is done.
			if(!context.render_active_)				
			{
				time -= Time.deltaTime;
				if(time < 0 && context.adv_load_)
				{
					context.render_active_ = true;
					foreach (var col in context.colliders_)
					{
						col.EnableCllider = true;			
					}
					context.character_resources_manager_.HeadLook(context.character_arrangement_.camera_transform_);
					context.character_resources_manager_.EyeLook(context.character_arrangement_.camera_transform_);
					context.character_resources_manager_.SetShadarQuality(CharacterResourcesManager.ShadarQuality.kTalk);
					context.thisTransform.localPosition = Vector3.zero;
					context.thisTransform.localEulerAngles = Vector3.up * 180;
					
					foreach (Renderer over in context.renderes)
					{
						over.enabled = true;
					}
					context.SetOutLineSize(1);
					context.character_resources_manager_.SpringBonePositionReset();					
				}
				

				
			}

		}
	}
	
	/// <summary>
	/// Event用処理を書くところ
	/// </summary>
	public class HomeCharacterAdvState : StateBase<HomeCharacterControl>
	{
		/// <summary>
		/// Per-state voice flag set by CallBack; separate from the controller's voice_load_ that
		/// on_start reads.
		/// </summary>
		private bool voice_load_ = false;
		/// <summary>
		/// 始まった時
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnEnter(HomeCharacterControl context)
		{
			// Cleared on each ADV entry so the subclass OnUpdate waits for this load, not an
			// earlier one; renderers and colliders stay hidden until the subclass reveals them.
			context.adv_load_ = false;
			foreach (Renderer over in context.renderes)
			{
				over.enabled = false;
			}
			foreach (var col in context.colliders_)
			{
				col.EnableCllider = false;			
			}
		}
	
		/// <summary>
		/// Subclasses return the event script name and may start a voice load that ends in
		/// CallBack; the base returns an empty name.
		/// </summary>
		protected virtual string GetFileName(int character_id)
		{
			return string.Empty;
		}
		protected void CallBack()
		{
			voice_load_ = true;		
		}
		protected IEnumerator load(HomeCharacterControl context)
		{
			// Loads an event in fixed stages on the event controller, each polled once per frame
			// until its flag is set: reset, script load, make, download, end and load. The voice
			// flag is awaited last, and only then is adv_load_ raised for OnUpdate.
			HomeMain home_main = context.character_arrangement_.home_main;

		
			//ADV初期化
			AdventureCtrl adventure_ctrl = home_main.adventure_main.adv_ctrl;

			// Message UI is initialised once; then its button is set to popup and the menu, skip
			// and log buttons are hidden.
			if (!adventure_ctrl.message_ctrl.is_init) {
				adventure_ctrl.message_ctrl.init (0, "UIMain", 1, true);
			}
			adventure_ctrl.message_ctrl.message_obj.button_obj.state = ButtonState.Popup;
			adventure_ctrl.message_ctrl.menu_button.gameObject.SetActive(false);
			adventure_ctrl.message_ctrl.message_button_skip.gameObject.SetActive(false);
			adventure_ctrl.message_ctrl.message_button_log.gameObject.SetActive(false);
			
			// Points the adventure home scene at this character's model control.
			home_main.adventure_main.home_scene_ctrl.model_ctrl_ = context.model_ctrl;
			
			HomeEventCtrl hec = home_main.adventure_main.home_event_ctrl;
			//過去データ消し
			hec.reset();
			// GetFileName runs only after the reset completes, so any voice load it starts begins
			// after earlier data is cleared.
			while(true)
			{
				if (hec.is_reset) {
					break;
				}
				yield return null;
			}
			
			//イベントファイルのロード
			string load_lua_file = GetFileName(context.character_id);
			hec.lua_load(load_lua_file);
			
			while(true)
			{
				if (hec.is_lua_load) {
					break;
				}
				yield return null;
			}
			
			hec.make();
			while(true)
			{
				if (hec.is_make) {
					break;
				}
				yield return null;
			}
			
			hec.download();
			while(true)
			{
				if (hec.is_download) {
					break;
				}
				yield return null;
			}
			
			hec.end();
			while(true)
			{
				if (hec.is_end) {
					break;
				}
				yield return null;
			}
			
			hec.load();
			while(true)
			{
				if (hec.is_end) {
					break;
				}
				yield return null;
			}

			// Waits for the voice callback; the introduce state already set it inside GetFileName.
			while (!voice_load_)
			{
				if (voice_load_)
				{
					break;
				}
				yield return null;
			}

			// The signal every ADV subclass OnUpdate polls to reveal the model.
			context.adv_load_ = true;
		}
	}

	/// <summary>
	/// 初期化ステート
	/// </summary>
	public class HomeCharacterInitializationState : 
		StateBase<HomeCharacterControl>
	{
		/// <summary>
		/// 始まった時
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnEnter(HomeCharacterControl context)
		{
			// Caches the transform used by most controller methods.
			context.thisTransform = context.transform;
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnUpdate(HomeCharacterControl context)
		{
			// Leaves for waiting once Initializ has run and voice loading is reported.
			if(context.on_start)
			{
				context.SetState<HomeCharacterControl.HomeCharacterWaitState>();
			}
		}
	}

	/// <summary>
	/// 歩くステート
	/// </summary>
	public class HomeCharacterMoveState :
		StateBase<HomeCharacterControl>
	{
		/// <summary>
		/// Sub-steps of one walk: rot waits for the turn coroutine, move waits for the walk timer.
		/// </summary>
		enum State
		{
			rot,
			move,
			wait,
		}
		State current_state;
		float wait_time;
		int move_count = 0;

		/// <summary>
		/// 始まった時
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnEnter(HomeCharacterControl context)
		{
			// Clears the previous-axis record and snapshots to_move so a change made by
			// ChangeDontUsePosition can be detected.
			context.position_manager.previous_move_ = HomeRoomPositionManager.previous_move.Non;
			HomeRoomPositionManager.move move_type = context.position_manager.to_move;
			move_count = 0;
			if (context.ChangeDontUsePosition())
			{
				move_count++;
				// A changed direction means turning first; otherwise walking starts at once,
				// lasting GetNextMoveTime(), move_time per cell between the current and previous
				// index, e.g. 0.75 for one cell.
				if (context.position_manager.to_move != move_type)
				{
					wait_time = context.rotation_time;
					context.RotateControl(context.position_manager.to_move, wait_time);
					current_state = State.rot;
				}
				else
				{

					context.motion_ctrl.AnimatorCrossFade("walk", 0.1f);
					wait_time = context.position_manager.GetNextMoveTime();
					context.model_ctrl.SetCharaPosTarget(context.position_manager.GetPostion(), wait_time, 0);
					current_state = State.move;
				}
				
			}
			else
			{
				// No new cell was taken, so the character goes back to waiting.
				Owner.SetState<HomeCharacterWaitState>();
			}

		}
	
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnUpdate(HomeCharacterControl context)
		{
			// wait_time counts down every frame in both sub-steps but is only checked while
			// moving.
			wait_time -= Time.deltaTime;
			switch(current_state)
			{
				case State.rot:
					{
						if(!context.is_Rotation)
						{
							wait_time = context.position_manager.GetNextMoveTime();
							context.model_ctrl.SetCharaPosTarget(context.position_manager.GetPostion(), wait_time, 0);
							current_state = State.move;
						}
					}
					break;
				case State.move:
					{
						if (wait_time < 0)
						{							
							// After a step, with fewer than two steps taken, Random.Range(0, 2) >
							// 0 gives a one-in-two chance to try another, so one walk covers at
							// most two cells.
							if (move_count < 2 && UnityEngine.Random.Range(0, 2) > 0) {
							
								if (context.ChangeDontUsePosition())
								{
									move_count++;
									wait_time = context.rotation_time;
									context.RotateControl(context.position_manager.to_move, wait_time);
									current_state = State.rot;
								}
								else 
								{

								NextState();
								}
							}
							else
							{

								NextState();
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// 次のステート
		/// </summary>
		private void NextState()
		{
			// Returns to idle before waiting.
			Owner.motion_ctrl.AnimatorCrossFade("idle", 0.1f);
			Owner.SetState<HomeCharacterWaitState>();
		}
	}

	/// <summary>
	/// 立ち上がるステート
	/// </summary>
	public class HomeCharacterSitDownEndState :
		StateBase<HomeCharacterControl>
	{
		int[] left_pos;
		/// <summary>
		/// 始まった時
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnEnter(HomeCharacterControl context)
		{
			// Copy of the current index with x + 1, the cell to stand up into; copying matters
			// because GetPositionIndex returns the manager's own array.
			left_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			left_pos[0]++;
			// If that cell is used, the character stays seated and restarts the seated wait.
			if (!context.character_arrangement_.GetPositionUsed(left_pos))
			{
				context.is_desc = false;
				// Pushes the chair in (column x / 2), reserves the target cell, lowers the model
				// to floor height over 0.5 seconds and plays the stand-up clip.
				Owner.character_arrangement_.ChairPush(Owner.position_manager.GetPositionIndex[0] / 2, Owner.position_manager.GetPositionIndex[1], false);
				Owner.character_arrangement_.SetDontUsePosition(Owner.position_manager, left_pos);
				
				Vector3 pos = context.thisTransform.localPosition;
				pos.y = 0;
				Owner.model_ctrl.SetCharaPosTarget(pos, 0.5f, 0, false);
				context.motion_ctrl.AnimatorCrossFade("classroom_ed", 0.5f);

				// The coroutine is kept so OnExit can stop it if the state changes before idle is
				// reached.
				stand_up_ = StandUpWait(context);
				context.StartCoroutine(stand_up_);
			}
			else 
			{
				context.SetState<HomeCharacterSitDownWaitState>();
			}
		}

		IEnumerator stand_up_;
		public override void OnExit(HomeCharacterControl context)
		{
			if (stand_up_ != null) {
				context.StopCoroutine(stand_up_);
			}
		}

		private IEnumerator StandUpWait(HomeCharacterControl context)
		{
			// Polls until layer 0 of the animator is in the idle state, then returns to waiting.
			while (!context.motion_ctrl.animator.GetCurrentAnimatorStateInfo(0).IsName("idle"))
			{
				yield return null;
			}
			
			context.SetState<HomeCharacterWaitState>();
		}
	}
	/// <summary>
	/// 座るステート
	/// </summary>
	public class HomeCharacterSitDownStartState :
		StateBase<HomeCharacterControl>
	{
	
		int[] right_pos;
		/// <summary>
		/// 始まった時
		/// </summary>
		/// <param name="context">ステートマシンを保持しているOwner</param>
		public override void OnEnter(HomeCharacterControl context)
		{
			// Cell x - 1 is where the character goes to sit; it is reserved only if free,
			// otherwise the state falls back to waiting.
			right_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			right_pos[0]--;
			if (!context.character_arrangement_.GetPositionUsed(right_pos))
			{
				context.character_arrangement_.SetDontUsePosition(Owner.position_manager, right_pos);
				context.motion_ctrl.AnimatorCrossFade("walk", 0.1f);
				// Coroutine kept so OnExit can stop it.
				col = RotateWait(context, context.rotation_time);
				context.StartCoroutine(col);
			}
			else 
			{
				Owner.SetState<HomeCharacterWaitState>();
			}
		}

		IEnumerator col;

		public override void OnExit(HomeCharacterControl context)
		{
			if (col != null) {
				context.StopCoroutine(col);
			}
		}
		private IEnumerator RotateWait(HomeCharacterControl context,float wait_time)
		{
			// Chair anchor at column x / 2 and the same row; its height is kept in tmp and the
			// walk target flattened to y 0.
			Vector3 to_pos = context.GetChairAnchorPosition(Owner.position_manager.GetPositionIndex[0] / 2, right_pos[1]);
			float tmp = to_pos.y;
			to_pos.y = 0;
			// Walks to the chair only when more than 0.05 units away, facing left, over 0.8
			// seconds.
			if (Vector3.Distance(to_pos, context.transform.localPosition) > 0.05f)
			{
				Owner.position_manager.to_move = HomeRoomPositionManager.move.left;
				Owner.model_ctrl.SetCharaPosTarget(to_pos, 0.8f, 0);
				yield return new WaitForSeconds(0.8f);
			}
			
			
			// Turns to front and polls is_rotation until RotWait clears it.
			context.RotateControl(HomeRoomPositionManager.move.front, wait_time);
			while (context.is_rotation)
			{
				yield return null;
			}

			// After 0.4 seconds: mark seated, play the sit clip and push the chair in, then after
			// another second raise the model to chair height over 0.5 seconds.
			yield return new WaitForSeconds(0.4f);
			to_pos.y = tmp;
			context.is_desc = true;
			context.motion_ctrl.AnimatorCrossFade("classroom_st", 0.1f);
			context.character_arrangement_.ChairPush(Owner.position_manager.GetPositionIndex[0] / 2, right_pos[1], true);

			yield return new WaitForSeconds(1.0f);
			context.model_ctrl.SetCharaPosTarget(to_pos, 0.5f, 0, false);
			// Stays here until the animator reaches classroom_loop, then enters the seated wait.
			while (!context.motion_ctrl.animator.GetCurrentAnimatorStateInfo(0).IsName("classroom_loop"))
			{
				yield return null;
			}
			context.SetState<HomeCharacterSitDownWaitState>();
		}
	}

	/// <summary>
	/// 着席待機ステート
	/// </summary>
	public class HomeCharacterSitDownWaitState :
		HomeCharacterWaitStateBase
	{
		public override void OnEnter(HomeCharacterControl context)
		{
			// Seated waiting uses the SitDown probability entry and a default window of 16 to 25
			// seconds, used unless the chosen state data supplies its own time.
			state_ = HomeWaitProbabilityParam.HomeState.SitDown;
			context.is_desc = true;
			random_start_time = 16.0f;
			random_end_time = 25.0f;
			base.OnEnter(context);
		}

		/// <summary>
		/// Seated characters play no body motion from state data; the coroutine yields once and
		/// ends.
		/// </summary>
		protected override IEnumerator PlayMotion(List<HomeCharacterStateData.MotionData> data)
		{
			yield return null;
		}

		/// <summary>
		/// Only the face is reset here; the seated loop motion is left running.
		/// </summary>
		protected override void OnNextState()
		{
			FacialReset();
			if (UnityEngine.Random.Range(0, 1) == 1)
			{
				Owner.SetState<HomeCharacterSitDownWaitState>();
			}
			else
			{
				Owner.SetState<HomeCharacterSitDownEndState>();
			}
			
		}
	}
	/// <summary>
	/// 話しかけられるステート
	/// </summary>
	public class HomeCharacterTalkListenerState : HomeCharacterWaitStateBase
	{
		/// <summary>
		/// Blocks the base wait logic until the turn and settle delay in RotWait finish.
		/// </summary>
		private bool wait_listener = true;
		public override void OnEnter(HomeCharacterControl context)
		{
			state_ = HomeWaitProbabilityParam.HomeState.Reply;
			// Rotation reads talk_target_, which SetListenerState set before this state was
			// entered.
			context.Rotation();
			context.StartCoroutine(RotWait(context));
		}
		public override void OnUpdate(HomeCharacterControl context)
		{
			if (!wait_listener)
			{
				base.OnUpdate(context);
			}
		}

		private IEnumerator RotWait(HomeCharacterControl context)
		{
			// Waits 0.8 seconds before polling is_rotation; after the turn it goes idle and waits
			// another second before base.OnEnter picks reply data and starts its coroutines.
			yield return new WaitForSeconds(0.8f);
			while (context.is_rotation)
			{
				yield return null;
			}
			context.Play("idle", 0.5f);
			yield return new WaitForSeconds(1.0f);
			base.OnEnter(context);
			wait_listener = false;
		}
		/// <summary>
		/// After the reply ends, face and motion are reset and the character returns to waiting.
		/// </summary>
		protected override void OnNextState()
		{
			base.OnNextState();
			Owner.SetState<HomeCharacterWaitState>();
		}
	}
	/// <summary>
	/// しゃべるステート
	/// </summary>
	public class HomeCharacterTalkState : HomeCharacterWaitStateBase
	{
		private HomeCharacterControl target_;

		private HomeCharacterArrangement arrangement;
		bool on_enter;

		int[] right_pos;
		int[] left_pos;
		int[] top_pos;
		int[] under_pos;
		public override void OnEnter(HomeCharacterControl context)
		{

			// The four neighbouring cells: x - 1, x + 1, z - 1 and z + 1 of the current index.
			right_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			right_pos[0]--;
			left_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			left_pos[0]++;
			top_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			top_pos[1]--;
			under_pos = new int[] { Owner.position_manager.GetPositionIndex[0], Owner.position_manager.GetPositionIndex[1] };
			under_pos[1]++;
			List<HomeCharacterControl> have_list = new List<HomeCharacterControl>();
			arrangement = context.character_arrangement_;
			target_ = GetSamePositionHomeCharacterControl(right_pos);
			if (target_ != null) {
				have_list.Add(target_);
			}
			target_ = GetSamePositionHomeCharacterControl(left_pos);
			if (target_ != null) {
				have_list.Add(target_);
			}
			target_ = GetSamePositionHomeCharacterControl(top_pos);
			if (target_ != null) {
				have_list.Add(target_);
			}
			target_ = GetSamePositionHomeCharacterControl(under_pos);
			if (target_ != null) {
				have_list.Add(target_);
			}

			// Seated candidates are removed, then one of the rest is picked uniformly.
			have_list.RemoveAll(item => {
				bool b = true;
				return item.is_desc == b; 
			});



			if (have_list.Count > 0) {
				target_ = have_list [UnityEngine.Random.Range (0, have_list.Count)];
			}

			if (target_ != null) {
				state_ = HomeWaitProbabilityParam.HomeState.Talk;
				// The partner enters its listener state with this character as speaker, and this
				// character turns toward it.
				target_.SetListenerState (context);
				context.talk_target_ = target_;
				context.Rotation ();

				context.StartCoroutine (RotWait (context));
			} else {
				context.SetState<HomeCharacterWaitState> ();
			}

		}

		private HomeCharacterControl GetSamePositionHomeCharacterControl(int[] pos)
		{
			// First character in the arrangement list that is waiting, not seated and on exactly
			// that cell; null when none matches.
			HomeCharacterControl hc = arrangement.character_list.Find(item => 
			                                                          item.is_wait && !item.is_desc && 
			                                                          item.position_manager.GetPositionIndex[0] == pos[0] &&
			                                                          item.position_manager.GetPositionIndex[1] == pos[1]);			
			return hc;
		}
		
		/// <summary>
		/// Unlike the listener, polls is_rotation at once, then waits 0.5 seconds, goes idle, waits
		/// 1 second and only then runs base.OnEnter with the Talk data.
		/// </summary>
		private IEnumerator RotWait(HomeCharacterControl context)
		{
			while (context.is_rotation)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
			context.Play("idle", 0.5f);
			yield return new WaitForSeconds(1.0f);
			on_enter = true;
			base.OnEnter(context);
		}
		public override void OnUpdate(HomeCharacterControl context)
		{
			// Base timing stays off until RotWait has run base.OnEnter.
			if (on_enter) {
				base.OnUpdate (context);
			}
		}

		protected override void OnNextState()
		{
			base.OnNextState();
			Owner.SetState<HomeCharacterWaitState>();
		}
	}
	public class HomeCharacterWaitState : HomeCharacterWaitStateBase
	{
		public override void OnEnter(HomeCharacterControl context)
		{
			state_ = HomeWaitProbabilityParam.HomeState.Wait;
			context.is_wait = true;
			base.OnEnter(context);
		}
		public override void OnExit(HomeCharacterControl context)
		{
			
			context.is_wait = false;
			base.OnExit(context);
		}
		protected override void OnNextState()
		{
			// Picks the next activity from cumulative percentages: rand is an int in 0..98
			// compared with the running sum of Talk, Move and SitDown. E.g. with Talk 20, Move 30,
			// SitDown 10: 0..19 talks, 20..49 moves, 50..59 sits, anything else waits again.
			Dictionary<HomeWaitProbabilityParam.HomeState, HomeWaitProbabilityParam.WatiProbability> provalbility_dic = Owner.probability_param_.probability_dic_;
			base.OnNextState();
			int rand = UnityEngine.Random.Range(0, 99);
			int current_range = 0;

			current_range += provalbility_dic[HomeWaitProbabilityParam.HomeState.Talk].probability_;
			if (rand < current_range)
			{
				Owner.SetState<HomeCharacterTalkState>();
				return;
			}
			
			current_range += provalbility_dic[HomeWaitProbabilityParam.HomeState.Move].probability_;
			if (rand < current_range)
			{
				Owner.SetState<HomeCharacterMoveState>();
				return;
			}

			// Sitting is only offered on cells whose x index is odd and z index even; elsewhere
			// its share falls through to waiting again.
			if (!Owner.position_manager.is_desk && !Owner.position_manager.is_pathway)
			{
				current_range += provalbility_dic[HomeWaitProbabilityParam.HomeState.SitDown].probability_;
				if (rand < current_range)
				{
					Owner.SetState<HomeCharacterSitDownStartState>();
					return;
				}
			}
			
			// Re-entering the wait state picks new state data and a new duration.
			Owner.SetState<HomeCharacterWaitState>();

		}
	}
	
	public class HomeCharacterWaitStateBase :
		StateBase<HomeCharacterControl>
	{
		/// <summary>
		/// Seconds since the timeline started; begins at -0.1 and advances only after the camera
		/// has waited more than 0.25 seconds. The play coroutines compare each item's delay with
		/// it.
		/// </summary>
		protected float current_time;
		
		protected HomeWaitProbabilityParam.HomeState state_;
		/// <summary>
		/// Time the room camera has reported CameraWait without a break; reset to zero when it
		/// stops.
		/// </summary>
		private float start_wait;

		
		/// <summary>
		/// Time before OnNextState; first drawn from random_start_time..random_end_time, then
		/// replaced by the chosen data's range if any data exists.
		/// </summary>
		protected float wait_time = 5.0f;
		protected float random_start_time = 2.0f;
		protected float random_end_time = 15.0f;
		private bool is_play_motion_ = false;

		private bool is_play_facial_ = false;

		/// <summary>
		/// Coroutines started in OnEnter and stopped in OnExit.
		/// </summary>
		private List<IEnumerator> enumerator_list_ = new List<IEnumerator>();

		/// <summary>
		/// Icon ids shown by PlayEmotional, turned off in OnExit.
		/// </summary>
		private List<int> emotional_list = new List<int>();

		public override void OnEnter(HomeCharacterControl context)
		{
			start_wait = 0;
			current_time = -0.1f;
			wait_time = UnityEngine.Random.Range(random_start_time, random_end_time);
			// Looks up the data list for state_, which each subclass sets before calling this.
			List<HomeCharacterStateData> current_datas = context.probability_param_.probability_dic_[state_].state_data_list_;
			
			int limit = 0;
			List<HomeCharacterStateData> weight_list = new List<HomeCharacterStateData>();
			
			// Builds a weighted pool by adding each entry probability_ratio times; ratios 3 and 1
			// give a pool of four with a 75/25 chance, and entries with a ratio of zero or less
			// never appear.
			foreach (HomeCharacterStateData data in current_datas)
			{
				limit += data.probability_ratio;
				if (data.probability_ratio > 0) {
					for (int i = 0; i < data.probability_ratio; i++) {
						//配列を確率通りに入れといて選択式な
						weight_list.Add(data);
					}
				}
			}
			enumerator_list_.Clear();
			if (weight_list.Count > 0) {
				int rand = UnityEngine.Random.Range(0, weight_list.Count);
				HomeCharacterStateData one_data = weight_list[rand];
				// Duration between state_end_time_ and state_end_time_ + state_random_add_time_ of
				// the chosen data.
				wait_time = UnityEngine.Random.Range(one_data.state_end_time_, one_data.state_end_time_ + one_data.state_random_add_time_);
				enumerator_list_.Add(PlayFacial(one_data.facial_data_list_));
				enumerator_list_.Add(PlayMotion(one_data.motion_data_list_));
				enumerator_list_.Add(PlayLookAt(one_data.lookat_data_list_));
				enumerator_list_.Add(PlayEmotional(one_data.emotional_data_list_));
			}
			// Facial, motion, look and emotional coroutines run in parallel, each firing its items
			// as current_time passes their delays.
			foreach (IEnumerator enumerator in enumerator_list_)
			{				
				context.StartCoroutine(enumerator);
			}
		}
		
		public override void OnUpdate(HomeCharacterControl context)
		{
			// Timeline gate: nothing advances until the camera has waited over 0.25 seconds in a
			// row; afterwards current_time grows each frame and OnNextState fires once it passes
			// wait_time.
			if (start_wait > 0.25f) {
				if (wait_time < current_time) {
					OnNextState ();
				}
				current_time += Time.deltaTime;
			} else {
				if (context.character_arrangement_.home_main.home_room_camera.CameraWait) {
					start_wait += Time.deltaTime;
				}else{
					start_wait = 0;
				}
			}
			
		}

		protected virtual void OnNextState()
		{
			// Default end fades the face back and stops looping motion; subclasses then choose the
			// next state.
			FacialReset();
			MotionReset();
		}


		protected void MotionReset()
		{
			// Acts only if PlayMotion or PlayCheek had items to process, so states that played
			// nothing keep the current animation.
			if (is_play_motion_)
			{
				is_play_motion_ = false;
				Owner.motion_ctrl.PlayEndLoopAnimation();
			}
		}

		protected void FacialReset()
		{
			if (is_play_facial_)
			{
				is_play_facial_ = false;
				// Fades eye, eyebrow and mouth groups back to base ids 100, 200 and 300 over 0.5
				// seconds.
				Owner.motion_ctrl.FaceCrossFade(100, 0.5f);
				Owner.motion_ctrl.FaceCrossFade(200, 0.5f);
				Owner.motion_ctrl.FaceCrossFade(300, 0.5f);

			}
		}

		public override void OnExit(HomeCharacterControl context)
		{
			// Cleanup is skipped when there is no context or its GameObject is inactive in the
			// hierarchy.
			if (context == null) {
					return;
				}
			if (context.gameObject.activeInHierarchy)
			{
				// Clears cheek, face, motion, look targets and neck bend, then stops this state's
				// coroutines and turns off each icon it showed.
				context.character_resources_manager_.SetFaceCheekPower(0);	
				FacialReset();
				MotionReset();
				context.character_resources_manager_.HeadLook(null);
				context.character_resources_manager_.EyeLook(null);
				context.character_resources_manager_.AngleZ = 0f;
				
				foreach (IEnumerator enumerator in enumerator_list_)
				{
					context.StopCoroutine(enumerator);
				}

				foreach (int emotional_id in emotional_list)
				{
					context.character_resources_manager_.SetCharaIconOff(emotional_id);
				}
			}
		}
		/// <summary>
		/// 顔のアニメーション
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual IEnumerator PlayFacial(List<HomeCharacterStateData.FacialData> data)
		{
			// Works on a copy so removing fired items leaves the state data intact. After 0.5
			// seconds, items whose delay has passed are applied and removed, iterating backwards
			// so RemoveAt skips nothing, until none remain.
			List<HomeCharacterStateData.FacialData> copy_list = new List<HomeCharacterStateData.FacialData>(data);
			yield return new WaitForSeconds(0.5f);
			bool foreground_character = ForegroundCharacterCheck(); 
			while (copy_list.Count > 0)
			{
				
				is_play_facial_ = true;
				for (int i = copy_list.Count - 1; 0 <= i; i--)
				{
					if (copy_list[i].delay_time_ <= current_time)
					{
						// Foreground-limited items are skipped, though still removed, when another
						// character stands in front; front-angle-limited items apply only while
						// facing front.
						if (!copy_list[i].foreground_limited_ || (!foreground_character && copy_list[i].foreground_limited_))
						{
							if (!copy_list[i].front_angle_limited_ || Owner.position_manager.to_move == HomeCharacterControl.HomeRoomPositionManager.move.front)
							{
								// Data ids are added to the group bases: eye 3 becomes face 103,
								// eyebrow id plus 200, mouth id plus 300, each faded over 2
								// seconds.
								Owner.motion_ctrl.FaceCrossFade(copy_list[i].eye_id_ + 100, 2.0f);
								Owner.motion_ctrl.FaceCrossFade(copy_list[i].eyebrow_id_ + 200, 2.0f);
								Owner.motion_ctrl.FaceCrossFade(copy_list[i].mouth_id_ + 300, 2.0f);
							}
						}

						copy_list.RemoveAt(i);

					}
				}
				
				yield return null;
			}
		}
		/// <summary>
		/// モーションを交換
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual IEnumerator PlayMotion(List<HomeCharacterStateData.MotionData> data)
		{
			// Same delay and filter rules as PlayFacial but without the half-second start; each
			// item crossfades a body motion by name.
			List<HomeCharacterStateData.MotionData> copy_list = new List<HomeCharacterStateData.MotionData>(data);
			bool foreground_character = ForegroundCharacterCheck(); 
			while (copy_list.Count > 0)
			{
				
				is_play_motion_ = true;
				for (int i = copy_list.Count - 1; 0 <= i; i--)
				{
					if (copy_list[i].delay_time_ <= current_time)
					{
						if (!copy_list[i].foreground_limited_ || (!foreground_character && copy_list[i].foreground_limited_))
						{
							if (!copy_list[i].front_angle_limited_ || Owner.position_manager.to_move == HomeCharacterControl.HomeRoomPositionManager.move.front)
							{
								Owner.motion_ctrl.PlayCrossFade(copy_list[i].motion_.ToString(), 0, 0.1f);
							}
						}
						
						copy_list.RemoveAt(i);
						
					}
				}
				
				yield return null;
			}
		}
		/// <summary>
		/// 頬の赤み
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual IEnumerator PlayCheek(List<HomeCharacterStateData.CheekData> data)
		{
			// Same scheme for cheek blush: enabled items set cheek power 0.25, disabled ones 0. It
			// also sets is_play_motion_, so MotionReset runs afterwards.
			List<HomeCharacterStateData.CheekData> copy_list = new List<HomeCharacterStateData.CheekData>(data);
			bool foreground_character = ForegroundCharacterCheck(); 
			while (copy_list.Count > 0)
			{
				
				is_play_motion_ = true;
				for (int i = copy_list.Count - 1; 0 <= i; i--)
				{
					if (copy_list[i].delay_time_ <= current_time)
					{
						if (!copy_list[i].foreground_limited_ || (!foreground_character && copy_list[i].foreground_limited_))
						{
							if (!copy_list[i].front_angle_limited_ || Owner.position_manager.to_move == HomeCharacterControl.HomeRoomPositionManager.move.front)
							{
								if (copy_list[i].cheek_enable_)
								{
									
									Owner.character_resources_manager_.SetFaceCheekPower(0.25f);
								}
								else
								{
								Owner.character_resources_manager_.SetFaceCheekPower(0f);
								}
							}
						}
						
						copy_list.RemoveAt(i);
						
					}
				}
				
				yield return null;
			}
		}

		/// <summary>
		/// 見るアニメーション
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual IEnumerator PlayLookAt(List<HomeCharacterStateData.LookData> data)
		{

			// Applies head, eye and neck targets per item. Angle mode rotates head_look_root_ to
			// (-y, x, 0) of the item's angle and aims at head_look_anchor_; MainCamera aims at the
			// room camera; Non clears the target.
			List<HomeCharacterStateData.LookData> copy_list = new List<HomeCharacterStateData.LookData>(data);
			bool foreground_character = ForegroundCharacterCheck(); 
			while (copy_list.Count > 0)
			{
				for (int i = copy_list.Count - 1; 0 <= i; i--)
				{
					if (copy_list[i].delay_time_ <= current_time)
					{
						if (!copy_list[i].foreground_limited_ || (!foreground_character && copy_list[i].foreground_limited_))
						{
							if (!copy_list[i].front_angle_limited_ || Owner.position_manager.to_move == HomeCharacterControl.HomeRoomPositionManager.move.front)
							{
								switch (copy_list[i].state_)
								{
									case LookState.Non:
										Owner.character_resources_manager_.HeadLook(null);
										break;
									case LookState.Angle:
										Vector3 look_angle = new Vector3(-copy_list[i].target_angle_.y, copy_list[i].target_angle_.x, 0);
										Owner.head_look_root_.localEulerAngles = look_angle;
										Owner.character_resources_manager_.HeadLook(Owner.head_look_anchor_);
										break;
									case LookState.MainCamera:
										Owner.character_resources_manager_.HeadLook(Owner.character_arrangement_.camera_transform_);
										break;
								}
						switch (copy_list[i].eye_state_)
								{
									case LookState.Non:
								Owner.character_resources_manager_.EyeLook(null);
										break;
									case LookState.Angle:
										Vector3 look_angle = new Vector3(-copy_list[i].target_eye_angle_.y, copy_list[i].target_eye_angle_.x, 0);
										Owner.head_look_root_.localEulerAngles = look_angle;
										Owner.character_resources_manager_.EyeLook(Owner.head_look_anchor_);
										break;
									case LookState.MainCamera:
										Owner.character_resources_manager_.EyeLook(Owner.character_arrangement_.camera_transform_);
										break;
								}
								// Neck bend from the item, reset to 0 in OnExit.
								Owner.character_resources_manager_.AngleZ = (copy_list[i].neck_bend_);
							}
						}

						copy_list.RemoveAt(i);
					}
				}
				
				yield return null;
			}
		}



		/// <summary>
		/// 感情アニメーション
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual IEnumerator PlayEmotional(List<HomeCharacterStateData.EmotionalData> data)
		{
			// Icons are skipped entirely when another character stands in front; otherwise each
			// item shows its icon for duration_time_ clamped to 1..99 and records the id for
			// OnExit.
			if (ForegroundCharacterCheck()) {
				yield break;
			}
			List<HomeCharacterStateData.EmotionalData> copy_list = new List<HomeCharacterStateData.EmotionalData>(data);
			while (copy_list.Count > 0)
			{
				for (int i = copy_list.Count - 1; 0 <= i; i--)
				{
					if (copy_list[i].delay_time_ <= current_time)
					{					
						if (!copy_list[i].front_angle_limited_ || Owner.position_manager.to_move == HomeCharacterControl.HomeRoomPositionManager.move.front)
						{
							Owner.character_resources_manager_.SetCharaIconTime((int)copy_list[i].motion_, Mathf.Clamp(copy_list[i].duration_time_, 1f , 99f));
							emotional_list.Add ((int)copy_list [i].motion_);
						}
						copy_list.RemoveAt(i);
					}
				}				
				yield return null;
			}	
		}

		/// <summary>
		/// True when any character in the same x column has a larger z index; the owner never
		/// matches itself because its z is not larger than its own.
		/// </summary>
		private bool ForegroundCharacterCheck()
		{
			foreach (HomeCharacterControl hc in Owner.character_arrangement_.character_list) {
				//同じ場所にいて
				if (hc.position_manager.GetPositionIndex [0] == Owner.position_manager.GetPositionIndex [0]) {
					//カメラから見たとき
					if (hc.position_manager.GetPositionIndex [1] > Owner.position_manager.GetPositionIndex [1]) {
						return true;
					}
				}
			}			
			return false;
		}
	}
	#endregion

	#region ポジション管理
	/// <summary>
	/// Grid position and facing for one character; cell indices map linearly to local positions,
	/// even x cells count as desks and odd z rows as pathways.
	/// </summary>
	[Serializable]
	public class HomeRoomPositionManager
	{
		public enum move
		{
			non,
			right,
			left,
			front,
			back,

		}
		public  enum previous_move
		{
			Non,
			xAxis,
			zAxis,
		}
		public previous_move previous_move_ = previous_move.Non;
		int[] current_position_index;
		/// <summary>
		/// Starting previous cell; GetNextMoveTime() measures from the current cell to this one.
		/// </summary>
		int[] before_position_index = new int[2]{-4, 0};
		/// <summary>
		/// Both facings start at front; the to_move setter shifts the old value into bf_move_.
		/// </summary>
		private move to_move_ = move.front;
		private move bf_move_ = move.front;

		private const float desk_x_rate = 0.75f;
		private const float desk_z_rate = -0.85f;

		public float move_time = 0.75f;
		/// <summary>
		/// Position of cell (0, 0); each x step adds 0.75 and each z step adds -0.85.
		/// </summary>
		Vector3 offset_desk_pos = new Vector3(1.1f, 0, -1.53f);
		public float GetNextMoveTime()
		{
			return GetNextMoveTime (current_position_index, before_position_index);
		}
		public float GetNextMoveTime(int next_x, int next_z)
		{
			return GetNextMoveTime (current_position_index, new int[2]{ next_x, next_z });
		}
		public float GetNextMoveTime(int[] current, int[] next)
		{
			// move_time per cell of Manhattan distance: from (2, 1) to (3, 3) is 0.75 * (1 + 2) =
			// 2.25 seconds with the default move_time.
			float time = move_time * (Mathf.Abs (current [0] - next [0]) + Mathf.Abs (current [1] - next [1]));
			return time;
		}
		
		public bool is_desk
		{
			// Desk cells are those whose x index is not odd; HomeCharacterWaitState offers sitting
			// only on non-desk, non-pathway cells.
			get{return !(current_position_index[0] % 2 == 1);}
		}
		
		public bool is_pathway
		{
			// Odd z rows are pathways.
			get{return current_position_index[1] % 2 == 1;}
		}
		
		public int[] GetPositionIndex
		{
			// Returns the live array, not a copy; callers that change an index copy it first.
			get {return  current_position_index;}
		}
		
		public void SetPositionIndex(int[] set_pos)
		{
			// Keeps the replaced index as the previous one, which GetNextMoveTime() reads.
			before_position_index = current_position_index;
			current_position_index = set_pos;
		}

		public Vector3 GetPostion()
		{
			// Non-desk cells get jitter: x is reduced by up to 0.15 and z shifted by up to 0.15
			// either way.
			if (!is_desk) {
				Vector3 pos = GetPostion (current_position_index [0], current_position_index [1]);
				pos.x -= UnityEngine.Random.Range (0, 0.15f);
				pos.z -= UnityEngine.Random.Range (-0.15f, 0.15f);
				return pos;
			}
			return GetPostion(current_position_index[0], current_position_index[1]);
		}
		
		public Vector3 GetPostion(int x, int z)
		{
			// Linear grid mapping, e.g. cell (2, 1) gives (1.5 + 1.1, 0, -0.85 - 1.53) = (2.6, 0,
			// -2.38).
			return new Vector3(desk_x_rate * x, 0, desk_z_rate * z) + offset_desk_pos;
		}

		public move to_move
		{
			get{ return to_move_; }
			set
			{
				// Every assignment, even of the same value, moves the old direction into bf_move_,
				// which RotWait uses as the turn's start.
				bf_move_ = to_move_;
				to_move_ = value;
			}
		}

		public move bf_move
		{
			get{ return bf_move_; }
		}
	}
	#endregion
}
