using System.Collections.Generic;
using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Endless (wrapping) list on NGUI's wrap content: a few child items show the entries
	/// minIndex..maxIndex. Each child sits at its entry's place (itemSize apart, downwards or to
	/// the right) and is handed to onInitializeItem(child, wrap index, real index) whenever the
	/// entry it shows changes. The first shown entry follows the scroll view's position
	/// (WrapContent) or WarpTo.
	/// </summary>
	public class EndlessScroll : UIWrapContent
	{
		//横スクロール
		[SerializeField]
		public bool horizontal_ = false;

		private List<Transform> children_ = new List<Transform>();
		private int first_index_ = 0;
		private float last_offset_ = float.NaN;

		/// <summary>
		/// The scroll view the list lies in (mScroll, found above when not set).
		/// </summary>
		private UIScrollView scroll_view
		{
			get
			{
				if (mScroll == null) mScroll = GetComponentInParent<UIScrollView>();
				return mScroll;
			}
		}

		/// <summary>
		/// Finds the scroll view at once, so a screen set up as it is spawned (before Start) has it.
		/// </summary>
		protected virtual void Awake()
		{
			UIScrollView unused = scroll_view;
		}

		protected override void Start()
		{
			// The layout is made by SortFromMinIndex / ForceUpdateItem / WarpTo.
			UIScrollView unused = scroll_view;
		}

		/// <summary>
		/// The entry shown by the first child.
		/// </summary>
		public int first_index { get { return first_index_; } }

		/// <summary>
		/// The children in the order they show entries.
		/// </summary>
		public List<Transform> children { get { return children_; } }

		/// <summary>
		/// Takes the children (in sibling order) and lays them out from minIndex.
		/// </summary>
		public void SortFromMinIndex()
		{
			CollectChildren();
			first_index_ = minIndex;
			Layout(false);
		}

		/// <summary>
		/// Hands every child its entry again.
		/// </summary>
		public void ForceUpdateItem()
		{
			CollectChildren();
			first_index_ = ClampFirst(first_index_);
			Layout(true);
		}

		/// <summary>
		/// Shows entry index first.
		/// </summary>
		public void WarpTo(int index)
		{
			CollectChildren();
			first_index_ = ClampFirst(index);
			UIScrollView scroll = scroll_view;
			if (scroll != null)
			{
				Vector3 pos = scroll.transform.localPosition;
				if (horizontal_) pos.x = -(first_index_ - minIndex) * itemSize;
				else pos.y = (first_index_ - minIndex) * itemSize;
				scroll.transform.localPosition = pos;
				last_offset_ = ScrollOffset();
			}
			Layout(true);
		}

		/// <summary>
		/// Makes the first shown entry follow the scroll position.
		/// </summary>
		public override void WrapContent()
		{
			if (itemSize <= 0) return;
			CollectChildren();
			float offset = ScrollOffset();
			last_offset_ = offset;
			int first = ClampFirst(minIndex + Mathf.FloorToInt(offset / itemSize));
			// The same first entry: the children only follow a changed range (minIndex..maxIndex).
			bool moved = first != first_index_;
			first_index_ = first;
			Layout(moved);
		}

		void LateUpdate()
		{
			if (scroll_view == null) return;
			float offset = ScrollOffset();
			if (offset != last_offset_) WrapContent();
		}

		private float ScrollOffset()
		{
			UIScrollView scroll = scroll_view;
			if (scroll == null) return 0.0f;
			Vector3 pos = scroll.transform.localPosition;
			return horizontal_ ? -pos.x : pos.y;
		}

		private int ClampFirst(int index)
		{
			int count = children_.Count;
			int last_first = Mathf.Max(minIndex, maxIndex - count + 1);
			return Mathf.Clamp(index, minIndex, last_first);
		}

		private void CollectChildren()
		{
			children_.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				children_.Add(transform.GetChild(i));
			}
		}

		private void Layout(bool initialize)
		{
			for (int i = 0; i < children_.Count; i++)
			{
				Transform child = children_[i];
				int real_index = first_index_ + i;
				bool in_range = real_index >= minIndex && real_index <= maxIndex;
				child.localPosition = horizontal_
					? new Vector3(real_index * itemSize, 0.0f, 0.0f)
					: new Vector3(0.0f, -real_index * itemSize, 0.0f);
				if (cullContent && child.gameObject.activeSelf != in_range)
				{
					child.gameObject.SetActive(in_range);
				}
				if (initialize && in_range && onInitializeItem != null)
				{
					onInitializeItem(child.gameObject, i, real_index);
				}
			}
		}
	}
}
