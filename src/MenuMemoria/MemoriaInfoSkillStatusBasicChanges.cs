/*
 * Shows one skill's level now and after one more rack. It builds a skill list for the equip and
 * another for a clone whose rack is raised, capped at 10.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// One skill row of the rack raising preview: skill skill_index_ now and one rack higher
	/// (at most 10).
	/// </summary>
	public class MemoriaInfoSkillStatusBasicChanges : MemoriaInfoBase
	{
		public int skill_index_ = 0;

		[SerializeField]
		private UILabel name_label_;

		[SerializeField]
		private UILabel before_level_label_;

		[SerializeField]
		private UILabel after_level_label_;

		protected override void UpdateUI(UserEquipParam equip)
		{
			UserEquipParam after = equip.Clone();
			// At rack 10 the preview compares rack 10 with itself, so both levels match; rack 9
			// previews rack 10.
			after.rack = Mathf.Min(equip.rack + 1, 10);
			List<SkillStatus> before_skills = new EquipSkillList(equip).all_skills;
			List<SkillStatus> after_skills = new EquipSkillList(after).all_skills;

			// The row hides itself when either list is too short for skill_index_.
			bool shown = skill_index_ < before_skills.Count && skill_index_ < after_skills.Count;
			gameObject.SetActive(shown);
			if (!shown) return;
			if (name_label_ != null) name_label_.text = before_skills[skill_index_].skill_name;
			if (before_level_label_ != null) before_level_label_.text = "Lv." + before_skills[skill_index_].skill_level;
			if (after_level_label_ != null) after_level_label_.text = "Lv." + after_skills[skill_index_].skill_level;
		}
	}
}
