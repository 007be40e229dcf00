using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Fills an EndlessScroll with elements: SetRange(first, count) makes the scroll show entries
	/// first..first+count-1, cloning object_to_spawn_ (or the child named in Initialize) until
	/// there are enough elements (at most max_elements_), and passes every new element to the
	/// spawn callback once.
	/// </summary>
	public class EndlessScrollElementController : MonoBehaviour
	{
		//要素の元
		[HideInInspector]
		public GameObject object_to_spawn_;

		[SerializeField, HideInInspector]
		private EndlessScroll scroll_;

		//同時に作る要素の最大数
		[SerializeField]
		private int max_elements_ = 10;

		private EndlessScroll.OnInitializeItem on_initialize_item_;
		private Action<GameObject> on_spawn_element_;
		private string template_name_ = string.Empty;
		private List<GameObject> elements_ = new List<GameObject>();

		public EndlessScroll scroll
		{
			get
			{
				if (scroll_ == null) scroll_ = GetComponent<EndlessScroll>();
				if (scroll_ == null) scroll_ = GetComponentInChildren<EndlessScroll>(true);
				return scroll_;
			}
		}

		public List<GameObject> elements { get { return elements_; } }

		/// <summary>
		/// Sets the callbacks; template_name names a child of the scroll used as the element
		/// source when object_to_spawn_ is not set.
		/// </summary>
		public void Initialize(EndlessScroll.OnInitializeItem on_initialize_item, Action<GameObject> on_spawn_element, string template_name)
		{
			on_initialize_item_ = on_initialize_item;
			on_spawn_element_ = on_spawn_element;
			template_name_ = template_name ?? string.Empty;
			EndlessScroll s = scroll;
			if (s != null) s.onInitializeItem = OnInitializeItem;
		}

		/// <summary>
		/// Shows entries first..first+count-1.
		/// </summary>
		public void SetRange(int first, int count)
		{
			EndlessScroll s = scroll;
			if (s == null) return;

			int needed = Mathf.Clamp(count, 0, max_elements_);
			GameObject template = FindTemplate(s);
			while (elements_.Count < needed && template != null)
			{
				GameObject go = Instantiate(template) as GameObject;
				go.transform.SetParent(s.transform, false);
				go.transform.localScale = Vector3.one;
				go.SetActive(true);
				elements_.Add(go);
				if (on_spawn_element_ != null) on_spawn_element_(go);
			}

			s.onInitializeItem = OnInitializeItem;
			s.minIndex = first;
			s.maxIndex = first + count - 1;
			s.SortFromMinIndex();
			s.ForceUpdateItem();
		}

		/// <summary>
		/// Removes the elements made here.
		/// </summary>
		public void Clear()
		{
			foreach (GameObject go in elements_)
			{
				if (go != null)
				{
					go.transform.SetParent(null, false);
					Destroy(go);
				}
			}
			elements_.Clear();
		}

		private GameObject FindTemplate(EndlessScroll s)
		{
			if (object_to_spawn_ != null) return object_to_spawn_;
			if (!string.IsNullOrEmpty(template_name_))
			{
				Transform t = s.transform.Find(template_name_);
				if (t == null) t = transform.Find(template_name_);
				if (t != null)
				{
					// The template leaves the scroll and stays hidden; its clones are the elements.
					t.gameObject.SetActive(false);
					t.SetParent(s.transform.parent, false);
					object_to_spawn_ = t.gameObject;
					return object_to_spawn_;
				}
			}
			return null;
		}

		private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
		{
			if (on_initialize_item_ != null) on_initialize_item_(go, wrap_index, real_index);
		}
	}
}
