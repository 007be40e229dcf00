using System.Collections.Generic;
using System.Linq;
using WebClient.Struct;

/// <summary>
/// Master data shared by weapons and costumes (the memoria): id, rarity, top status and the skills
/// earned at each rarity.
/// </summary>
[System.Serializable]
public class DictionaryEquipBase
{
	// Kind digits (master id / 10000000) of the skill master ids.
	private const int SUB_SKILL_KIND = 8;
	private const int PASSIVE_ACTION_KIND = 26;
	private const int ABILITY_KIND = 5;

	/// <summary>
	/// Master id of the weapon or costume.
	/// </summary>
	public int weapon_id;
	public int parent_id;
	public int rare;
	public BattleParam.ParamBase max_param_ = new BattleParam.ParamBase();
	/// <summary>
	/// Skills earned per rarity, from rarity 1 up.
	/// </summary>
	public List<EarnSkillData> earn_skills_by_rarity_ = new List<EarnSkillData>();
	/// <summary>
	/// Every earned skill id, in the order of earn_skills_by_rarity_.
	/// </summary>
	public List<int> skill_ = new List<int>();
	public List<TypeMatchData> match_list = new List<TypeMatchData>();

	/// <summary>
	/// Sub skills usable at in_rare (earned at that rarity or below), in earn order.
	/// </summary>
	public List<int> GetUseSubSkillList(int in_rare)
	{
		return GetUseSkillList(in_rare, SUB_SKILL_KIND);
	}

	/// <summary>
	/// Passive actions usable at in_rare.
	/// </summary>
	public List<int> GetUsePassiveActionList(int in_rare)
	{
		return GetUseSkillList(in_rare, PASSIVE_ACTION_KIND);
	}

	/// <summary>
	/// Abilities (auto skills) usable at in_rare.
	/// </summary>
	public List<int> GetUseAbilityList(int in_rare)
	{
		return GetUseSkillList(in_rare, ABILITY_KIND);
	}

	private List<int> GetUseSkillList(int in_rare, int in_kind)
	{
		return earn_skills_by_rarity_
			.Where(earn => earn.earn_rarity <= in_rare)
			.SelectMany(earn => earn.skill_master_ids)
			.Where(id => id / 10000000 == in_kind)
			.ToList();
	}

	/// <summary>
	/// Status of the item at in_level (of in_max_level) and rarity in_rare, before any rank,
	/// symbol or character bonus: HP, attack and defense grow from a fifth of the top value at
	/// level 0 to the top value at the highest level, scaled by the rarity factor
	/// (2 r^2 + 1.8 r + 17.2 percent); the other values are the top values.
	/// </summary>
	public BattleParam.EquipmentParam GetParam(int in_level, int in_rare, int in_max_level)
	{
		BattleParam.EquipmentParam param = new BattleParam.EquipmentParam();
		param.max_hp_ = CalculateBasicStatus(max_param_.max_hp_, in_level, in_rare, in_max_level);
		param.attack_ = CalculateBasicStatus(max_param_.attack_, in_level, in_rare, in_max_level);
		param.defense_ = CalculateBasicStatus(max_param_.defense_, in_level, in_rare, in_max_level);
		param.speed_ = max_param_.speed_;
		param.critical_rate_ = max_param_.critical_rate_;
		param.critical_power_ = max_param_.critical_power_;
		param.penetration_ = max_param_.penetration_;
		param.guard_rate_ = max_param_.guard_rate_;
		return param;
	}

	private static int CalculateBasicStatus(float in_max_value, int in_level, int in_rare, int in_max_level)
	{
		float min_value = in_max_value / 5f;
		float diff_value = in_max_value - min_value;
		float param_value = (in_max_level > 0) ? min_value + (diff_value / in_max_level) * in_level : in_max_value;
		float rarity = in_rare;
		float rarity_factor = 2.00f * (rarity * rarity) + 1.80f * rarity + 17.20f;
		return (int)((param_value * rarity_factor) / 100f);
	}

	/// <summary>
	/// Copy with its own lists; the status block and the type-match entries are shared, as master
	/// data is only read.
	/// </summary>
	public virtual DictionaryEquipBase Clone()
	{
		DictionaryEquipBase temp = (DictionaryEquipBase)this.MemberwiseClone();
		CopyListsTo(temp);
		return temp;
	}

	protected void CopyListsTo(DictionaryEquipBase temp)
	{
		temp.earn_skills_by_rarity_ = earn_skills_by_rarity_.Select(earn => earn.Clone()).ToList();
		temp.skill_ = new List<int>(skill_);
		temp.match_list = new List<TypeMatchData>(match_list);
	}
}
