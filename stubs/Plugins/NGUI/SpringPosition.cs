// Part of the NGUI replacement (stand-in for the NGUI plug-in): spring motion to a position.
using UnityEngine;

/// <summary>While enabled, moves the object towards target (local or world position) a little each frame,
/// faster with more strength; on arrival it snaps, disables itself and calls onFinished.</summary>
public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>The spring that is calling onFinished.</summary>
	public static SpringPosition current;

	/// <summary>Position to reach.</summary>
	public Vector3 target = Vector3.zero;

	/// <summary>Higher is faster.</summary>
	public float strength = 10f;

	/// <summary>Target is a world position rather than a local one.</summary>
	public bool worldSpace = false;

	/// <summary>Use unscaled time.</summary>
	public bool ignoreTimeScale = false;

	/// <summary>Called on arrival.</summary>
	public OnFinished onFinished;

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		Transform t = transform;
		Vector3 pos = worldSpace ? t.position : t.localPosition;
		pos = Vector3.Lerp(pos, target, NGUIMath.SpringLerp(strength, delta));
		bool arrived = (pos - target).sqrMagnitude < 0.01f * 0.01f;
		if (arrived) pos = target;
		if (worldSpace) t.position = pos; else t.localPosition = pos;
		if (!arrived) return;
		enabled = false;
		if (onFinished != null)
		{
			current = this;
			try { onFinished(); }
			finally { current = null; }
		}
	}

	/// <summary>The object's spring (added if missing), started towards pos.</summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
