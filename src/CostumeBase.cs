/*
 * Builds a view-mode character through a CharacterResourcesManager added in Awake. It aims the
 * character's head and eyes either at a live transform or at a point frozen from it. ChangeCostume
 * snapshots the body animator, three facial layers and the view angles, rebuilds the character,
 * then restores all of them and the gaze. Awake must have run before any other member, since every
 * one reaches through manager.
 */
using UnityEngine;
using UnityChan;
/// <summary>
/// キャラクター生成クラス
/// </summary>
public class CostumeBase : MonoBehaviour {

	/// <summary>
	/// Camera transform the head and eyes follow; setting it and releasing the gaze take its
	/// position as the held point, so it must be set before the gaze is released.
	/// </summary>
	[SerializeField]
	private Transform lock_target_;
	protected CharacterResourcesManager manager;
	protected BoxCollider box_collider;
	private bool fix_eye;
	protected ViewMotionControl	view_motion_ctrl_;
	protected Vector3 fix_eye_pos = Vector3.zero;

	public Transform lock_target {
		set {
			lock_target_ = value;
			fix_eye_pos = lock_target_.position;
			// Only the head is aimed here; the eyes follow once bFixEyes changes or ChangeCostume
			// runs.
			manager.HeadLook(lock_target_);
		}
	}

	public SpringManager spring_manager {
		get{ return manager.spring_bone_initializer.manager; }
	}

	public bool bFixEyes {
		get{ return fix_eye; }
		set {
			if (fix_eye==value) return;// 値変更なしnコードを処理しない
			fix_eye = value;
			// True makes head and eyes track the transform. False snapshots its current position,
			// so they stay on where it was at release.
			if (fix_eye) {
				manager.HeadLook(lock_target_);
				manager.EyeLook(lock_target_);
			}
			else {
				fix_eye_pos = lock_target_.position;
				manager.HeadLook(fix_eye_pos);
				manager.EyeLook(fix_eye_pos);
			}
		}
	}
	public void FixEyes(){
		bFixEyes =!bFixEyes;
	}

	/// <summary>
	/// キャラクターの生成
	/// </summary>
	public virtual void CharacterCreate(){

		manager.CharacterInitialize(CharacterResourcesManager.ControlType.View,true);
		// The as-cast gives null for any other motion control type, so Init requires a
		// ViewMotionControl.
		view_motion_ctrl_ = manager.motion_control as ViewMotionControl;
		view_motion_ctrl_.Init();
	}

	/// <summary>
	/// キャラ変更
	/// </summary>
	public virtual void ChangeCostume(){
		// 通常animator(モーション)情報取得
		float normalizedTime;
		int shortNameHash;
		float[]	f_normalizedTime	=	new float[3];
		int[]	f_shortNameHash		=	new int[3];
		{
			var temp_animator_info = manager.animator.GetCurrentAnimatorStateInfo(0);
			normalizedTime	= temp_animator_info.normalizedTime;
			shortNameHash	= temp_animator_info.shortNameHash;
			
			//表情
			for(int i	=	0;i	<	3;++i){
				temp_animator_info	=	manager.f_anim.GetCurrentAnimatorStateInfo(i);
				f_normalizedTime[i] = temp_animator_info.normalizedTime;
				f_shortNameHash[i]	= temp_animator_info.shortNameHash;
			}
		}

		float angle_h = manager.AngleH;
		float angle_v = manager.AngleV;
		Vector2 look_camera = manager.LookCameraDelta;
		
		//生成
		CharacterCreate();
		
		manager.AngleH = angle_h;
		manager.AngleV = angle_v;
		manager.LookCameraDelta = look_camera;
		// 衣装変更前のモーションを継続する
		manager.animator.Play(shortNameHash,0,normalizedTime);
		
		//表情の値を引き継ぐ
		for(int i	=	0;i	<	3;++i){
			manager.f_anim.Play(f_shortNameHash[i],i,f_normalizedTime[i]);
		}
		
		// A zero-time update applies the Play calls at once, so the spring bones below reset
		// against the restored pose.
		manager.animator.Update(0.0f);
		manager.SpringBonePositionReset();
		if (fix_eye) {
			manager.HeadLook(lock_target_);
			manager.EyeLook(lock_target_);
		}
		else {
			manager.HeadLook(fix_eye_pos);
			manager.EyeLook(fix_eye_pos);
		}
		Utility.SetLayerAllChildren(manager.transform,LayerMask.NameToLayer("Character"));
	}
	
	
	protected virtual void Awake(){
		manager = gameObject.AddComponent<CharacterResourcesManager>();
		manager.shader_high = CharacterResourcesManager.ShadarQuality.kTalk;
		box_collider = manager.gameObject.AddComponent<BoxCollider>();
		// A collider 1.5 tall centred at 0.75 spans from the ground to 1.5 up. It stays disabled
		// until a model is loaded.
		box_collider.size = new Vector3(0.3f, 1.5f, 0.3f);
		box_collider.center = new Vector3(0, 0.75f, 0);
		box_collider.enabled = false;
	}
	
	
}
