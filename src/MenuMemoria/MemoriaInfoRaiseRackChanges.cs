/*
 * Reuses the power-up stat preview to show rack plus one, capped at 10, instead of level plus one,
 * with no max-level branch. Awake numbers each nested skill-change row by its position.
 */
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoRaiseRackChanges : MemoriaInfoPowerupChanges
	{
		protected override void Awake()
		{
			base.Awake();

			for (int i = 0; i < this.nested_instance_list_.Count; i++)
			{
				(this.nested_instance_list_[i] as MemoriaInfoSkillStatusBasicChanges).skill_index_ = i;
			}
		}

		protected override void UpdateUI(UserEquipParam equip)
		{
			UserEquipParam after_level_limit = equip.Clone();
			after_level_limit.rack = Mathf.Min(equip.rack + 1, 10);

			UpdateUI(equip, after_level_limit);
		}
	}
}
