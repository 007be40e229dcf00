// Part of the NGUI replacement (stand-in for the NGUI plug-in): a scroll view's bar.
using UnityEngine;

/// <summary>A slider for scroll views: value is the scrolled share, barSize the visible share.</summary>
public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	/// <summary>Visible share of the content, 0 to 1.</summary>
	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}

	/// <summary>The scroll bar's foreground is its handle; the value only moves it (no fill).</summary>
	public override void ForceUpdate() { }
}
