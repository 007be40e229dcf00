using System;
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The awakening page: the target memoria, its material slots (a MemoriaInfoAwakeCostRoot
	/// part) and the execute button. A slot tap goes to cost_button_callback_ (whether it can be
	/// chosen, slot, required master id, required rack); execute goes to execute_button_callback_
	/// with whether every slot is set.
	/// </summary>
	public class MemoriaAwakePage : MemoriaInfoBase
	{
		[SerializeField]
		private Common.UI.ButtonObj execute_button_;

		public Action<bool, int, int, int> cost_button_callback_;
		public Action<bool> execute_button_callback_;

		private MemoriaInfoAwakeCostRoot cost_root_;

		public bool all_material_set
		{
			get { return cost_root_ == null || cost_root_.is_all_material_set; }
		}

		protected override void Awake()
		{
			base.Awake();
			cost_root_ = nested_instance_list_.Find(n => n is MemoriaInfoAwakeCostRoot) as MemoriaInfoAwakeCostRoot;
			if (cost_root_ == null) cost_root_ = GetComponentInChildren<MemoriaInfoAwakeCostRoot>(true);
			if (cost_root_ != null) cost_root_.on_material_button_tapped_ = OnCostButton;
			if (execute_button_ != null) execute_button_.SetDefaultMessage(gameObject, "PushExecuteButton");
		}

		public void SetData(UserEquipParam target, List<UserEquipParam> materials)
		{
			SetData(target);
			if (cost_root_ != null) cost_root_.SetData(target, materials);
			if (execute_button_ != null) execute_button_.function_state = all_material_set;
		}

		private void OnCostButton(bool function_state, int index, int required_master_id, int required_rack)
		{
			if (cost_button_callback_ != null) cost_button_callback_(function_state, index, required_master_id, required_rack);
		}

		public void PushExecuteButton()
		{
			if (execute_button_callback_ != null) execute_button_callback_(all_material_set);
		}
	}
}
