using System.Collections.Generic;

/// <summary>
/// アビリティ（オートスキル）のマスターデータ
/// </summary>
[System.Serializable]
public class DictionaryAbility
{
	public int id;
	public int index;
	public string name = string.Empty;
	public string info = string.Empty;
	/// <summary>
	/// Icon number as text (parsed when the icon is drawn).
	/// </summary>
	public string icon_type = string.Empty;
	public string icon = string.Empty;
	public int place;
	public int growth;
	public int max_level = 1;
	/// <summary>
	/// Conditions that start the ability.
	/// </summary>
	public List<TriggerData> trigger = new List<TriggerData>();
	public int target_type;
	public List<int> target_list = new List<int>();
	/// <summary>
	/// Who receives the ability.
	/// </summary>
	public MotionTarget character_target = MotionTarget.Myself;
	/// <summary>
	/// Conditions a receiver must meet (weapon kinds, attributes...).
	/// </summary>
	public ABILITY_CONDITION_TARGET[] conditions_target = new ABILITY_CONDITION_TARGET[0];
	public List<AbilityParam> ability_param = new List<AbilityParam>();
	public List<AbilityData> ability_list = new List<AbilityData>();

	/// <summary>
	/// Value of ability_param[in_index] at in_level: the base value plus the growth per level
	/// above 1.
	/// </summary>
	public int GetAbilityParam(int in_index, int in_level)
	{
		AbilityParam param = ability_param[in_index];
		return param.value + param.growth_value * (in_level - 1);
	}

	public DictionaryAbility Clone()
	{
		DictionaryAbility temp = (DictionaryAbility)this.MemberwiseClone();
		temp.trigger = new List<TriggerData>(trigger);
		temp.target_list = new List<int>(target_list);
		temp.conditions_target = (ABILITY_CONDITION_TARGET[])conditions_target.Clone();
		temp.ability_param = new List<AbilityParam>(ability_param);
		temp.ability_list = new List<AbilityData>(ability_list);
		return temp;
	}
}
