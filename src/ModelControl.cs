using System.Collections;
using UnityEngine;

/// <summary>
/// ホームキャラクターのモデル制御
/// Moves and turns a home character over time, and changes its face through its motion control.
/// </summary>
public class ModelControl : MonoBehaviour
{
	/// <summary>
	/// The character's motion control (set by HomeCharacterArrangement).
	/// </summary>
	[System.NonSerialized]
	public MotionControl motion_ctrl;

	/// <summary>
	/// The character's resources (set by HomeCharacterArrangement).
	/// </summary>
	[System.NonSerialized]
	public CharacterResourcesManager resources_manager;

	private Transform this_transform_;
	private IEnumerator move_co_;
	private IEnumerator rot_co_;

	/// <summary>
	/// The mouth is in talking mode (face 399).
	/// </summary>
	public bool is_talk
	{
		get { return motion_ctrl != null && motion_ctrl.is_talk; }
	}

	/// <summary>
	/// The mouth shown before talking began, to go back to.
	/// </summary>
	public int PlayMouthId
	{
		get { return motion_ctrl != null ? motion_ctrl.pre_play_mauth_id : 300; }
	}

	/// <summary>
	/// True while a move started by SetCharaPosTarget is running.
	/// </summary>
	public bool is_move
	{
		get { return move_co_ != null; }
	}

	/// <summary>
	/// True while a turn started by SetCharaRotTarget is running.
	/// </summary>
	public bool is_rotate
	{
		get { return rot_co_ != null; }
	}

	private Transform this_transform
	{
		get
		{
			if (this_transform_ == null)
			{
				this_transform_ = transform;
			}
			return this_transform_;
		}
	}

	/// <summary>
	/// Shows face id (1xx eyes, 2xx brows, 3xx mouth, 399 talking) over fade_time seconds. layer
	/// names the face animator layer for ids that are state names rather than numbers.
	/// </summary>
	public void SetFaceMoiton(string face_id, int layer, float fade_time)
	{
		if (motion_ctrl == null || string.IsNullOrEmpty(face_id))
		{
			return;
		}
		int id;
		if (int.TryParse(face_id, out id))
		{
			motion_ctrl.FaceCrossFade(id, fade_time);
		}
		else if (motion_ctrl.face_animator_ != null)
		{
			motion_ctrl.face_animator_.CrossFade(face_id, fade_time, layer);
		}
	}

	/// <summary>
	/// Moves the character to local position to_pos over move_time seconds. ease_type 0 is
	/// linear, 1 eases in and out. With keep_height the height stays as it is (walking on the
	/// floor); without it the height moves too (sitting down, standing up).
	/// </summary>
	public void SetCharaPosTarget(Vector3 to_pos, float move_time, int ease_type, bool keep_height = true)
	{
		if (move_co_ != null)
		{
			StopCoroutine(move_co_);
		}
		move_co_ = MoveCoroutine(to_pos, move_time, ease_type, keep_height);
		StartCoroutine(move_co_);
	}

	/// <summary>
	/// Turns the character to local angles to_rot over rot_time seconds, the short way round.
	/// </summary>
	public void SetCharaRotTarget(Vector3 to_rot, float rot_time)
	{
		if (rot_co_ != null)
		{
			StopCoroutine(rot_co_);
		}
		rot_co_ = RotCoroutine(to_rot, rot_time);
		StartCoroutine(rot_co_);
	}

	/// <summary>
	/// Stops any move or turn where it is.
	/// </summary>
	public void StopPlayCoroutine()
	{
		if (move_co_ != null)
		{
			StopCoroutine(move_co_);
			move_co_ = null;
		}
		if (rot_co_ != null)
		{
			StopCoroutine(rot_co_);
			rot_co_ = null;
		}
	}

	private IEnumerator MoveCoroutine(Vector3 to_pos, float move_time, int ease_type, bool keep_height)
	{
		Vector3 from_pos = this_transform.localPosition;
		if (keep_height)
		{
			to_pos.y = from_pos.y;
		}
		float time = 0f;
		while (time < move_time)
		{
			float rate = Ease(time / move_time, ease_type);
			this_transform.localPosition = Vector3.Lerp(from_pos, to_pos, rate);
			yield return null;
			time += Time.deltaTime;
		}
		this_transform.localPosition = to_pos;
		move_co_ = null;
	}

	private IEnumerator RotCoroutine(Vector3 to_rot, float rot_time)
	{
		Vector3 from_rot = this_transform.localEulerAngles;
		float time = 0f;
		while (time < rot_time)
		{
			float rate = Ease(time / rot_time, 1);
			this_transform.localEulerAngles = new Vector3(
				Mathf.LerpAngle(from_rot.x, to_rot.x, rate),
				Mathf.LerpAngle(from_rot.y, to_rot.y, rate),
				Mathf.LerpAngle(from_rot.z, to_rot.z, rate));
			yield return null;
			time += Time.deltaTime;
		}
		this_transform.localEulerAngles = to_rot;
		rot_co_ = null;
	}

	private static float Ease(float t, int ease_type)
	{
		t = Mathf.Clamp01(t);
		if (ease_type == 1)
		{
			return t * t * (3f - 2f * t);
		}
		return t;
	}

	void OnDisable()
	{
		StopPlayCoroutine();
	}
}
