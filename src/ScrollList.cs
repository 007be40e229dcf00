using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain scrolled list: SetList puts items under the list, AlignmentList lays them out in
/// rows of columns_ cells (cell_size_ apart, downwards), Reset forgets the laid-out items
/// (they stay where they are), DestroyAll returns them to a pool.
/// </summary>
public class ScrollList : MonoBehaviour
{
	public List<Transform> scroll_list_ = new List<Transform>();

	//並べる親(無ければ自分)
	[SerializeField, HideInInspector]
	private Transform root_;

	//1行の列数
	[SerializeField]
	private int columns_ = 1;

	//セルの大きさ
	[SerializeField]
	private Vector2 cell_size_ = new Vector2(0.0f, 120.0f);

	//最初のセルの位置
	[SerializeField]
	private Vector3 origin_ = Vector3.zero;

	private UIScrollView scroll_view_;

	public Transform root { get { return root_ != null ? root_ : transform; } }

	public UIScrollView scroll_view
	{
		get
		{
			if (scroll_view_ == null) scroll_view_ = GetComponentInParent<UIScrollView>();
			return scroll_view_;
		}
	}

	/// <summary>
	/// Adds an item to the list.
	/// </summary>
	public void SetList(Transform item)
	{
		if (item == null) return;
		item.SetParent(root, false);
		item.localScale = Vector3.one;
		scroll_list_.Add(item);
	}

	/// <summary>
	/// Lays the items out in list order.
	/// </summary>
	public void AlignmentList()
	{
		scroll_list_.RemoveAll(t => t == null);
		int columns = Mathf.Max(1, columns_);
		for (int i = 0; i < scroll_list_.Count; i++)
		{
			int column = i % columns;
			int row = i / columns;
			scroll_list_[i].localPosition = origin_ + new Vector3(column * cell_size_.x, -row * cell_size_.y, 0.0f);
		}
	}

	/// <summary>
	/// Forgets the items (they stay laid out), ready for the next list.
	/// </summary>
	public void Reset()
	{
		scroll_list_.Clear();
	}

	/// <summary>
	/// Scrolls back to the top.
	/// </summary>
	public void ScrollReset()
	{
		UIScrollView sv = scroll_view;
		if (sv != null) sv.ResetPosition();
	}

	/// <summary>
	/// Returns every item to the pool of pool_tag and forgets them.
	/// </summary>
	public void DestroyAll(string pool_tag)
	{
		PoolSystem pool = GameSystem.instance.pool_system;
		foreach (Transform item in scroll_list_)
		{
			if (item == null) continue;
			pool.Despawn(pool_tag, item, 0.0f);
		}
		scroll_list_.Clear();
	}
}
