using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid on an EndlessScroll: the scroll's entries are rows (TRow objects cloned from
/// row_prefab_), each row holds the TItem cells found below it, and cell c of row r shows item
/// r * columns + c. Cells past the last item are hidden; OnInitializeItem_ gets every shown cell
/// with its item index.
/// </summary>
public class MatrixScroll<TRow, TItem> : MonoBehaviour
	where TRow : Component
	where TItem : Component
{
	[SerializeField, HideInInspector]
	protected Common.UI.EndlessScroll endless_scroll_;

	//行のプレハブ
	[SerializeField]
	protected TRow row_prefab_;

	//同時に作る行の数
	[SerializeField]
	protected int row_count_ = 6;

	protected Action<TItem, int> OnInitializeItem_;

	private int item_count_ = 0;
	private int columns_ = 1;
	private List<TRow> rows_ = new List<TRow>();

	/// <summary>
	/// Number of items in the grid.
	/// </summary>
	public int item_count { get { return item_count_; } }

	public int columns { get { return columns_; } }

	/// <summary>
	/// Builds the rows for list_count items.
	/// </summary>
	protected void Initialize(int list_count)
	{
		if (endless_scroll_ == null) endless_scroll_ = GetComponentInChildren<Common.UI.EndlessScroll>(true);
		if (endless_scroll_ == null) return;

		if (row_prefab_ != null)
		{
			TItem[] cells = row_prefab_.GetComponentsInChildren<TItem>(true);
			columns_ = Mathf.Max(1, cells.Length);
			for (int i = rows_.Count; i < row_count_; i++)
			{
				TRow row = Instantiate(row_prefab_);
				row.transform.SetParent(endless_scroll_.transform, false);
				row.transform.localScale = Vector3.one;
				row.gameObject.SetActive(true);
				rows_.Add(row);
			}
		}
		endless_scroll_.onInitializeItem = OnInitializeRow;
		endless_scroll_.minIndex = 0;
		SetRange(list_count);
		endless_scroll_.SortFromMinIndex();
		endless_scroll_.ForceUpdateItem();
	}

	/// <summary>
	/// Changes the number of items.
	/// </summary>
	protected void SetRange(int list_count)
	{
		item_count_ = Mathf.Max(0, list_count);
		if (endless_scroll_ == null) return;
		int row_num = (item_count_ + columns_ - 1) / columns_;
		endless_scroll_.maxIndex = row_num - 1;
	}

	/// <summary>
	/// Hands every shown cell its item again.
	/// </summary>
	public void ForceUpdateItem()
	{
		if (endless_scroll_ != null) endless_scroll_.ForceUpdateItem();
	}

	private void OnInitializeRow(GameObject row, int wrap_index, int real_index)
	{
		TItem[] cells = row.GetComponentsInChildren<TItem>(true);
		for (int c = 0; c < cells.Length; c++)
		{
			int item_index = real_index * columns_ + c;
			bool shown = item_index < item_count_;
			if (cells[c].gameObject.activeSelf != shown) cells[c].gameObject.SetActive(shown);
			if (shown && OnInitializeItem_ != null) OnInitializeItem_(cells[c], item_index);
		}
	}
}
