using UnityEngine;

/// <summary>
/// 目線の追従
/// Turns a face's eyes toward a target (a transform, else a world position), within the eyes'
/// range, easing toward it.
/// </summary>
public class LookCameraEye : MonoBehaviour
{
	/// <summary>
	/// The face whose eyes move.
	/// </summary>
	[System.NonSerialized]
	public FaceResourceReference ctrl_;

	private Transform target_;
	private Vector3 target_positon_ = Vector3.zero;
	private bool use_position_ = false;

	/// <summary>
	/// The transform looked at. Setting it (null too) forgets a position set before, so null
	/// means looking ahead.
	/// </summary>
	public Transform target
	{
		get { return target_; }
		set
		{
			target_ = value;
			use_position_ = false;
		}
	}

	/// <summary>
	/// World position looked at while no target transform is set.
	/// </summary>
	public Vector3 target_positon
	{
		get { return target_positon_; }
		set
		{
			target_positon_ = value;
			use_position_ = true;
		}
	}

	/// <summary>
	/// Where the eyes look now, each axis -1 to 1; settable to carry a look over to a new model.
	/// </summary>
	public Vector2 m_LookCameraDelta = Vector2.zero;

	[SerializeField]
	private float max_angle_h_ = 30f;

	[SerializeField]
	private float max_angle_v_ = 20f;

	[SerializeField]
	private float responsiveness_ = 8f;

	void LateUpdate()
	{
		Vector2 wanted = Vector2.zero;
		bool has_target = target != null || use_position_;
		if (has_target)
		{
			Vector3 look_pos = target != null ? target.position : target_positon_;
			Vector3 local_dir = transform.InverseTransformDirection(look_pos - transform.position);
			if (local_dir.sqrMagnitude > 0.0001f)
			{
				float angle_h = Mathf.Atan2(local_dir.x, local_dir.z) * Mathf.Rad2Deg;
				float angle_v = Mathf.Atan2(local_dir.y, new Vector2(local_dir.x, local_dir.z).magnitude) * Mathf.Rad2Deg;
				wanted = new Vector2(Mathf.Clamp(angle_h / max_angle_h_, -1f, 1f), Mathf.Clamp(angle_v / max_angle_v_, -1f, 1f));
			}
		}
		m_LookCameraDelta = Vector2.Lerp(m_LookCameraDelta, wanted, Mathf.Clamp01(Time.deltaTime * responsiveness_));
		if (ctrl_ != null && ctrl_.character_face)
		{
			ctrl_.eye_offset = m_LookCameraDelta;
		}
	}
}
