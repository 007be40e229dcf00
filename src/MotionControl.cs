using UnityEngine;

/// <summary>
/// ホーム・会話のモーション制御
/// The motion control of a character outside battle: plays the body motions by state name and,
/// through the base, the face.
/// </summary>
public class MotionControl : MotionControlBase
{
	/// <summary>
	/// State name that stands for "no motion" (HomeMotionKind.None).
	/// </summary>
	private const string kNONE_STATE = "None";

	/// <summary>
	/// Starts the idle at a random point and the blinking, once the animators have been set.
	/// </summary>
	void Start()
	{
		if (animator != null)
		{
			Initialization(true);
		}
	}

	/// <summary>
	/// Plays a body state at once, keeping the pose (no rebind).
	/// </summary>
	public void Play(string state_name)
	{
		if (!IsMotionName(state_name))
		{
			return;
		}
		AnimatorPlay(state_name, false);
	}

	/// <summary>
	/// Fades into a state on a layer of the body animator; layer 0 is the whole body and is
	/// remembered for the end loop.
	/// </summary>
	public void PlayCrossFade(string state_name, int layer, float cross_fade_time)
	{
		if (!IsMotionName(state_name))
		{
			return;
		}
		if (layer == 0)
		{
			AnimatorCrossFade(state_name, cross_fade_time);
		}
		else
		{
			animator.CrossFade(state_name, cross_fade_time, layer);
		}
	}

	private static bool IsMotionName(string state_name)
	{
		return !string.IsNullOrEmpty(state_name) && state_name != kNONE_STATE;
	}
}
