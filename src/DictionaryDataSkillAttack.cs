/*
 * Builds the skill attack table as MotionAttackData entries in param_.list_, either by converting
 * server DicSubSkill records in SetDictionaryData or by cloning another parameter set in SetParam.
 * Awake only empties the list and, unlike the sibling components, reads nothing from list_, so the
 * table stays empty until one of those methods runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;
using BattleParam;

[Serializable]
public class DictionaryDataSkillAttack : DictionaryDataBase<MotionParam,DictionaryParamSkillAttack,MotionAttackData>
{
	public void Awake()
	{
		param_.list_.Clear();
	}
	
	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<DicSubSkill> dic_skill )
	{
		MotionAttackData setdata = new MotionAttackData();
		param_.list_.Clear();
		foreach( DicSubSkill obj_temp in dic_skill )
		{
			// A new object per record, so the list never holds the same instance twice.
			setdata = new MotionAttackData();
			setdata.skill_id = obj_temp.skill_id;
			// Raw integer fields are cast straight to enums; C# accepts values that name no
			// member, so out-of-range codes pass through unchecked.
			setdata.skillKind = (SkillKind)obj_temp.type;
			setdata.attackTarget = (MotionTarget)obj_temp.target;
			setdata.attributeType = (AttributeType)obj_temp.element;
			setdata.skill_wait_time = obj_temp.wait_time;
			setdata.chage_time = obj_temp.charge_time;
			setdata.guard_ = obj_temp.guard_deduct;

			// Each add-parameter row becomes one SkillPowerParameterBase appended to skillparam,
			// in source order.
			foreach( DicAddParameter param_temp in obj_temp.add_param_list )
			{
				SkillPowerParameterBase paramparam = new SkillPowerParameterBase();
				paramparam.player_attack_kind_ = (COMMAND_SKILL_PARAMETER)param_temp.param_id;
				paramparam.target_ = (COMMAND_SKILL_PARAMETER_TARGET)param_temp.param_target;
				paramparam.player_attack_correction_ = param_temp.param_rate;
				setdata.skillparam.Add( paramparam );
			}

			setdata.enemy_defence_correction_ = obj_temp.through_rate;
			setdata.secondary_effect_ratio_ = obj_temp.secondary_effect;
			setdata.hp_effect_type_ = (HP_EFFECT_TYPE)obj_temp.hp_effect_type;
			setdata.hitpoint_change_num_ = obj_temp.hp_effect_value;
			setdata.hit_count = obj_temp.min_random_hit;
			setdata.max_randam_hit_add = obj_temp.max_random_hit;
			setdata.icon_type = obj_temp.icon_type;

			setdata.skill_ai_Probability = obj_temp.ai_skill_rate;
			setdata.skill_ai_use_cast_turn = obj_temp.ai_cont_use_limit;

			// Each status row becomes one ConditionParam appended to conditionParam, in source
			// order.
			foreach( SkillBadStatus condition_temp in obj_temp.state_list )
			{
				ConditionParam conditionparam = new ConditionParam();
				conditionparam.condition_id = (ConditionKind)condition_temp.type;
				conditionparam.condition_power = condition_temp.effect_size;
				conditionparam.use_purpose = (UsePurposeType)condition_temp.action;
				conditionparam.condition_rate = condition_temp.rate;
				conditionparam.condition_turn = condition_temp.turn;
				setdata.conditionParam.Add( conditionparam );
			}

			setdata.growth_parameter_id = obj_temp.skill_growth_id;

			// Output order matches the order of dic_skill.
			param_.list_.Add( setdata );
		}
	}

	public override void SetParam( DictionaryParamSkillAttack in_param )
	{
		param_.list_.Clear();
		
		foreach( MotionAttackData obj_temp in in_param.list_ )
		{
			MotionAttackData input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
