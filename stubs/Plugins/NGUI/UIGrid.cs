// Part of the NGUI replacement (stand-in for the NGUI plug-in): lays children out in a grid.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its children in cells cellWidth by cellHeight: along a row (Horizontal) or a column
/// (Vertical), starting a new line after maxPerLine (0: one line), from the top-left cell at the origin, then
/// shifted so the pivot point of the whole grid sits at the origin. Reposition does it at once; on Start, on
/// being enabled, and after repositionNow = true, it is done on the next Update and the grid disables itself.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }

	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	/// <summary>Cells per line; 0 for a single line.</summary>
	public int maxPerLine = 0;

	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Move children smoothly (the stand-in places them at once).</summary>
	public bool animateSmoothly = false;

	/// <summary>Leave inactive children out of the layout.</summary>
	public bool hideInactive = false;

	/// <summary>Keep the content inside the scroll view's panel.</summary>
	public bool keepWithinPanel = false;

	/// <summary>Called after each Reposition.</summary>
	public OnReposition onReposition;

	/// <summary>Order for Sorting.Custom.</summary>
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition = false;

	/// <summary>Setting it to true makes the grid lay its children out on the next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (!value) return;
			mReposition = true;
			enabled = true;
		}
	}

	protected virtual void Start()
	{
		mReposition = true;
	}

	protected virtual void Update()
	{
		// Every update lays the grid out once: enabling the grid repositions it.
		Reposition();
		enabled = false;
	}

	/// <summary>The children taking part, in layout order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (hideInactive && !t.gameObject.activeInHierarchy) continue;
			list.Add(t);
		}
		System.Comparison<Transform> cmp = null;
		switch (sorting)
		{
			case Sorting.Alphabetic: cmp = (a, b) => string.CompareOrdinal(a.name, b.name); break;
			case Sorting.Horizontal: cmp = (a, b) => a.localPosition.x.CompareTo(b.localPosition.x); break;
			case Sorting.Vertical: cmp = (a, b) => b.localPosition.y.CompareTo(a.localPosition.y); break;
			case Sorting.Custom: cmp = onCustomSort; break;
		}
		if (cmp != null)
		{
			// Stable: equal keys keep the hierarchy order.
			List<KeyValuePair<int, Transform>> keyed = new List<KeyValuePair<int, Transform>>();
			for (int i = 0; i < list.Count; ++i) keyed.Add(new KeyValuePair<int, Transform>(i, list[i]));
			keyed.Sort((a, b) => { int c = cmp(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
			for (int i = 0; i < list.Count; ++i) list[i] = keyed[i].Value;
		}
		return list;
	}

	/// <summary>Lays the children out now.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		ResetPosition(list);
		if (keepWithinPanel)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (sv != null) sv.RestrictWithinBounds(true);
		}
		if (onReposition != null) onReposition();
	}

	void ResetPosition(List<Transform> list)
	{
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal)
			{
				pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
			}
			else
			{
				pos = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			}
			t.localPosition = pos;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		if (pivot == UIWidget.Pivot.TopLeft || arrangement == Arrangement.CellSnap) return;

		// Span of the cell origins: columns along x, rows along y.
		int cols = arrangement == Arrangement.Horizontal ? maxX : maxY;
		int rows = arrangement == Arrangement.Horizontal ? maxY : maxX;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, cols * cellWidth, po.x);
		float fy = Mathf.Lerp(-rows * cellHeight, 0f, po.y);
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			pos.x -= fx;
			pos.y -= fy;
			t.localPosition = pos;
		}
	}
}
