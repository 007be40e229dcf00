using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Tabs whose pages are made on first show: tab i shows page i (pages_[i] when set, else a
	/// clone of page_prefabs_[i] under page_parent_). The spawn callback gets a page when it is
	/// made, the select callback whenever another tab is chosen, the reshow callback when the
	/// current page is shown again (UpdatePage, or its tab tapped again). A tab listed in the
	/// override table runs its action instead of switching.
	/// </summary>
	public class TabManagerForSpawn : MonoBehaviour
	{
		[SerializeField]
		private List<TabController> tabs_ = new List<TabController>();

		//既にあるページ(tab順)
		[SerializeField]
		private List<GameObject> pages_ = new List<GameObject>();

		//ページのプレハブ(tab順)
		[SerializeField]
		private List<GameObject> page_prefabs_ = new List<GameObject>();

		[SerializeField]
		private Transform page_parent_;

		[SerializeField]
		private int default_tab_id_ = 0;

		private Action<int, GameObject> on_spawned_;
		private Action<int, GameObject> on_selected_;
		private Action<int, GameObject> on_reshown_;
		private Dictionary<int, Action> overrides_;
		private Dictionary<int, GameObject> spawned_ = new Dictionary<int, GameObject>();
		private int current_tab_id_ = -1;

		public int current_tab_id { get { return current_tab_id_; } }

		public int tab_count { get { return Mathf.Max(tabs_.Count, Mathf.Max(pages_.Count, page_prefabs_.Count)); } }

		/// <summary>
		/// The page of tab id (null before it is made).
		/// </summary>
		public GameObject GetPage(int id)
		{
			GameObject page;
			return spawned_.TryGetValue(id, out page) ? page : null;
		}

		public void Initialize(Action<int, GameObject> on_spawned, Action<int, GameObject> on_selected,
		                       Action<int, GameObject> on_reshown = null, Dictionary<int, Action> overrides = null)
		{
			on_spawned_ = on_spawned;
			on_selected_ = on_selected;
			on_reshown_ = on_reshown;
			overrides_ = overrides;

			for (int i = 0; i < tabs_.Count; i++)
			{
				if (tabs_[i] == null) continue;
				tabs_[i].tab_index_ = i;
				tabs_[i].callback_tap = OnTabTap;
			}

			current_tab_id_ = -1;
			if (tab_count > 0) Show(Mathf.Clamp(default_tab_id_, 0, tab_count - 1));
		}

		/// <summary>
		/// Shows the current page again (its data may have changed).
		/// </summary>
		public void UpdatePage()
		{
			if (current_tab_id_ < 0) return;
			GameObject page = GetPage(current_tab_id_);
			if (on_reshown_ != null) on_reshown_(current_tab_id_, page);
		}

		/// <summary>
		/// A tab was tapped.
		/// </summary>
		public void OnTabTap(int id)
		{
			Action action;
			if (overrides_ != null && overrides_.TryGetValue(id, out action))
			{
				if (action != null) action();
				return;
			}
			if (id == current_tab_id_)
			{
				UpdatePage();
				return;
			}
			Show(id);
		}

		/// <summary>
		/// Switches to tab id.
		/// </summary>
		public void Show(int id)
		{
			GameObject page = GetPage(id);
			if (page == null)
			{
				page = MakePage(id);
				if (page != null)
				{
					spawned_[id] = page;
					if (on_spawned_ != null) on_spawned_(id, page);
				}
			}

			foreach (KeyValuePair<int, GameObject> pair in spawned_)
			{
				if (pair.Value != null) pair.Value.SetActive(pair.Key == id);
			}
			for (int i = 0; i < tabs_.Count; i++)
			{
				if (tabs_[i] != null) tabs_[i].SetSelected(i == id);
			}

			current_tab_id_ = id;
			if (on_selected_ != null) on_selected_(id, page);
		}

		private GameObject MakePage(int id)
		{
			if (id < pages_.Count && pages_[id] != null) return pages_[id];
			if (id < page_prefabs_.Count && page_prefabs_[id] != null)
			{
				GameObject page = Instantiate(page_prefabs_[id]) as GameObject;
				page.transform.SetParent(page_parent_ != null ? page_parent_ : transform, false);
				page.transform.localScale = Vector3.one;
				return page;
			}
			return null;
		}
	}
}
