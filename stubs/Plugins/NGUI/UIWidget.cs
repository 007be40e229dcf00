// Part of the NGUI replacement (stand-in for the NGUI plug-in): the base of everything drawn.
using UnityEngine;

/// <summary>A rectangle with colour, alpha, depth and size; nothing is rendered, the state is kept.</summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	AspectRatioSource mKeepAspect = AspectRatioSource.Free;

	/// <summary>Width divided by height, kept while keepAspectRatio is not Free.</summary>
	public float aspectRatio = 1f;

	/// <summary>Colour, alpha included.</summary>
	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	/// <summary>The colour's alpha.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
	}

	/// <summary>Drawing order within the panel.</summary>
	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Smallest width the widget takes.</summary>
	public virtual int minWidth { get { return 2; } }

	/// <summary>Smallest height the widget takes.</summary>
	public virtual int minHeight { get { return 2; } }

	/// <summary>Width in pixels; with the aspect based on width, the height follows.</summary>
	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mKeepAspect == AspectRatioSource.BasedOnWidth ? Mathf.RoundToInt(value / aspectRatio) : mHeight); }
	}

	/// <summary>Height in pixels; with the aspect based on height, the width follows.</summary>
	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mKeepAspect == AspectRatioSource.BasedOnHeight ? Mathf.RoundToInt(value * aspectRatio) : mWidth, value); }
	}

	/// <summary>Width and height as a vector.</summary>
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Which side keeps the aspect ratio; leaving Free records the current ratio.</summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspect; }
		set
		{
			if (mKeepAspect == value) return;
			mKeepAspect = value;
			if (value != AspectRatioSource.Free && mHeight != 0) aspectRatio = (float)mWidth / mHeight;
		}
	}

	/// <summary>Point of the rectangle that sits at the transform's position.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>The pivot as fractions of the size (x from the left, y from the bottom).</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	/// <summary>Sets the size, kept at least minWidth by minHeight.</summary>
	public void SetDimensions(int w, int h)
	{
		mWidth = Mathf.Max(w, minWidth);
		mHeight = Mathf.Max(h, minHeight);
		OnDimensionsChanged();
	}

	/// <summary>Called after the size changed.</summary>
	protected virtual void OnDimensionsChanged() { }

	/// <summary>Nothing to redraw in the stand-in.</summary>
	public virtual void MarkAsChanged() { }

	/// <summary>Sizes the widget to its content's natural size (the base widget has none).</summary>
	public virtual void MakePixelPerfect() { }

	/// <summary>Nearest panel above (or on) the widget.</summary>
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	/// <summary>Corners in the widget's local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			float x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	/// <summary>The corners in world space.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			Transform t = cachedTransform;
			for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
			return c;
		}
	}

	/// <summary>True when the widget is active, enabled and not fully transparent.</summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }
}
