// Part of the NGUI replacement (stand-in for the NGUI plug-in): a bar showing a 0..1 value.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A value from 0 to 1 (snapped to numberOfSteps if set) shown by the foreground widget: its fill
/// amount if it is a filled sprite, else its width or height as a share of the background's.</summary>
public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public delegate void OnDragFinished();

	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	/// <summary>Run when the value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Called when a drag on the bar ends.</summary>
	public OnDragFinished onDragFinished;

	/// <summary>Widget that shows the value.</summary>
	[HideInInspector] public UIWidget foregroundWidget;

	/// <summary>Widget behind it, giving the full length.</summary>
	[HideInInspector] public UIWidget backgroundWidget;

	/// <summary>Handle moved along the bar.</summary>
	[HideInInspector] public Transform thumb;

	/// <summary>Number of allowed values (0: any).</summary>
	public int numberOfSteps = 0;

	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	/// <summary>Direction the bar fills in.</summary>
	public FillDirection fillDirection { get { return mFill; } set { mFill = value; ForceUpdate(); } }

	/// <summary>True for a horizontal bar.</summary>
	public bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

	/// <summary>The value, 0 to 1; a change updates the look and runs onChange.</summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			float after = this.value;
			if (before == after) return;
			ForceUpdate();
			UIProgressBar previous = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = previous; }
		}
	}

	/// <summary>Makes the foreground show the value.</summary>
	public virtual void ForceUpdate()
	{
		if (foregroundWidget == null) return;
		float v = value;
		UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			sprite.fillAmount = v;
			return;
		}
		if (backgroundWidget == null) return;
		if (isHorizontal) foregroundWidget.width = Mathf.RoundToInt(backgroundWidget.width * v);
		else foregroundWidget.height = Mathf.RoundToInt(backgroundWidget.height * v);
	}

	protected virtual void Start()
	{
		ForceUpdate();
	}
}
