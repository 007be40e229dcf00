// Part of the NGUI replacement (stand-in for the NGUI plug-in): a scrollable panel.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Scrolls the content of the panel on its object: moving the object and shifting the panel's clip
/// offset the other way, so the clip rectangle stays put while the content slides under it. The drag amount is
/// 0..1 per axis (0: content start at the view's start, 1: content end at the view's end).</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public delegate void OnDragNotification();

	/// <summary>Enabled scroll views.</summary>
	public static List<UIScrollView> list = new List<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	/// <summary>Pull the content back inside the view after a drag.</summary>
	public bool restrictWithinPanel = true;

	/// <summary>Ignore drags when the content fits.</summary>
	public bool disableDragIfFits = false;

	/// <summary>Movement per unit of wheel scroll.</summary>
	public float scrollWheelFactor = 0.25f;

	/// <summary>Movement axes for Custom.</summary>
	public Vector2 customMovement = new Vector2(1f, 0f);

	/// <summary>Corner of the content shown by ResetPosition.</summary>
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	[HideInInspector] public UIProgressBar horizontalScrollBar;
	// Callers use the vertical bar without a null check, so it is left to the serialized fill (a blank bar).
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

	/// <summary>Movement of the last drag step.</summary>
	public Vector3 currentMomentum = Vector3.zero;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	Transform mTrans;
	UIPanel mPanel;
	Bounds mBounds;
	bool mCalculatedBounds = false;
	bool mPressed = false;
	bool mDragging = false;
	bool mIgnoreCallbacks = false;

	/// <summary>True while a drag moves the content.</summary>
	public bool isDragging { get { return mPressed && mDragging; } }

	/// <summary>The panel on this object.</summary>
	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	Transform trans { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>True if the content moves along x.</summary>
	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	/// <summary>True if the content moves along y.</summary>
	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>Bounds of the content's widgets in this object's local space (cached until InvalidateBounds).</summary>
	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(trans, trans);
			}
			return mBounds;
		}
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
		mPressed = false;
		mDragging = false;
	}

	protected virtual void Start()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		// The bars start out showing where the content is.
		UpdateScrollbars(true);
	}

	/// <summary>Forgets the cached content bounds.</summary>
	public void InvalidateBounds() { mCalculatedBounds = false; }

	/// <summary>Stops a running spring.</summary>
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the content by relative (local units), keeping the clip rectangle in place.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		if (relative.x == 0f && relative.y == 0f && relative.z == 0f) return;
		trans.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
		UpdateScrollbars(false);
	}

	/// <summary>Moves the content by absolute (world units).</summary>
	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = trans.InverseTransformPoint(absolute);
		Vector3 b = trans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>Shows the part of the content given by the drag amounts (0..1 per axis).</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 move = new Vector3(canMoveHorizontally ? clip.x - cx : 0f, canMoveVertically ? clip.y - cy : 0f, 0f);
		bool ignore = mIgnoreCallbacks;
		mIgnoreCallbacks = !updateScrollbars || ignore;
		MoveRelative(move);
		mIgnoreCallbacks = ignore;
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Shows the start of the content (the corner given by contentPivot).</summary>
	public virtual void ResetPosition()
	{
		if (!NGUITools.GetActive(this)) return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Moves the content to the position the scroll bars' values give.</summary>
	public virtual void UpdatePosition()
	{
		if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		mCalculatedBounds = false;
		OnScrollBar();
		UpdateScrollbars(true);
	}

	/// <summary>Called when a scroll bar's value changes: moves the content to match.</summary>
	public void OnScrollBar()
	{
		if (mIgnoreCallbacks) return;
		mIgnoreCallbacks = true;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : pv.x;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 1f - pv.y;
		SetDragAmount(x, y, false);
		mIgnoreCallbacks = false;
	}

	/// <summary>Recomputes the bounds and sets the scroll bars from the content's position.</summary>
	public void UpdateScrollbars() { UpdateScrollbars(true); }

	/// <summary>Sets the scroll bars' value and size from the content's position (bounds recomputed if asked).</summary>
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		if (recalculateBounds) mCalculatedBounds = false;
		if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
			SetBar(horizontalScrollBar, b.size.x, clip.z, (clip.x - clip.z * 0.5f) - b.min.x);
		if (verticalScrollBar != null)
			SetBar(verticalScrollBar, b.size.y, clip.w, b.max.y - (clip.y + clip.w * 0.5f));
		mIgnoreCallbacks = false;
	}

	static void SetBar(UIProgressBar bar, float contentSize, float viewSize, float scrolled)
	{
		float range = contentSize - viewSize;
		bar.value = range > 0f ? Mathf.Clamp01(scrolled / range) : 0f;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
	}

	/// <summary>Offset that brings the content back inside the view (content shorter than the view sits at
	/// the contentPivot side).</summary>
	Vector3 ConstrainOffset()
	{
		UIPanel p = panel;
		if (p == null) return Vector3.zero;
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return Vector3.zero;
		Vector4 clip = p.finalClipRegion;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		Vector3 off = Vector3.zero;
		if (canMoveHorizontally)
			off.x = Constrain(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, pv.x);
		if (canMoveVertically)
			off.y = Constrain(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, pv.y);
		return off;
	}

	static float Constrain(float cMin, float cMax, float vMin, float vMax, float pivot)
	{
		if (cMax - cMin <= vMax - vMin)
			return Mathf.Lerp(vMin, vMax, pivot) - Mathf.Lerp(cMin, cMax, pivot);
		if (cMin > vMin) return vMin - cMin;
		if (cMax < vMax) return vMax - cMax;
		return 0f;
	}

	/// <summary>Brings the content back inside the view, at once or with a spring; false if it was inside.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 off = ConstrainOffset();
		if (off.sqrMagnitude <= 0.0001f) return false;
		if (instant || dragEffect != DragEffect.MomentumAndSpring) MoveRelative(off);
		else SpringPanel.Begin(gameObject, trans.localPosition + off, 13f);
		return true;
	}

	/// <summary>A press (true) or release (false) on the content.</summary>
	public void Press(bool pressed)
	{
		if (!NGUITools.GetActive(this)) return;
		if (pressed)
		{
			mPressed = true;
			mDragging = false;
			currentMomentum = Vector3.zero;
			DisableSpring();
			return;
		}
		bool wasDragging = mDragging;
		mPressed = false;
		mDragging = false;
		if (wasDragging && onDragFinished != null) onDragFinished();
		bool springing = restrictWithinPanel && RestrictWithinBounds(false);
		if (!springing) NotifyStopped();
	}

	/// <summary>A drag step of the current touch's delta on the content.</summary>
	public void Drag()
	{
		Vector2 delta = UICamera.currentTouch != null ? UICamera.currentTouch.delta : Vector2.zero;
		DragBy(delta);
	}

	/// <summary>A pan by delta.</summary>
	public void OnPan(Vector2 delta)
	{
		DragBy(delta);
	}

	void DragBy(Vector2 delta)
	{
		if (!NGUITools.GetActive(this)) return;
		if (disableDragIfFits && !ContentOverflows()) return;
		if (!mDragging)
		{
			mDragging = true;
			if (!mPressed) mPressed = true;
			if (onDragStarted != null) onDragStarted();
		}
		Vector3 move = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		if (movement == Movement.Custom) move = new Vector3(delta.x * customMovement.x, delta.y * customMovement.y, 0f);
		currentMomentum = move;
		MoveRelative(move);
	}

	/// <summary>A mouse-wheel step.</summary>
	public void Scroll(float delta)
	{
		if (!NGUITools.GetActive(this) || scrollWheelFactor == 0f || delta == 0f) return;
		DisableSpring();
		float step = delta * scrollWheelFactor * 100f;
		MoveRelative(canMoveVertically ? new Vector3(0f, -step, 0f) : new Vector3(step, 0f, 0f));
		if (restrictWithinPanel) RestrictWithinBounds(true);
	}

	bool ContentOverflows()
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		return (canMoveHorizontally && b.size.x > clip.z) || (canMoveVertically && b.size.y > clip.w);
	}

	/// <summary>Tells listeners that the content came to rest.</summary>
	public void NotifyStopped()
	{
		currentMomentum = Vector3.zero;
		if (onStoppedMoving != null) onStoppedMoving();
	}
}
