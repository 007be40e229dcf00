using System;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The rack raising page: the base memoria, the material slot (a MemoriaInfoRaiseRackCost
	/// part whose tap goes to cost_select_button_callback, true when there is something to
	/// choose) and the execute button (execute_button_callback, true when a usable material is
	/// chosen).
	/// </summary>
	public class MemoriaRaiseRackPage : MemoriaInfoBase
	{
		[SerializeField]
		private Common.UI.ButtonObj execute_button_;

		public Action<bool> execute_button_callback;
		public Action<bool> cost_select_button_callback;

		private MemoriaInfoRaiseRackCost cost_;
		private UserEquipParam material_;
		private bool is_material_selected_;

		/// <summary>
		/// True when a material is chosen and may be used.
		/// </summary>
		public bool can_execute
		{
			get { return is_material_selected_ && (material_ == null || material_.can_be_material); }
		}

		protected override void Awake()
		{
			base.Awake();
			cost_ = nested_instance_list_.Find(n => n is MemoriaInfoRaiseRackCost) as MemoriaInfoRaiseRackCost;
			if (cost_ == null) cost_ = GetComponentInChildren<MemoriaInfoRaiseRackCost>(true);
			if (execute_button_ != null) execute_button_.SetDefaultMessage(gameObject, "PushExecuteButton");
		}

		/// <summary>
		/// Shows base and material (null with is_material_selected means the magic stone);
		/// has_candidates tells whether anything can be chosen as material.
		/// </summary>
		public void SetData(UserEquipParam base_equip, UserEquipParam material, bool is_material_selected, bool has_candidates)
		{
			material_ = material;
			is_material_selected_ = is_material_selected;
			SetData(base_equip);

			if (cost_ != null)
			{
				cost_.button_callback = OnCostSelect;
				cost_.button_function_state = has_candidates;
				if (material != null) cost_.SetData(material.id, material.level, material.rack);
				else if (is_material_selected) cost_.SetData(CommonCostUI.CostKindUtility.kMagicStoneItemId, 0, 0);
				else cost_.SetData(0, 0, 0);
			}
			if (execute_button_ != null) execute_button_.function_state = can_execute;
		}

		private void OnCostSelect(bool function_state)
		{
			if (cost_select_button_callback != null) cost_select_button_callback(function_state);
		}

		public void PushExecuteButton()
		{
			if (execute_button_callback != null) execute_button_callback(can_execute);
		}
	}
}
