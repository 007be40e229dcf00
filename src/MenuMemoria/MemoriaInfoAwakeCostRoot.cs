/*
 * Coordinates the awakening material slots. Awake takes each nested entry as a
 * MemoriaInfoAwakeCost, gives it its position as awake_cost_index, and routes its tap callback
 * through this root. SetData fans the target and per-index materials out to every slot.
 * is_all_material_set aggregates their states, and taps are relayed to on_material_button_tapped_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient;

namespace MenuMemoria
{
	public class MemoriaInfoAwakeCostRoot : MemoriaInfoBase
	{
		public Action<bool, int, int, int> on_material_button_tapped_;

		private List<MemoriaInfoAwakeCost> cost_buttons_ = new List<MemoriaInfoAwakeCost>();

		protected override void Awake()
		{
			base.Awake();

			for (int i = 0; i < this.nested_instance_list_.Count; i++)
			{
				MemoriaInfoAwakeCost comp = this.nested_instance_list_[i] as MemoriaInfoAwakeCost;

				comp.on_cost_button_tapped_ = this.EachMaterialButtonCallback;
				comp.awake_cost_index = i;

				cost_buttons_.Add(comp);
			}
		}

		public void SetData(UserEquipParam awake_target, List<UserEquipParam> materials)
		{
			for (int i = 0; i < cost_buttons_.Count; i++)
			{
				UserEquipParam item;
				// A slot that receives null shows level and rack 0 and counts as set only if it
				// has no requirement.
				materials.TryGetValue(i, out item);
				cost_buttons_[i].SetData(awake_target, item);
			}
		}

		public bool is_all_material_set
		{
			get
			{
				// TrueForAll returns true for an empty list, so a root with no slots reports
				// everything set.
				return cost_buttons_.TrueForAll(button => button.is_material_set);
			}
		}

		void EachMaterialButtonCallback(bool function_state, int index, int required_master_id, int required_rack)
		{
			on_material_button_tapped_(function_state, index, required_master_id, required_rack);
		}
	}
}
