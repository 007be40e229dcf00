/*
 * Shows the outcome of a rack raise: each skill's level gain and the new rack. Awake collects
 * nested result rows and numbers them by position. SetData compares skill lists built from the
 * before and after states and sends each row its difference. Setting in_ or out_ calls FadeIn or
 * FadeOut once on the next Update, then clears the flag.
 */
using System.Collections.Generic;

using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoRaiseRackResult : MemoriaInfoBase
	{
		#region Public
		public bool in_;
		public bool out_;
		#endregion

		#region Inspector
		[SerializeField]
		private LocalizeUILabel rack_localizer_;
		#endregion

		#region Private
		List<MemoriaInfoSkillStatusResult> result_components_ = new List<MemoriaInfoSkillStatusResult>();
		#endregion


		private void Update()
		{
			if (in_)
			{
				in_ = false;
				FadeIn();
			}
			if (out_)
			{
				out_ = false;
				FadeOut();
			}
		}

		public void FadeIn()
		{
		}

		public void FadeOut()
		{

		}

		protected override void Awake()
		{
			base.Awake();

			for (int i = 0; i < this.nested_instance_list_.Count; i++)
			{
				MemoriaInfoSkillStatusResult comp = this.nested_instance_list_[i] as MemoriaInfoSkillStatusResult;
				result_components_.Add(comp);
				comp.skill_index_ = i;
			}
		}

		/// <summary>
		/// Note the parameter order, after then before. The loop runs over the before list, so the
		/// after list and the result rows must be at least as long. For example, a skill at level 2
		/// before and 3 after gives its row a gain of 1.
		/// </summary>
		public void SetData(UserEquipParam after, UserEquipParam before)
		{
			EquipSkillList esl = new EquipSkillList(before);
			List<SkillStatus> before_skills = esl.all_skills;
			EquipSkillList esl_after = new EquipSkillList(after);
			List<SkillStatus> after_skills = esl_after.all_skills;

			for (int i = 0; i < before_skills.Count; i++)
			{
				result_components_[i].SetData(after, after_skills[i].skill_level - before_skills[i].skill_level);
			}

			rack_localizer_.InsertText = new string[] { after.rack.ToString() };
		}
	}
}
