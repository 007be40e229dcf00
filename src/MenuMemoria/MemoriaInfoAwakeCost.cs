/*
 * Shows one required material slot for awakening, selected by awake_cost_index, which
 * MemoriaInfoAwakeCostRoot assigns in Awake. SetData looks up the target's awake cost. If the slot
 * has an entry, SetData shows its icon and required rack and enables the button only when the user
 * owns that equipment; otherwise it hides the slot and zeroes its data. It then shows the chosen
 * material's level and rack, or 0 when none is chosen. is_material_set reports whether this slot
 * is satisfied, and taps are relayed with the slot's requirement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoAwakeCost : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private LocalizerTextkeyPair material_level_;
		[SerializeField]
		private LocalizerTextkeyPair material_rack_;
		[SerializeField]
		private LocalizerTextkeyPair required_material_rack_;
		[SerializeField]
		private Common.UI.ButtonObj button_;
		[SerializeField]
		private ButtonState state_on_material_required_;
		[SerializeField]
		private List<GameObject> inactive_on_empty_data_;
		#endregion

		#region Public
		public bool is_material_set { get; private set; }
		public int awake_cost_index { get; set; }
		public Action<bool, int, int, int> on_cost_button_tapped_;
		#endregion

		#region Private
		private int required_rack_;
		private int required_equip_master_;
		#endregion

		protected override void Awake()
		{
			base.Awake();
			common_icon_instances_[0].SetBoxCollider(false);
			
		}

		public void SetData(UserEquipParam target, UserEquipParam material)
		{
			DictionaryAwakeCost dic;
			dict_system.TryGetAwakeDictionary(target.id, out dic);

			WebClient.Struct.DicAwakeCost dac = dic.cost_item;

			// Slots whose index is past the material list are shown as empty and their button is
			// turned off.
			if (awake_cost_index < dac.material_datas.Count)
			{
				foreach (var go in inactive_on_empty_data_)
				{
					go.SetActive(true);
				}



				WebClient.Struct.DicAwakeMaterialData materialData = dac.material_datas[awake_cost_index];

				common_icon_instances_[0].SetIcon(materialData.master_id, false);
				required_equip_master_ = materialData.master_id;
				required_rack_ = materialData.ruck;
				required_material_rack_.SetData(materialData.ruck);

				button_.state = state_on_material_required_;

				// Ownership is searched in the costume list for costume targets and in the weapon
				// list for every other kind.
				var list = target.kind_ == MemoriaKind.Costume ? user_param.costume_list : user_param.weapon_list;

				// True only when the user holds at least one equip with the required master id.
				button_.function_state = list.Find(eq => eq.id == required_equip_master_) != null;

				if (material != null)
				{
					// A mismatched material is only logged, and its level and rack are still
					// displayed below.
					if (materialData.master_id != material.id)
					{
						Debug.LogError("Invalid material selected.. equip's master_id is different from requirement", this);
					}
				}
			}
			else
			{
				foreach (var go in inactive_on_empty_data_)
				{
					go.SetActive(false);
				}

				common_icon_instances_[0].SetIcon(0, false);
				required_rack_ = 0;
				required_equip_master_ = 0;
				required_material_rack_.SetData(0);

				button_.state = ButtonState.Off;
			}

			if (material != null)
			{
				material_level_.SetData(material.level);
				material_rack_.SetData(material.rack);
			}
			else
			{
				material_level_.SetData(0);
				material_rack_.SetData(0);
			}

			// An empty slot counts as set. A required slot counts as set only once a material is
			// passed, so a required slot with a null material gives false.
			is_material_set = required_equip_master_ == 0 || material != null;
		}

		private void OnPush(bool function_state)
		{
			// Passes the slot index with the required master id and rack, which are both 0 for an
			// empty slot. The root assigns this delegate in Awake.
			on_cost_button_tapped_(function_state, awake_cost_index, required_equip_master_, required_rack_);
		}
	}
}
