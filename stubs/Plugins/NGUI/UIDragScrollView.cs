// Part of the NGUI replacement (stand-in for the NGUI plug-in): lets a widget drag its scroll view.
using UnityEngine;

/// <summary>Passes the press, drag, scroll and pan events of its object to the scroll view (found in the
/// parents when not set).</summary>
public class UIDragScrollView : MonoBehaviour
{
	/// <summary>Scroll view driven; found in the parents when null.</summary>
	[HideInInspector] public UIScrollView scrollView;

	UIScrollView Target()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
		return scrollView;
	}

	void OnPress(bool pressed)
	{
		UIScrollView sv = Target();
		if (sv != null && NGUITools.GetActive(this)) sv.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		UIScrollView sv = Target();
		if (sv != null && NGUITools.GetActive(this)) sv.Drag();
	}

	void OnScroll(float delta)
	{
		UIScrollView sv = Target();
		if (sv != null && NGUITools.GetActive(this)) sv.Scroll(delta);
	}

	public void OnPan(Vector2 delta)
	{
		UIScrollView sv = Target();
		if (sv != null && NGUITools.GetActive(this)) sv.OnPan(delta);
	}
}
