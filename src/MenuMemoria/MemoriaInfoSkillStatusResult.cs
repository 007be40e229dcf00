using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// One skill row of a result: skill skill_index_ of the memoria, its level and how much it
	/// rose.
	/// </summary>
	public class MemoriaInfoSkillStatusResult : MemoriaInfoBase
	{
		public int skill_index_ = 0;

		[SerializeField]
		private UILabel name_label_;

		[SerializeField]
		private UILabel level_label_;

		[SerializeField]
		private UILabel gain_label_;

		[SerializeField]
		private GameObject gain_obj_;

		public void SetData(UserEquipParam after, int gain)
		{
			List<SkillStatus> skills = new EquipSkillList(after).all_skills;
			bool shown = skill_index_ < skills.Count;
			gameObject.SetActive(shown);
			if (!shown) return;
			SkillStatus skill = skills[skill_index_];
			if (name_label_ != null) name_label_.text = skill.skill_name;
			if (level_label_ != null) level_label_.text = "Lv." + skill.skill_level;
			if (gain_label_ != null) gain_label_.text = gain > 0 ? "+" + gain : string.Empty;
			if (gain_obj_ != null) gain_obj_.SetActive(gain > 0);
		}
	}
}
