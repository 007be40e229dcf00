/*
 * Previews HP, attack and defence for one level up. At max level it shows a label instead of the
 * detail panel. The two-argument UpdateUI renders any before/after pair and is reused by
 * MemoriaInfoRaiseRackChanges with a different "after" copy.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace MenuMemoria
{
	public class MemoriaInfoPowerupChanges : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private GameObject detail;
		[SerializeField]
		private GameObject already_max_level_label;

		[SerializeField]
		private ExternalizedUILabel before_hp_;
		[SerializeField]
		private ExternalizedUILabel after_hp_;
		[SerializeField]
		private ExternalizedUILabel before_attack_;
		[SerializeField]
		private ExternalizedUILabel after_attack_;
		/// <summary>
		/// FormerlySerializedAs loads values saved under the old field name into this field,
		/// keeping inspector references intact.
		/// </summary>
		[FormerlySerializedAs("before_defense_")]
		[SerializeField]
		private ExternalizedUILabel before_defence_;
		[FormerlySerializedAs("after_defense_")]
		[SerializeField]
		private ExternalizedUILabel after_defence_;
		#endregion

		protected override void UpdateUI(UserEquipParam equip)
		{
			UserEquipParam after_level_limit = equip.Clone();
			int level_max = equip.GetLevelMax();
			// Clamped to the level cap, for example level 19 with cap 20 gives 20. At exactly the
			// cap the method returns below before using it.
			after_level_limit.level = Mathf.Min(equip.level + 1, level_max);

			if (equip.level == level_max)
			{
				detail.SetActive(false);
				already_max_level_label.SetActive(true);
				return;
			}

			detail.SetActive(true);
			already_max_level_label.SetActive(false);
			UpdateUI(equip, after_level_limit);
		}

		protected void UpdateUI(UserEquipParam before, UserEquipParam after)
		{
			// Both sides use the same calculation mode, so the difference reflects only the
			// changed field.
			CalculatedEquipParam c_before = new CalculatedEquipParam(before, CalculatedEquipParam.CalculationType.Rack, -1);
			CalculatedEquipParam c_after = new CalculatedEquipParam(after, CalculatedEquipParam.CalculationType.Rack, -1);

			this.before_hp_.text = c_before.hp.ToString();
			this.after_hp_.text = c_after.hp.ToString();
			this.before_attack_.text = c_before.attack.ToString();
			this.after_attack_.text = c_after.attack.ToString();
			this.before_defence_.text = c_before.defence.ToString();
			this.after_defence_.text = c_after.defence.ToString();
		}
	}
}
