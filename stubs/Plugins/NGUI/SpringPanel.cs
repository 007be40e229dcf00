// Part of the NGUI replacement (stand-in for the NGUI plug-in): spring motion of a scrolled panel.
using UnityEngine;

/// <summary>While enabled, moves a panel's object towards target (local position) and shifts the clip
/// offset the other way, as dragging a scroll view does; on arrival it snaps, disables itself and calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>The spring that is calling onFinished.</summary>
	public static SpringPanel current;

	/// <summary>Local position to reach.</summary>
	public Vector3 target = Vector3.zero;

	/// <summary>Higher is faster.</summary>
	public float strength = 10f;

	/// <summary>Called on arrival.</summary>
	public OnFinished onFinished;

	void Update()
	{
		float delta = RealTime.deltaTime;
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, delta));
		bool arrived = (after - target).sqrMagnitude < 0.01f * 0.01f;
		if (arrived) after = target;

		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.MoveRelative(after - before);
		else
		{
			t.localPosition = after;
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		}
		if (!arrived) return;

		enabled = false;
		current = this;
		try { if (onFinished != null) onFinished(); }
		finally { current = null; }
		if (sv != null) sv.NotifyStopped();
	}

	/// <summary>The object's spring (added if missing), started towards pos.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
