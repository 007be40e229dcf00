/*
 * Drives the battle camera rig by playing named animator states, after placing the rig at a
 * character or anchor, and scales field of view through MayaCameraConverter. PlayAnim is the
 * common path: it fires and clears any OnChanege handlers, unlatches the rotation, picks a
 * controller and restarts the animator. SetSelectCamera and SetSelectCameraAll choose the
 * command-selection shot. WaitStart raises a Wait flag that stays true until a frame-time
 * countdown runs out.
 */
using System;
using System.Collections;
using UnityEngine;

public class MayaCamera : MonoBehaviour
{
	[SerializeField]
	private MayaCameraConverter conv;

	public Camera mayacamera;

	[SerializeField]
	private BattleStateManager manage_;

	[SerializeField]
	public UnisonFaceCameraController unison_face_camera;

	[SerializeField]
	private ViewController view_ctrl_;

	[SerializeField]
	private RuntimeAnimatorController common_animator;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private AnimationLatch latch_;

	[SerializeField]
	private ObjectShaker shaker_;

	private bool isWait;

	private float waitTime;

	private IEnumerator stop_col_;

	public event Action OnChanege;

	public Animator MayaAnimator => animator;

	public ObjectShaker Shaker => shaker_;

	public ViewController view_ctrl => view_ctrl_;

	public bool Wait => isWait;

	public float FovOffSet
	{
		set
		{
			conv.off_set_magnification = value;
		}
	}

	/// <summary>
	/// Returns the current layer-0 state's length, or what remains of it; for length 2 and
	/// normalizedTime 0.25 the remaining time is 2 - 0.5 = 1.5.
	/// </summary>
	public float GetCameraAnimTime(bool timeLeft = true)
	{
		float num = 1f;
		AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		num = currentAnimatorStateInfo.length;
		if (timeLeft)
		{
			num -= currentAnimatorStateInfo.length * currentAnimatorStateInfo.normalizedTime;
		}
		return num;
	}

	/// <summary>
	/// Same as the other overload, but returns 1 when layer 0 is not in the named state.
	/// </summary>
	public float GetCameraAnimTime(string stateName, bool timeLeft = true)
	{
		float num = 1f;
		AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName(stateName))
		{
			num = currentAnimatorStateInfo.length;
			if (timeLeft)
			{
				num -= currentAnimatorStateInfo.length * currentAnimatorStateInfo.normalizedTime;
			}
		}
		return num;
	}

	public void WaitStart(float wait_time)
	{
		isWait = true;
		// Keeps the longer of the remaining and the requested wait: with 0.4 left, WaitStart(1.5)
		// sets 1.5, but with 2 left it stays 2.
		if (waitTime < wait_time)
		{
			waitTime = wait_time;
		}
		// Only one countdown runs at a time; the old one is stopped before the new one starts.
		if (stop_col_ != null)
		{
			StopCoroutine(stop_col_);
		}
		stop_col_ = WaitCoroutine();
		StartCoroutine(stop_col_);
	}

	/// <summary>
	/// Handlers run once and the event is then cleared, so each subscription fires at most once.
	/// </summary>
	public void Reset()
	{
		if (OnChanege != null)
		{
			OnChanege();
			OnChanege = null;
		}
	}

	public void SetSelectCamera()
	{
		// Does nothing unless play is automatic or the player's fever flag is on; with fever on,
		// the all-view shot is used instead.
		if (!manage_.play_auto && !manage_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
		{
			return;
		}
		if (manage_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER))
		{
			SetSelectCameraAll();
			return;
		}
		Reset();
		manage_.action_chara_.BattleMotion.AngleReset();
		SetTargetControl(manage_.action_chara_);
		switch (manage_.action_chara_.player_number)
		{
		case 0:
			PlayAnim("Btselect_L", null);
			break;
		case 1:
			PlayAnim("Btselect_C", null);
			break;
		case 2:
			PlayAnim("Btselect_R", null);
			break;
		default:
			PlayAnim("Btselect_F", null);
			break;
		}
		// Set after PlayAnim, which resets the offset to 1; set any earlier, it would be
		// overwritten.
		if (GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
		{
			FovOffSet = 1.5f;
		}
	}

	public void SetSelectCameraAll()
	{
		Reset();
		SetPositionRotate(manage_.battle_main.model_root.GetModelAnchors(false).position, -manage_.battle_main.model_root.GetModelAnchors(false).eulerAngles);
		string cameraAnimationName = manage_.battle_main.battle_system_control.skill_camera_controller.GetCameraAnimationName();
		PlayAnim(cameraAnimationName, null);
	}

	public void PlayAnim(string AnimationName, RuntimeAnimatorController animator_ctrl = null)
	{
		FovOffSet = 1f;
		if (OnChanege != null)
		{
			OnChanege();
			OnChanege = null;
		}
		// Releases AnimationLatch so the rig's rotation follows the new animation again.
		latch_.is_latch = false;
		if (animator_ctrl != null)
		{
			if (animator.runtimeAnimatorController != animator_ctrl)
			{
				animator.runtimeAnimatorController = animator_ctrl;
			}
		}
		else
		{
			animator.runtimeAnimatorController = common_animator;
		}
		mayacamera.enabled = true;
		// Rebind comes after the controller swap so the animator binds to the new controller's
		// properties before Play.
		animator.Rebind();
		animator.enabled = true;
		animator.Play(AnimationName);
	}

	public void SetTargetControl(CharacterControl target)
	{
		base.transform.localScale = target.ctrlTransform.localScale;
		base.transform.position = target.model_root_.position;
		Vector3 eulerAngles = target.ctrlTransform.eulerAngles;
		// Offsets the character's yaw by 180 degrees, so a yaw of 30 becomes -150.
		eulerAngles.y = target.ctrlTransform.eulerAngles.y - 180f;
		base.transform.eulerAngles = eulerAngles;
	}

	public void SetPositionRotate(Vector3 position, Vector3 rotation)
	{
		base.transform.localScale = Vector3.one;
		rotation.y -= 180f;
		base.transform.position = position;
		base.transform.eulerAngles = rotation;
	}

	public void SetPosition(Vector3 position)
	{
		base.transform.position = position;
	}

	private IEnumerator WaitCoroutine()
	{
		while (waitTime >= 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		stop_col_ = null;
		isWait = false;
	}

	private void Start()
	{
		unison_face_camera.InitUnionAttackCamera();
		unison_face_camera.InitUnisonBackGround();
	}
}
