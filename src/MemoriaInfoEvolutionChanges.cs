/*
 * Previews what raising a memoria's rarity by one step would change: current and next rarity and
 * max level, the evolution material costs, and the next skill still locked. UpdateUI stores the
 * equip, then either shows only the max-rarity label or fills the detail panel. For the detail
 * panel it builds a cloned "after" copy and passes it to SetValues, and it calls SetCost and
 * SetSkill. SetCost pushes exactly four rows into nested MemoriaInfoEvolutionCost components.
 * enough_cost later reads those rows' enough_condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using MenuMemoria;
using WebClient.Struct;

public class MemoriaInfoEvolutionChanges : MemoriaInfoBase
{
	#region Inspector
	[SerializeField]
	private GameObject detail;
	[SerializeField]
	private GameObject already_max_rarity_label;


	[SerializeField]
	private ExternalizedUILabel rarity_before_;
	[SerializeField]
	private ExternalizedUILabel rarity_after_;
	[SerializeField]
	private ExternalizedUILabel max_level_before_;
	[SerializeField]
	private ExternalizedUILabel max_level_after_;

	[SerializeField]
	private List<GameObject> disable_on_no_earn_skill_;

	[SerializeField]
	private ExternalizedUILabel new_skill_name_;
	[SerializeField]
	private ExternalizedUILabel earn_rarity_;
	[SerializeField]
	private ExternalizedUILabel wait_turn_;
	#endregion

	/// <summary>
	/// Binds the first icon's detail callbacks, so opening its detail view calls ReleaseModel and
	/// closing it calls LoadModel.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		MenuCommonIcon i = common_icon_instances_[0];
		i.open_detail_call_back_ = ReleaseModel;
		i.close_detail_call_back_ = LoadModel;
	}
	#region Properties
	/// <summary>
	/// True when no nested cost row reports NotEnough. Unrequired rows, which are the empty slots,
	/// count as satisfied, and nested entries of other types are ignored. With no cost rows at all,
	/// All returns true.
	/// </summary>
	public bool enough_cost
	{
		get
		{
			return this.nested_instance_list_
				.Where(ui => ui is MemoriaInfoEvolutionCost)
				.All(ui => (ui as MemoriaInfoEvolutionCost).enough_condition != MemoriaInfoEvolutionCost.CostEnoughCondition.NotEnough);
		}
	}
	#endregion

	protected override void UpdateUI(UserEquipParam equip)
	{
		this.model_equip = equip;

		// On this path SetCost and SetSkill are not called, so the cost rows and skill widgets
		// keep whatever they last showed.
		if (equip.rare == EquipConstants.k_max_rarity)
		{
			detail.SetActive(false);
			already_max_rarity_label.SetActive(true);
			return;
		}

		this.detail.SetActive(true);
		this.already_max_rarity_label.SetActive(false);
		// The preview copy goes up one rarity and resets to level 1. For example, rarity 3 at
		// level 40 becomes rarity 4 at level 1, and its GetLevelMax then gives the max level for
		// rarity 4.
		UserEquipParam equip_after = equip.Clone();
		if (equip.rare < EquipConstants.k_max_rarity)
		{
			equip_after.rare++;
			equip_after.level = 1;
		}

		SetValues(equip, equip_after);
		SetCost(equip);
		SetSkill(equip);
	}

	#region Setter
	private void SetValues(UserEquipParam equip_before, UserEquipParam equip_after)
	{
		this.rarity_before_.text = equip_before.rare.ToString();
		this.rarity_after_.text = equip_after.rare.ToString();
		this.max_level_before_.text = equip_before.GetLevelMax().ToString();
		this.max_level_after_.text = equip_after.GetLevelMax().ToString();
	}

	private void SetSkill(UserEquipParam equip_before)
	{
		EquipSkillList esl = new EquipSkillList(equip_before);

		List<SkillStatus> all = esl.all_skills_but_dummy;

		// Dummy skills are already excluded by all_skills_but_dummy. If every remaining skill is
		// unlocked, the listed objects are hidden and the method returns before Aggregate, which
		// would throw on an empty sequence.
		bool has_unlockable_skill = all.Any(skill => !skill.is_unlocked);

		foreach(GameObject go in disable_on_no_earn_skill_)
		{
			go.SetActive(has_unlockable_skill);
		}
		
		if(has_unlockable_skill == false)
		{
			return;
		}

		//レアリティの低い順に取る。
		SkillStatus next_skill = all.Where(skill=>skill.is_unlocked == false).Aggregate((a,b)=>a.unlock_rarity > b.unlock_rarity ? b : a);

		// Aggregate keeps the lowest unlock_rarity, and on a tie it keeps the earlier skill. For
		// example, locked skills with unlock rarities 5, 4, 4 yield the first skill at 4.
		this.common_icon_instances_[0].SetIcon(next_skill);
		this.new_skill_name_.text = Utility.GetName(next_skill.skill_master_id);
		this.earn_rarity_.text = string.Format ("★{0}で解放", next_skill.unlock_rarity);
		this.wait_turn_.text = "WT" + next_skill.grown_wait_time;
	}

	private IEnumerable<int> GetSkillIDs(UserEquipParam target_equip)
	{
		var dic = target_equip.GetDictionaryData();

		List<int> normal = dic.GetUseAbilityList(target_equip.rare);
		List<int> sub = dic.GetUseSubSkillList(target_equip.rare);

		return normal.Concat(sub);
	}

	private void SetCost(UserEquipParam equip)
	{
		List<DicEvolutionCost> costs = new List<DicEvolutionCost>(4);
		
		if(equip.rare < EquipConstants.k_max_rarity)
		{
			costs.AddRange(dict_system.GetEvolutionDictionary(equip).cost_item_list);
		}

		// Always fills exactly four rows, so nested_instance_list_ must start with at least four
		// MemoriaInfoEvolutionCost entries. Costs beyond the fourth are not shown. Missing slots
		// get master_id 0, which the row shows as "---" and marks Unrequired, so their num of 9 is
		// never displayed.
		const int max_costs = 4;
		for (int i = 0; i < max_costs; i++)
		{
			var cost = (i < costs.Count) ? costs[i] : new DicEvolutionCost() { master_id = 0, num = 9 };
			var item = cost.master_id == 0 ? null : this.user_param.get_item_data(cost.master_id);
			int holding = item == null ? 0 : item.item_count;

			(this.nested_instance_list_[i] as MemoriaInfoEvolutionCost).SetCost(cost.master_id, cost.num, holding);
		}

	}
	#endregion


}
