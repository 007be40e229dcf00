using UnityEngine;

/// <summary>
/// A menu tween that MenuAnimationManager creates, finds by object name and drives.
/// </summary>
public interface IMenuAnimationBase
{
	BaseAnimation anim { get; }
	GameObject gameObject { get; }
	float wait_time { get; set; }
	float play_speed { get; set; }
	float reverse_speed { get; set; }

	void play();
	void reverse();
	bool isEnd();

	/// <summary>
	/// Sets the start and end values and the axis (BaseAnimation.Axis as int).
	/// </summary>
	void SetParam(float start, float end, int axis);
	void SetSpeed(float speed);
	void SetAnimationCurve(Keyframe start_key_frame, Keyframe end_key_frame);
}
