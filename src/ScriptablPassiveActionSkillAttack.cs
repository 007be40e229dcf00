/*
 * Keeps passive action skill attack data in one list, param_.list_, filled one of three ways:
 * Awake takes the attack_data of each registered motion object, SetDictionaryData builds entries
 * from WebClient.Struct rows, and SetParam replaces the list with clones of another list. Start
 * calls the base Init. Each filler clears the list first, so the last one called decides the
 * contents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BattleParam;
using GrowParam;
using WebClient.Enum;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamPassiveActionSkillAttack
{
	[SerializeField]public List<PassiveActionMotionAttackData> list_ = new List<PassiveActionMotionAttackData>() ;
}

/// <summary>
/// スクリプタブルオブジェクトにデータを登録して管理するクラス
/// </summary>
public class DictionaryDataPassiveActionSkillAttack : DictionaryDataBase<PassiveActionSkillMotionParam, DictionaryParamPassiveActionSkillAttack, PassiveActionMotionAttackData>
{
	/// <summary>
	/// Gathers the attack_data of each inherited list_ entry, not the entry itself; clearing first
	/// keeps repeated calls from doubling the list.
	/// </summary>
	public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach(var skill in list_)
		{
			param_.list_.Add(skill.attack_data);
		}
	}
	public void Start()
	{
		Init() ;
	}
    /// <summary>
    /// Each row becomes one entry; integer codes from the row are cast straight into the game's
    /// enums, so a code with no named member still yields an enum value.
    /// </summary>
    public void SetDictionaryData(List<WebClient.Struct.DicPassiveAction> dic_skill)
    {
        param_.list_.Clear();

        foreach (var data in dic_skill)
        {
            PassiveActionMotionAttackData param = new PassiveActionMotionAttackData();
            param.skill_id = data.passive_id;
            param.icon_type = data.icon_type;
            param.hp_effect_type_ = (HP_EFFECT_TYPE)data.hp_effect_type;
            param.action_type_ = (PassiveActionType)data.skill_type;
            param.attributeType = (AttributeType)data.element_id;

            param.guard_ = data.guard_deduct;
            param.passive_start_range = (TARGET_SIDE)data.invocation_range;
            param.range_power = data.invocation_range_num;
            param.incidence = data.skill_incidence;
            param.motion_id = data.production;

            // Each extra parameter row adds one SkillPowerParameterBase to the entry's skillparam
            // list, in row order.
            foreach (var param_data in data.add_param_list)
            {
                var skill_param = new SkillPowerParameterBase();
                skill_param.player_attack_kind_ = (COMMAND_SKILL_PARAMETER)param_data.param_id;
                skill_param.target_ = (COMMAND_SKILL_PARAMETER_TARGET)param_data.param_target;
                skill_param.player_attack_correction_ = param_data.param_rate;
                param.skillparam.Add(skill_param);
            }

            // Each state row becomes one ConditionParam appended to the entry's conditionParam
            // list.
            foreach (var condition in data.state_list)
            {
                ConditionParam condition_param = new ConditionParam();
                condition_param.condition_id = (ConditionKind)condition.type;
                condition_param.condition_power = condition.effect_size;
                condition_param.condition_rate = condition.rate;
                condition_param.condition_turn = condition.turn;
                condition_param.use_purpose = (UsePurposeType)condition.action;
                param.conditionParam.Add(condition_param);
            }

            param.enemy_defence_correction_ = data.through_rate;
            param.secondary_effect_ratio_ = data.secondary_effect;
            param.hp_effect_type_ = (HP_EFFECT_TYPE)(data.hp_effect_type);
            param.hitpoint_change_num_ = data.hp_effect_value;
            // min_random_hit goes to hit_count and max_random_hit to max_randam_hit_add, both
            // unchanged.
            param.hit_count = data.min_random_hit;
            param.max_randam_hit_add = data.max_random_hit;
            param.growth_parameter_id = data.skill_growth_id;

            param_.list_.Add(param);
        }
    }
	/// <summary>
	/// Adds the result of each entry's Clone rather than the entry of in_param itself.
	/// </summary>
	public override void SetParam(DictionaryParamPassiveActionSkillAttack in_param)
	{
		param_.list_.Clear();

		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
	}
}
