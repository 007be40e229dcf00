// Part of the NGUI replacement (stand-in for the NGUI plug-in): endless list made of a few reused children.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in a row (horizontal scroll view) or column (vertical), itemSize apart, and as
/// the scroll view moves, moves the children that leave the view to the other end, telling onInitializeItem which
/// item each now shows. The real index counts items along the scroll direction from 0 (rightwards or downwards),
/// limited to minIndex..maxIndex unless the two are equal.</summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	/// <summary>Distance between items.</summary>
	public int itemSize = 100;

	/// <summary>Hide children outside the view (the stand-in keeps them shown).</summary>
	public bool cullContent = true;

	/// <summary>Lowest real index (no limit when equal to maxIndex).</summary>
	public int minIndex = 0;

	/// <summary>Highest real index (no limit when equal to minIndex).</summary>
	public int maxIndex = 0;

	/// <summary>Leave inactive children out.</summary>
	public bool hideInactive = false;

	/// <summary>Called when a child is given an item.</summary>
	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	protected UIPanel mPanel;
	/// <summary>The scroll view moving the children.</summary>
	[HideInInspector] public UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected bool mFirstTime = true;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null) mScroll.panel.onClipMove = OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel) { WrapContent(); }

	/// <summary>Orders the children by position along the scroll direction and lays them out from index 0.</summary>
	public virtual void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		if (mHorizontal) StableSort(mChildren, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else StableSort(mChildren, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	/// <summary>Orders the children by name and lays them out from index 0.</summary>
	public virtual void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		StableSort(mChildren, (a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			Transform t = mTrans.GetChild(i);
			if (hideInactive && !t.gameObject.activeInHierarchy) continue;
			mChildren.Add(t);
		}
	}

	static void StableSort(List<Transform> list, System.Comparison<Transform> cmp)
	{
		List<KeyValuePair<int, Transform>> keyed = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < list.Count; ++i) keyed.Add(new KeyValuePair<int, Transform>(i, list[i]));
		keyed.Sort((a, b) => { int c = cmp(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
		for (int i = 0; i < list.Count; ++i) list[i] = keyed[i].Value;
	}

	/// <summary>Finds the panel and scroll view above; false if there is none.</summary>
	protected bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	/// <summary>Puts child i at item i and initialises it.</summary>
	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>Real index of the item at a local position.</summary>
	protected int RealIndexAt(Vector3 localPos)
	{
		if (itemSize == 0) return 0;
		return mHorizontal ? Mathf.RoundToInt(localPos.x / itemSize) : Mathf.RoundToInt(-localPos.y / itemSize);
	}

	bool InRange(int realIndex)
	{
		return minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex);
	}

	/// <summary>Moves children that are more than half the row's length from the view's centre to the other end.</summary>
	public virtual void WrapContent()
	{
		if (mChildren.Count == 0 || itemSize == 0) return;
		if (mPanel == null || mScroll == null) { if (!CacheScrollView()) return; }
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 clip = mPanel.finalClipRegion;
		Vector3 centerWorld = mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
		Vector3 center = mTrans.InverseTransformPoint(centerWorld);
		bool allWithinRange = true;

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			bool moved = false;
			// A large jump can need several wraps of the same child.
			for (int guard = 0; guard < 1000; ++guard)
			{
				float d = mHorizontal ? pos.x - center.x : pos.y - center.y;
				float step = 0f;
				if (d < -extents) step = extents * 2f;
				else if (d > extents) step = -extents * 2f;
				if (step == 0f) break;
				Vector3 next = mHorizontal ? new Vector3(pos.x + step, pos.y, pos.z) : new Vector3(pos.x, pos.y + step, pos.z);
				if (!InRange(RealIndexAt(next))) { allWithinRange = false; break; }
				pos = next;
				moved = true;
			}
			if (moved)
			{
				t.localPosition = pos;
				UpdateItem(t, i);
			}
		}
		mScroll.restrictWithinPanel = !allWithinRange;
	}

	/// <summary>Tells onInitializeItem which item the child shows.</summary>
	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem != null) onInitializeItem(item.gameObject, index, RealIndexAt(item.localPosition));
	}
}
