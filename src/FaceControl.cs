using UnityEngine;

/// <summary>
/// 戦闘中の表情
/// Sits on a battle body and receives the face changes its motions ask for (animation events),
/// passing them to the body's motion control.
/// </summary>
public class FaceControl : MonoBehaviour
{
	/// <summary>
	/// The motion control of the body this sits on.
	/// </summary>
	[System.NonSerialized]
	public BattleModelMotionControl ctrl;

	[SerializeField]
	private float face_fade_time_ = 0.1f;

	/// <summary>
	/// Animation event: show face id (1xx eyes, 2xx brows, 3xx mouth).
	/// </summary>
	public void FaceMotion(int face_id)
	{
		if (ctrl != null)
		{
			ctrl.FaceCrossFade(face_id, face_fade_time_);
		}
	}
}
