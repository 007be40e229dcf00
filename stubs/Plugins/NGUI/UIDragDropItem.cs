// Part of the NGUI replacement (stand-in for the NGUI plug-in): an item that can be dragged and dropped.
using UnityEngine;

/// <summary>On OnDragStart the item (or, with cloneOnDrag, a clone of it) starts dragging: it follows OnDrag
/// deltas and on OnDragEnd is released over the hovered object: dropped on a UIDragDropContainer in that object's
/// parents it moves under the container, else it goes back to its parent (a clone is destroyed).</summary>
public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	/// <summary>Which drags start the drag-and-drop.</summary>
	public Restriction restriction = Restriction.None;

	/// <summary>Drag a copy and leave the original in place.</summary>
	public bool cloneOnDrag = false;

	/// <summary>Seconds to hold before a PressAndHold drag starts.</summary>
	public float pressAndHoldDelay = 1f;

	/// <summary>Whether the item reacts at all.</summary>
	public bool interactable = true;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIGrid mGrid;
	protected UIDragScrollView mDragScrollView;
	protected bool mDragging = false;
	protected bool mPressed = false;
	protected float mPressTime = 0f;

	protected virtual void Awake()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
	}

	protected virtual void Start()
	{
		if (mTrans == null) Awake();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!interactable || !isActiveAndEnabled) return;
		mPressed = isPressed;
		if (isPressed) mPressTime = RealTime.time;
	}

	protected virtual void OnDragStart()
	{
		if (!interactable || !isActiveAndEnabled || mDragging) return;
		Vector2 total = UICamera.currentTouch != null ? UICamera.currentTouch.totalDelta : Vector2.zero;
		switch (restriction)
		{
			case Restriction.Horizontal: if (Mathf.Abs(total.x) < Mathf.Abs(total.y)) return; break;
			case Restriction.Vertical: if (Mathf.Abs(total.y) < Mathf.Abs(total.x)) return; break;
			case Restriction.PressAndHold: if (RealTime.time < mPressTime + pressAndHoldDelay) return; break;
		}
		StartDragging();
	}

	/// <summary>Starts dragging this item or a clone of it.</summary>
	public virtual void StartDragging()
	{
		if (mDragging) return;
		if (mTrans == null) Awake();
		if (cloneOnDrag)
		{
			GameObject clone = NGUITools.AddChild(mTrans.parent != null ? mTrans.parent.gameObject : null, gameObject);
			clone.transform.localPosition = mTrans.localPosition;
			clone.transform.localRotation = mTrans.localRotation;
			clone.transform.localScale = mTrans.localScale;
			UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
			if (item != null)
			{
				item.cloneOnDrag = true;
				item.Awake();
				item.mDragScrollView = item.GetComponent<UIDragScrollView>();
				item.OnClone(gameObject);
				item.OnDragDropStart();
				if (UICamera.currentTouch != null) UICamera.currentTouch.dragged = clone;
			}
		}
		else
		{
			OnDragDropStart();
		}
	}

	/// <summary>Called on a new clone with the original.</summary>
	protected virtual void OnClone(GameObject original) { }

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!mDragging || !interactable) return;
		OnDragDropMove(delta);
	}

	protected virtual void OnDragEnd()
	{
		if (!mDragging || !interactable) return;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	/// <summary>The drag begins: the item stops taking touches and stops driving its scroll view.</summary>
	protected virtual void OnDragDropStart()
	{
		mDragging = true;
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mCollider != null) mCollider.enabled = false;
		mParent = mTrans.parent;
		mGrid = mParent != null ? NGUITools.FindInParents<UIGrid>(mParent) : null;
	}

	/// <summary>The item follows the drag.</summary>
	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	/// <summary>The item is released over surface (may be null).</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (!cloneOnDrag)
		{
			if (mDragScrollView != null) mDragScrollView.enabled = true;
			if (mCollider != null) mCollider.enabled = true;
			UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
			if (container != null)
			{
				mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
				Vector3 pos = mTrans.localPosition;
				pos.z = 0f;
				mTrans.localPosition = pos;
			}
			else
			{
				mTrans.parent = mParent;
			}
			mParent = mTrans.parent;
			mGrid = mParent != null ? NGUITools.FindInParents<UIGrid>(mParent) : null;
			if (mGrid != null) mGrid.repositionNow = true;
			mDragging = false;
			OnDragDropEnd();
		}
		else
		{
			mDragging = false;
			OnDragDropEnd();
			NGUITools.Destroy(gameObject);
		}
	}

	/// <summary>Called when the drag-and-drop is over.</summary>
	protected virtual void OnDragDropEnd() { }
}
