// Part of the NGUI replacement (stand-in for the NGUI plug-in): a panel that groups and clips widgets.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Groups the widgets below it: alpha, depth and clipping rectangle (state only; nothing is drawn).</summary>
public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public delegate void OnClippingMoved(UIPanel panel);

	/// <summary>Enabled panels, in the order they were enabled.</summary>
	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>Called whenever clipOffset changes (a scroll view moved).</summary>
	public OnClippingMoved onClipMove;

	/// <summary>Alpha applied to every widget below, 0 to 1.</summary>
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>Drawing order among panels.</summary>
	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Renderer sorting order.</summary>
	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	/// <summary>How the panel clips its widgets.</summary>
	public Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>True when the panel clips.</summary>
	public bool hasClipping { get { return mClipping == Clipping.SoftClip || mClipping == Clipping.TextureMask; } }

	/// <summary>Clip rectangle in local space: centre x, y and size z (width), w (height).</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>Offset of the clip rectangle; scroll views shift it opposite to their own moves.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>Width of the soft edge.</summary>
	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// <summary>The clip rectangle with the offset; without clipping, the screen around the panel.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == Clipping.None)
			{
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	/// <summary>Size of the visible area: the clip rectangle, or the screen in UI units.</summary>
	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		if (root != null) return new Vector2(root.manualWidth, root.manualHeight);
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>Nearest panel above (or on) the transform.</summary>
	public static UIPanel Find(Transform trans)
	{
		return NGUITools.FindInParents<UIPanel>(trans);
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}
}
