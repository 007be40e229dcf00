/*
 * Shows stats side by side for a memoria before and after awakening. UpdateUI skips work when the
 * same memoria is shown again. Otherwise it clones the equip, swaps in the awakened memoria id,
 * and computes both stat sets. It writes them into paired label lists with index 0 for before and
 * index 1 for after. The awakened copy becomes model_equip and is also shown on the icon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoAwakeStatusChanges : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private List<ExternalizedUILabel> hp_labels_;
		[SerializeField]
		private List<ExternalizedUILabel> attack_labels_;
		[SerializeField]
		private List<ExternalizedUILabel> defence_labels_;
		[SerializeField]
		private List<ExternalizedUILabel> speed_labels_;
		[SerializeField]
		private List<ExternalizedUILabel> crit_rate_labels_;
		[SerializeField]
		private List<ExternalizedUILabel> crit_power_labels_;
		[SerializeField]
		private List<UISprite> rarity_sprites_;

		[SerializeField]
		private List<string> sprite_name_format_;
		#endregion

		#region Private
		private int previous_equip_instance_id;
		private int previous_equip_master_id;
		#endregion

		protected override void Awake()
		{
			base.Awake();
			MenuCommonIcon i = common_icon_instances_[0];
			// Same detail callback wiring as the other info panels: opening the icon's detail
			// calls ReleaseModel and closing it calls LoadModel.
			i.open_detail_call_back_ = ReleaseModel;
			i.close_detail_call_back_ = LoadModel;
		}

		protected override void UpdateUI(UserEquipParam equip)
		{
			// Only instance id and master id are compared. A new level or rack on the same memoria
			// therefore does not refresh the labels.
			if (previous_equip_instance_id == equip.instance_id && previous_equip_master_id == equip.id)
			{
				return;
			}

			previous_equip_instance_id = equip.instance_id;
			previous_equip_master_id = equip.id;

			DictionaryAwakeCost dic;
			dict_system.TryGetAwakeDictionary(equip.id, out dic);

			UserEquipParam awake = equip.Clone();
			awake.id = dic.cost_item.after_memoria_id;

			this.model_equip = awake;

			// Each label and sprite list needs at least two entries, one per column.
			var equips = new System.Collections.Generic.List<CalculatedEquipParam>()
			{
				new CalculatedEquipParam(equip, CalculatedEquipParam.CalculationType.Rack, -1),
				new CalculatedEquipParam(awake, CalculatedEquipParam.CalculationType.Rack, -1)
			};
			for (int i = 0; i < equips.Count; i++)
			{
				hp_labels_[i].text = equips[i].hp.ToString();
				attack_labels_[i].text = equips[i].attack.ToString();
				defence_labels_[i].text = equips[i].defence.ToString();
				speed_labels_[i].text = equips[i].speed.ToString();
				crit_rate_labels_[i].text = equips[i].critical_rate.ToString();
				crit_power_labels_[i].text = equips[i].critical_power.ToString();

				// awake is a clone with only its id changed, so both columns use the same rare
				// value with each column's own format string.
				rarity_sprites_[i].spriteName = string.Format(sprite_name_format_[i], equip.rare);
			}

			common_icon_instances_[0].SetIcon(awake);
		}
	}
}
