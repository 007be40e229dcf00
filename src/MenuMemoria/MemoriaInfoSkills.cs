/*
 * Shows the memoria's skills, with dummy entries left out, on a name label list and a level label
 * list. Each list is filled in its own loop, so the lists may differ in length, and skills past a
 * list's end are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The skills of a memoria, one label row each (rows past the skill count are hidden).
	/// </summary>
	public class MemoriaInfoSkills : MemoriaInfoBase
	{
		[SerializeField]
		private List<UILabel> name_labels_ = new List<UILabel>();

		[SerializeField]
		private List<UILabel> level_labels_ = new List<UILabel>();

		protected override void UpdateUI(UserEquipParam equip)
		{
			List<SkillStatus> skills = new EquipSkillList(equip).all_skills_but_dummy;
			for (int i = 0; i < name_labels_.Count; i++)
			{
				bool shown = i < skills.Count;
				// A null label is skipped, but the next label still takes the next skill index.
				if (name_labels_[i] == null) continue;
				name_labels_[i].gameObject.SetActive(shown);
				if (shown) name_labels_[i].text = skills[i].skill_name;
			}
			for (int i = 0; i < level_labels_.Count; i++)
			{
				bool shown = i < skills.Count;
				if (level_labels_[i] == null) continue;
				level_labels_[i].gameObject.SetActive(shown);
				// A locked skill shows its name with an empty level label.
				if (shown) level_labels_[i].text = skills[i].is_unlocked ? "Lv." + skills[i].skill_level : string.Empty;
			}
		}
	}
}
