using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// Base of the memoria information parts. Awake makes the common icons (from
	/// common_icon_prefabs_, under common_icon_parents_) and the nested parts (from
	/// nested_prefabs_, under nested_parents_); SetData shows a memoria on this part and on every
	/// nested part.
	/// </summary>
	public class MemoriaInfoBase : MonoBehaviour
	{
		[SerializeField]
		protected List<MenuCommonIcon> common_icon_prefabs_ = new List<MenuCommonIcon>();

		[SerializeField]
		protected List<Transform> common_icon_parents_ = new List<Transform>();

		[SerializeField]
		protected List<MemoriaInfoBase> nested_prefabs_ = new List<MemoriaInfoBase>();

		[SerializeField]
		protected List<Transform> nested_parents_ = new List<Transform>();

		protected List<MenuCommonIcon> common_icon_instances_ = new List<MenuCommonIcon>();
		protected List<MemoriaInfoBase> nested_instance_list_ = new List<MemoriaInfoBase>();

		private bool is_built_ = false;

		protected DictionaryDataSystem dict_system { get { return GameSystem.instance.data_system.dictionary_data_system; } }
		protected UserParam user_param { get { return GameSystem.instance.data_system.user_param; } }

		/// <summary>
		/// The memoria shown last.
		/// </summary>
		public UserEquipParam equip { get; private set; }

		/// <summary>
		/// The memoria whose 3D model this part shows (put back by LoadModel).
		/// </summary>
		protected UserEquipParam model_equip { get; set; }

		private MemoriaModelInitializer model_initializer
		{
			get
			{
				MemoriaMain main = MenuMainBase.current_scene_main as MemoriaMain;
				if (main != null && main.state_ctrl != null) return main.state_ctrl.model_initializer;
				MemoriaStateCtrl state_ctrl = FindObjectOfType<MemoriaStateCtrl>();
				return state_ctrl != null ? state_ctrl.model_initializer : null;
			}
		}

		/// <summary>
		/// Takes the 3D model away (a detail window covers the screen).
		/// </summary>
		protected void ReleaseModel()
		{
			MemoriaModelInitializer initializer = model_initializer;
			if (initializer != null) initializer.Release();
		}

		/// <summary>
		/// Shows model_equip's 3D model again.
		/// </summary>
		protected void LoadModel()
		{
			MemoriaModelInitializer initializer = model_initializer;
			if (initializer != null && model_equip != null) initializer.Load(model_equip);
		}

		protected virtual void Awake()
		{
			if (is_built_) return;
			is_built_ = true;

			for (int i = 0; i < common_icon_prefabs_.Count; i++)
			{
				if (common_icon_prefabs_[i] == null) continue;
				MenuCommonIcon icon = Instantiate(common_icon_prefabs_[i]);
				Place(icon.transform, i < common_icon_parents_.Count ? common_icon_parents_[i] : transform);
				common_icon_instances_.Add(icon);
			}
			// Parts placed in the screen itself count as instances too.
			if (common_icon_instances_.Count == 0)
			{
				common_icon_instances_.AddRange(GetComponentsInChildren<MenuCommonIcon>(true));
			}

			for (int i = 0; i < nested_prefabs_.Count; i++)
			{
				if (nested_prefabs_[i] == null) continue;
				MemoriaInfoBase nested = Instantiate(nested_prefabs_[i]);
				Place(nested.transform, i < nested_parents_.Count ? nested_parents_[i] : transform);
				nested_instance_list_.Add(nested);
			}
		}

		private static void Place(Transform t, Transform parent)
		{
			t.SetParent(parent, false);
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			t.gameObject.SetActive(true);
		}

		/// <summary>
		/// Shows equip here and on the nested parts.
		/// </summary>
		public void SetData(UserEquipParam equip)
		{
			this.equip = equip;
			if (equip == null) return;
			UpdateUI(equip);
			foreach (MemoriaInfoBase nested in nested_instance_list_)
			{
				if (nested != null) nested.SetData(equip);
			}
		}

		/// <summary>
		/// Shows equip on this part.
		/// </summary>
		protected virtual void UpdateUI(UserEquipParam equip)
		{
		}
	}
}
