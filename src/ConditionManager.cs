/*
 * Manages status conditions in battle: a fixed table of per-kind properties, chance rolls that
 * decide whether a condition lands on a target, a per-target log of those outcomes, conflict rules
 * between opposing conditions, capped sums of stacked condition power, and the per-tick production
 * of condition effects such as poison damage, healing, revival and forced death. Start has to run
 * before the power caps and the weakening scale hold their loaded values. Each
 * SetInfluencedCondition roll is appended to the target's log. The log keeps growing until
 * ResetInfluencedCondition clears it, and CheckInfluencedCondition and GetBuffInfluencedCondition
 * read it. The Play*Production methods start coroutines on this component that wait, play sounds,
 * change HP and turn the condition camera on the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleParam;
using UnityEngine;

public partial class ConditionManager : MonoBehaviour
{
	/// <summary>
	/// Supplies the per-character effect delay and the damage-number sprite manager used by the
	/// production and damage methods; as a serialized field it gets its value from the component's
	/// saved data, not from code in this class.
	/// </summary>
	[SerializeField]
	private BattleStateManager battle_state_manager_;

	/// <summary>
	/// Percentage scale applied to both debuff chances when the target already holds kWEAKENING; it
	/// stays 0 until Start loads it, so a weakened target rolled before then has its debuff hit and
	/// resist chances scaled to zero.
	/// </summary>
	private int weak_influence_probability;

	/// <summary>
	/// Sound played when a condition's production starts; only these four kinds have one, and
	/// kPOISON and kBOMB reuse the kBURN sound. Every lookup is guarded by ContainsKey, so kinds
	/// missing here play nothing.
	/// </summary>
	private Dictionary<ConditionKind, string> condition_se_dic_ = new Dictionary<ConditionKind, string>
	{
		{
			ConditionKind.kBURN,
			"se_bt_sub_burn_0001"
		},
		{
			ConditionKind.kPOISON,
			"se_bt_sub_burn_0001"
		},
		{
			ConditionKind.kBOMB,
			"se_bt_sub_burn_0001"
		},
		{
			ConditionKind.kSTUN,
			"se_bt_sub_stan_0002"
		}
	};

	/// <summary>
	/// Caps on the summed power of stacked conditions, applied in GetSumConditionPower. These
	/// initial values hold only until Start replaces each one with a value from the dictionary data
	/// system.
	/// </summary>
	private int attack_up_max = 50;

	private int attack_down_max = 50;

	private int defense_up_max = 50;

	private int defense_down_max = 50;

	private int speed_up_max = 20;

	private int speed_down_max = 20;

	private int critical_rate_up_max = 50;

	private int critical_rate_down_max = 50;

	private int critical_power_up_max = 100;

	private int critical_power_down_max = 100;

	private int attack_damage_up_max = 50;

	private int attack_damage_down_max = 50;

	private int defense_damage_up_max = 50;

	private int defense_damage_down_max = 50;

	private int defense_critical_rate_up_max = 50;

	private int defense_critical_rate_down_max = 50;

	private int shield_max = 100;

	/// <summary>
	/// Used as the cap for kATTACK_DAMAGE_INVALID in GetSumConditionPower.
	/// </summary>
	private int attack_miss_max = 50;

	/// <summary>
	/// Per-target log of every SetInfluencedCondition outcome since the last
	/// ResetInfluencedCondition: the condition kind on a hit, kNONE on a miss or guard, in call
	/// order.
	/// </summary>
	private Dictionary<CharacterControl, List<ConditionKind>> buff_result_dic = new Dictionary<CharacterControl, List<ConditionKind>>();

	/// <summary>
	/// Latest detection result per target; each SetInfluencedCondition call overwrites the previous
	/// one, and ResetInfluencedCondition does not clear it.
	/// </summary>
	private Dictionary<CharacterControl, BuffDebuffDetection> m_conditionDetction = new Dictionary<CharacterControl, BuffDebuffDetection>();

	/// <summary>
	/// Property table with one row per condition kind. Every lookup uses List.Find on
	/// m_conditionKind, which returns the first match, so a second row for the same kind would
	/// never be read. m_type selects the path in CheckConditionInfection, m_resist indexes the
	/// target's resist array, m_addType drives CheckRejectAddCondition, m_behavior is matched by
	/// the After/Before checks and Loop_Effect_conditionkind, and m_isHitEffectType gates damage in
	/// StartConditionDamage.
	/// </summary>
	private List<ConditionParam> m_conditionParamList = new List<ConditionParam>
	{
		new ConditionParam
		{
			// kNONE has its own row, so a lookup by kNONE (the value logged for misses in
			// buff_result_dic) still finds an entry; its m_type is NONE, not BUFF, so
			// CheckConditionInfection would take the debuff path for it.
			m_conditionKind = ConditionKind.kNONE,
			m_type = BuffDeBuffType.NONE,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.eNON
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kATTACK_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kATTACK_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kATTACK_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kATTACK_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSPEED_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kSPEED_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSPEED_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kSPEED_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCRITICAL_RATE_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kCRITICAL_RATE_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCRITICAL_RATE_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kCRITICAL_RATE_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCRITICAL_POWER_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kCRITICAL_POWER_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCRITICAL_POWER_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kCRITICAL_POWER_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kATTACK_DAMAGE_UP,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kATTACK_DAMAGE_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kATTACK_DAMAGE_DOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kATTACK_DAMAGE_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_DAMAGE_UP,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_DAMAGE_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_DAMAGE_DOWN,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_DAMAGE_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_CRITICAL_RATE_UP,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_CRITICAL_RATE_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_CRITICAL_RATE_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kATTACK_DAMAGE_INVALID,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kATTACK_DAMAGE_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEFENSE_DAMAGE_INVALID,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEFENSE_DAMAGE_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSHIELD,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.POWER,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.TURN_ADD,
			m_resist = CONDITION_RESIST_KIND.kSHIELD
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kGUARD_ALWAYS,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kGUARD_ALWAYS
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kGUARD_IMPOSSIBLE,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kGUARD_IMPOSSIBLE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kGUTS,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kGUTS
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kAUTO_HEALING,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kAUTO_HEALING
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kHEALING_INVALID,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kHEALING_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kREVIVAL_RESERVE,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kREVIVAL_RESERVE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kREVIVAL_INVALID,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kREVIVAL_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kWEAKENING,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kWEAKENING
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kBUFF_INVALID,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kBUFF_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEBUFF_INVALID,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEBUFF_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kWAIT_TIME_UP,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kWAIT_TIME_UP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kWAIT_TIME_DOWN,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kWAIT_TIME_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kPOISON,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kPOISON
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kBURN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kBURN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kBOMB,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kBOMB
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEAD,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEAD
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEAD_COUNTDOWN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kDEAD_COUNTDOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCOUNTER_ATTACK,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kCOUNTER_ATTACK
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kREFLECT_DAMAGE,
			m_type = BuffDeBuffType.BUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = true,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kREFLECT_DAMAGE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kPROVOCATION,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kPROVOCATION
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSILENCE,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kSILENCE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCONFUSION,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kCONFUSION
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCHARM,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kCHARM
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSTUN,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kSTUN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kSLEEP,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kSLEEP
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCURSE,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kCURSE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kFREEZE,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.AFTER,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.NONE_ADD,
			m_resist = CONDITION_RESIST_KIND.kFREEZE
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kAUTOSKILL_INVALID,
			m_type = BuffDeBuffType.DEBUFF,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.After,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.ACTION_TURN,
			m_addType = ConditionAddType.PARAM_ADD,
			m_resist = CONDITION_RESIST_KIND.kAUTOSKILL_INVALID
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kBUFF_SHIFT,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kBUFF_SHIFT
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kDEBUFF_SHIFT,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kDEBUFF_SHIFT
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kBOMB_BOOT,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kBOMB_BOOT
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kCHAIN_POINT_DOWN,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.NONE_TURN,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kCHAIN_POINT_DOWN
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kALL_BUFF,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.OTHER,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kALL_BUFF
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kALL_DEBUFF,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.OTHER,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kALL_DEBUFF
		},
		new ConditionParam
		{
			m_conditionKind = ConditionKind.kALL_BUFF_DEBUFF,
			m_type = BuffDeBuffType.OTHER,
			icon_type = IconRenderType.TURN,
			m_behavior = BuffDeBuffBehaviorType.NONE,
			m_decrement_type = DecrementType.NONE,
			m_isHitEffectType = false,
			m_decTurnType = DecrementTurnType.OTHER,
			m_addType = ConditionAddType.NONE,
			m_resist = CONDITION_RESIST_KIND.kALL_BUFF_DEBUFF
		}
	};

	/// <summary>
	/// Returns the live detection dictionary itself, not a copy, so changes made through it change
	/// this manager's state.
	/// </summary>
	public Dictionary<CharacterControl, BuffDebuffDetection> ConditionDetction
	{
		get
		{
			return this.m_conditionDetction;
		}
	}

	/// <summary>
	/// Returns the table instance itself; adding, removing or editing rows through it changes what
	/// every lookup in this class sees.
	/// </summary>
	public List<ConditionParam> ConditionParamList
	{
		get
		{
			return this.m_conditionParamList;
		}
	}

	/// <summary>
	/// Builds a new list holding the table rows whose m_behavior equals behaviorType; the list is
	/// new, but its rows are the table's own. In the current table only AFTER and NONE match any
	/// rows.
	/// </summary>
	public List<ConditionParam> Loop_Effect_conditionkind(BuffDeBuffBehaviorType behaviorType)
	{
		return this.m_conditionParamList.FindAll((ConditionParam x) => x.m_behavior == behaviorType);
	}

	/// <summary>
	/// Unity calls Start once, before this component's first frame update. It loads the weakening
	/// scale and every power cap by numeric key from the magic-number dictionary, replacing the
	/// field defaults. Methods that run earlier see the defaults, or 0 for the weakening scale.
	/// </summary>
	public void Start()
	{
		DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
		this.weak_influence_probability = dictionary_data_system.GetMagicNumberDictionary(15).magic_namber_num;
		this.attack_up_max = dictionary_data_system.GetMagicNumberDictionary(6).magic_namber_num;
		this.attack_down_max = dictionary_data_system.GetMagicNumberDictionary(7).magic_namber_num;
		this.defense_up_max = dictionary_data_system.GetMagicNumberDictionary(9).magic_namber_num;
		this.defense_down_max = dictionary_data_system.GetMagicNumberDictionary(10).magic_namber_num;
		this.speed_up_max = dictionary_data_system.GetMagicNumberDictionary(11).magic_namber_num;
		this.speed_down_max = dictionary_data_system.GetMagicNumberDictionary(12).magic_namber_num;
		this.critical_rate_up_max = dictionary_data_system.GetMagicNumberDictionary(44).magic_namber_num;
		this.critical_rate_down_max = dictionary_data_system.GetMagicNumberDictionary(45).magic_namber_num;
		this.critical_power_up_max = dictionary_data_system.GetMagicNumberDictionary(46).magic_namber_num;
		this.critical_power_down_max = dictionary_data_system.GetMagicNumberDictionary(47).magic_namber_num;
		this.attack_damage_up_max = dictionary_data_system.GetMagicNumberDictionary(48).magic_namber_num;
		this.attack_damage_down_max = dictionary_data_system.GetMagicNumberDictionary(49).magic_namber_num;
		this.defense_damage_up_max = dictionary_data_system.GetMagicNumberDictionary(50).magic_namber_num;
		this.defense_damage_down_max = dictionary_data_system.GetMagicNumberDictionary(51).magic_namber_num;
		this.defense_critical_rate_up_max = dictionary_data_system.GetMagicNumberDictionary(52).magic_namber_num;
		this.defense_critical_rate_down_max = dictionary_data_system.GetMagicNumberDictionary(53).magic_namber_num;
		this.shield_max = dictionary_data_system.GetMagicNumberDictionary(54).magic_namber_num;
		this.attack_miss_max = dictionary_data_system.GetMagicNumberDictionary(55).magic_namber_num;
	}

	/// <summary>
	/// Returns true when a 1 to 100 roll reaches the percentage read from the dictionary. Int
	/// Random.Range excludes its upper bound, so the roll is 0 to 99 before the increment and 1 to
	/// 100 after. Example: a stored value of 30 gives threshold 30, and rolls 30 to 100 pass, 71 of
	/// the 100 outcomes. A value of 0 or 1 always passes, and a value above 100 never does.
	/// </summary>
	public bool SetCurseCheck()
	{
		DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
		float magic_namber_num = (float)dictionary_data_system.GetMagicNumberDictionary(56).magic_namber_num;
		float threshold = magic_namber_num / 100f * 100f;
		int roll = UnityEngine.Random.Range(0, 100);
		roll++;
		return roll >= (int)threshold;
	}

	/// <summary>
	/// Waits delay_time seconds and plays the condition's sound if it has one. It then starts a
	/// heal for kAUTO_HEALING or a rebirth for kREVIVAL_RESERVE; any other kind only gets the wait
	/// and the sound. Neither of these two kinds is a key of condition_se_dic_, so as the
	/// dictionary stands no sound plays for them.
	/// </summary>
	private IEnumerator StartHealingCondition(CharacterControl target, ConditionKind condition, float delay_time)
	{
		yield return new WaitForSeconds(delay_time);
		if (this.condition_se_dic_.ContainsKey(condition))
		{
			GameSystem.instance.sound_ctrl.PlaySE(this.condition_se_dic_[condition], false);
		}

		ConditionKind conditionKind = condition;
		if (conditionKind == ConditionKind.kAUTO_HEALING)
		{
			// The heal amount comes from the recovery calculation. When the target holds
			// kHEALING_INVALID, the heal is still started but with the invalid flag set, and
			// HealingCoroutines receives that flag.
			int healing_num = GameSystem.instance.battle_calculation_system.recovery_caluclation.GetAutoRecoveryHP(target);
			bool invalid_flag = false;
			if (target.CheckCondition(ConditionKind.kHEALING_INVALID))
			{
				invalid_flag = true;
			}
			// Started on this manager rather than on the target, so the coroutine's lifetime is
			// tied to this component.
			base.StartCoroutine(target.HealingCoroutines(healing_num, true, invalid_flag, delay_time));
		}
		else if (conditionKind == ConditionKind.kREVIVAL_RESERVE)
		{
			// Revival uses the same auto-recovery amount as auto-healing and starts with no extra
			// delay; kHEALING_INVALID is not checked on this path.
			int healing_num = GameSystem.instance.battle_calculation_system.recovery_caluclation.GetAutoRecoveryHP(target);
			base.StartCoroutine(target.StartRebirthCoroutine(healing_num, 0f));
		}
		yield break;
	}

	/// <summary>
	/// Follows the same flow as the auto-healing branch, but the heal amount is the caller's
	/// drain_point. It looks up the kAUTO_HEALING sound, which condition_se_dic_ does not contain,
	/// so it stays silent unless that key is added.
	/// </summary>
	private IEnumerator StartDrainCondition(CharacterControl target, int drain_point, float delay_time)
	{
		yield return new WaitForSeconds(delay_time);
		if (this.condition_se_dic_.ContainsKey(ConditionKind.kAUTO_HEALING))
		{
			GameSystem.instance.sound_ctrl.PlaySE(this.condition_se_dic_[ConditionKind.kAUTO_HEALING], false);
		}
		int healing_num = drain_point;
		bool invalid_flag = false;
		if (target.CheckCondition(ConditionKind.kHEALING_INVALID))
		{
			invalid_flag = true;
		}
		base.StartCoroutine(target.HealingCoroutines(healing_num, true, invalid_flag, delay_time));
		yield break;
	}

	/// <summary>
	/// Plays the condition's sound after the delay, then applies damage only when the table row has
	/// m_isHitEffectType set. Example: kSTUN plays its sound but, with the flag false, deals no
	/// damage; kPOISON has the flag and reaches SetBadConditionDamage.
	/// </summary>
	private IEnumerator StartConditionDamage(CharacterControl target, ConditionKind condition, float delay_time)
	{
		yield return new WaitForSeconds(delay_time);
		if (this.condition_se_dic_.ContainsKey(condition))
		{
			GameSystem.instance.sound_ctrl.PlaySE(this.condition_se_dic_[condition], false);
		}
		// The kind is expected to have a table row; the found row is read without a match check.
		ConditionParam param = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition);
		bool isHitEffectType = param.m_isHitEffectType;
		if (isHitEffectType)
		{
			this.SetBadConditionDamage(target, condition);
		}
		yield break;
	}

	/// <summary>
	/// Waits, then applies the full-HP suicide damage; no sound lookup or table flag check happens
	/// on this path.
	/// </summary>
	private IEnumerator StartSuicideDamage(CharacterControl target, float delay_time)
	{
		yield return new WaitForSeconds(delay_time);
		this.SetSuicideDamage(target);
		yield break;
	}

	/// <summary>
	/// Waits, then plays the condition's sound if one is mapped; it changes no HP and no condition
	/// state.
	/// </summary>
	private IEnumerator StartStanCondition(CharacterControl target, ConditionKind condition, float delay_time)
	{
		yield return new WaitForSeconds(delay_time);
		if (this.condition_se_dic_.ContainsKey(condition))
		{
			GameSystem.instance.sound_ctrl.PlaySE(this.condition_se_dic_[condition], false);
		}
		yield break;
	}

	/// <summary>
	/// Applies one tick of condition damage together with its feedback. Kinds outside the switch
	/// leave damage at 0 but still go through the motion, the HP write, the gauge update, the death
	/// check and the voice.
	/// </summary>
	private void SetBadConditionDamage(CharacterControl character_control, ConditionKind condition)
	{
		ConditionCalculation condition_calculation = GameSystem.instance.battle_calculation_system.condition_calculation;
		// HP is read before the damage is worked out and written back once after it.
		int hp = character_control.CharaParam.hp_;
		int damage = 0;
		ConditionKind conditionKind = condition;
		switch (conditionKind)
		{
		case ConditionKind.kPOISON:
			damage = condition_calculation.GetPoisonDamage(character_control);
			break;
		case ConditionKind.kBURN:
			damage = condition_calculation.GetBurnDamage(character_control);
			break;
		case ConditionKind.kBOMB:
			// Bomb damage lands only when some entry in the target's condition list, of any kind,
			// is down to one turn or less; otherwise damage stays 0 for this tick.
			if (character_control.GetConditionList.Exists((BuffParameter x) => x.BuffTurn <= 1))
			{
				damage = condition_calculation.GetBombDamage(character_control);
			}
			break;
		case ConditionKind.kREFLECT_DAMAGE:
			// Reflect damage is not computed from this character; it is fetched from the shared
			// damage controller.
			damage = character_control.GetManager.battle_main.battle_system_control.damage_controller_.GetReflectDamage();
			break;
		// The countdown deals the target's whole current HP once any condition entry is at one
		// turn or less, which brings HP to exactly 0. Example: hp 830 gives damage 830 and hp 0.
		case ConditionKind.kDEAD_COUNTDOWN:
			if (character_control.GetConditionList.Exists((BuffParameter x) => x.BuffTurn <= 1))
			{
				damage = character_control.CharaParam.hp_;
			}
			break;
		}
		// The countdown skips the damaged motion; every other kind plays it, even when damage is
		// 0.
		if (condition != ConditionKind.kDEAD_COUNTDOWN)
		{
			character_control.BattleMotion.PlayDamaged(AttackResult.Hit, true);
		}
		// The hit sound and the floating number appear only for positive damage, so a bomb that is
		// still counting down shows nothing.
		if (damage > 0)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_bt_0012", false);
			this.battle_state_manager_.battle_main.ui_control.damage_sprite_manager.SetDamage(character_control.tf_HpGauge_, damage, AttributeAdvantage.Apposition, false, false);
		}
		hp -= damage;
		character_control.CharaParam.hp_ = hp;
		character_control.HPGauge.SetHP(character_control.CharaParam.hp_);
		// CheckDead runs after the HP write, so the is_dead check below reflects this tick's
		// damage.
		character_control.CheckDead(false);
		if (character_control.CheckHumanModel)
		{
			// Voices are keyed by the model ID zero-padded to four digits, for example 7 becomes
			// "0007".
			string str = character_control.CharaParam.CharacterModelID.ToString("D4");
			// Only one voice plays: death takes precedence over pinch, and pinch over plain
			// damage.
			if (character_control.CharaParam.is_dead)
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DEAD, str, false);
			}
			else if (character_control.GetManager.PinchHpCheck(character_control))
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.PINCH, str, false);
			}
			else
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DAMAGE, str, false);
			}
		}
	}

	/// <summary>
	/// Kills the character outright. The displayed number is max HP whatever the current HP is, and
	/// HP is then set to 0. Example: max 1200 with current 300 shows 1200 and leaves hp at 0.
	/// </summary>
	private void SetSuicideDamage(CharacterControl character_control)
	{
		int max_hp_ = character_control.CharaParam.max_hp_;
		character_control.BattleMotion.PlayDamaged(AttackResult.Hit, true);
		GameSystem.instance.sound_ctrl.PlaySE("se_bt_0012", false);
		this.battle_state_manager_.battle_main.ui_control.damage_sprite_manager.SetDamage(character_control.tf_HpGauge_, max_hp_, AttributeAdvantage.Apposition, false, false);
		character_control.CharaParam.hp_ = 0;
		character_control.HPGauge.SetHP(character_control.CharaParam.hp_);
		character_control.CheckDead(false);
		// Uses the same voice choice as SetBadConditionDamage; with HP at 0, the DEAD voice plays
		// whenever CheckDead has set is_dead.
		if (character_control.CheckHumanModel)
		{
			string str = character_control.CharaParam.CharacterModelID.ToString("D4");
			if (character_control.CharaParam.is_dead)
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DEAD, str, false);
			}
			else if (character_control.GetManager.PinchHpCheck(character_control))
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.PINCH, str, false);
			}
			else
			{
				GameSystem.instance.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DAMAGE, str, false);
			}
		}
	}

	/// <summary>
	/// True when the character holds any debuff whose table behavior is AFTER. In the current table
	/// these are poison, burn, bomb, dead, dead countdown, silence, confusion, charm, stun, sleep,
	/// curse and freeze. AFTER buffs such as kAUTO_HEALING, kCOUNTER_ATTACK and kREFLECT_DAMAGE do
	/// not count.
	/// </summary>
	public bool CheckAfterCondition(CharacterControl action_chracter_control)
	{
		List<ConditionParam> afterbuff_condition_list = this.m_conditionParamList.FindAll((ConditionParam x) => x.m_behavior == BuffDeBuffBehaviorType.AFTER && x.m_type == BuffDeBuffType.DEBUFF);
		foreach (BuffParameter condition in action_chracter_control.GetConditionList)
		{
			bool flag = afterbuff_condition_list.Exists((ConditionParam x) => x.m_conditionKind == condition.Condition_Mark);
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true at the first held condition whose table row has BEFORE behavior. No row in the
	/// table above uses BEFORE, so with the table as written the method returns false.
	/// </summary>
	public bool CheckBeforeCondition(CharacterControl action_character_control)
	{
		foreach (BuffParameter condition in action_character_control.GetConditionList)
		{
			ConditionParam conditionParam = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition.Condition_Mark);
			if (conditionParam.m_behavior == BuffDeBuffBehaviorType.BEFORE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True for any kind that has a table row, whether it is typed buff, debuff, OTHER or NONE.
	/// </summary>
	public bool CheckBuffDebuff(ConditionKind condition_kind)
	{
		return this.m_conditionParamList.Exists((ConditionParam x) => x.m_conditionKind == condition_kind);
	}

	/// <summary>
	/// Returns the row's m_type. In the table, kDEFENSE_DAMAGE_UP and kDEFENSE_CRITICAL_RATE_UP are
	/// DEBUFF and their DOWN counterparts are BUFF, while the shift, bomb-boot, chain-point and
	/// all-buff/debuff kinds are OTHER.
	/// </summary>
	public BuffDeBuffType CheckTypeBuffDebuff(ConditionKind condition_kind)
	{
		ConditionParam conditionParam = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition_kind);
		return conditionParam.m_type;
	}

	/// <summary>
	/// Returns the row's icon_type. In the table only the attack, defense, speed and critical-rate
	/// pairs and kSHIELD use POWER; every other kind uses TURN.
	/// </summary>
	public IconRenderType CheckIconTypeBuffDebuff(ConditionKind condition_kind)
	{
		ConditionParam conditionParam = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition_kind);
		return conditionParam.icon_type;
	}

	/// <summary>
	/// Rolls whether one application of a condition lands on a target. A buff makes a single roll
	/// against condition_rate, which kBUFF_INVALID zeroes, and returns HIT or MISS. Every other row
	/// type makes a hit roll and then a resist roll, returning MISS, GUARD or HIT. auto_skill_add
	/// raises both of those rolls by that many percentage points, and kWEAKENING on the target
	/// scales both by weak_influence_probability percent.
	/// </summary>
	private BuffDebuffDetection CheckConditionInfection(ConditionKind condition_kind, BattleParam.ConditionParam conditionParam, CharacterControl target_character, int auto_skill_add = 0)
	{
		ConditionParam condition_prm = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition_kind);
		float auto_skill_rate = (float)auto_skill_add;
		bool is_weakened = target_character.GetConditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kWEAKENING);
		float weak_scale_percent = (float)((!is_weakened) ? 100 : this.weak_influence_probability);
		float weak_scale = weak_scale_percent / 100f;
		if (condition_prm.m_type == BuffDeBuffType.BUFF)
		{
			bool buff_invalid = target_character.GetConditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kBUFF_INVALID);
			float buff_factor = (!buff_invalid) ? 1f : 0f;
			// Example: condition_rate 60 with no kBUFF_INVALID gives 0.6, and a roll of 0.45 is
			// below it, so the result is HIT. With kBUFF_INVALID the chance is 0, and the strict
			// comparison makes every roll a MISS.
			float buff_chance = conditionParam.condition_rate / 100f * buff_factor;
			float buff_roll = UnityEngine.Random.Range(0f, 1f);
			if (buff_chance > buff_roll)
			{
				return BuffDebuffDetection.HIT;
			}
			return BuffDebuffDetection.MISS;
		}
		// Example: condition_rate 40 and auto_skill_add 10 give 0.5. A weakened target with a
		// weak_influence_probability of 150 scales this to 0.75, and kDEBUFF_INVALID would make it
		// 0.
		float debuff_rate = (conditionParam.condition_rate + auto_skill_rate) / 100f;
		bool debuff_invalid = target_character.GetConditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kDEBUFF_INVALID);
		float debuff_factor = (!debuff_invalid) ? 1f : 0f;
		float debuff_chance = debuff_rate * weak_scale * debuff_factor;
		float debuff_roll = UnityEngine.Random.Range(0f, 1f);
		Tutorial.TutorialSystem tutorial_system = GameSystem.instance.tutorial_system;
		// The hit roll is skipped only when both tutorial flags are true, and then the debuff goes
		// straight to the resist roll. The resist roll below runs in every case.
		if (!tutorial_system.is_newbie_tutorial || !tutorial_system.is_returning_from_tutorial_mission)
		{
			// A roll equal to the chance still passes, so a chance of 1 or more never misses at
			// this step.
			if (debuff_roll > debuff_chance)
			{
				return BuffDebuffDetection.MISS;
			}
		}
		ConditionParam conditionParam2 = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == condition_kind);
		// The row's m_resist value is used directly as an index into the target's resist array, so
		// resist kinds and array slots must line up.
		int index = (int)conditionParam2.m_resist;
		int resist = target_character.CharaParam.condition_resist_parameter.condition_resist[index];
		// Example: resist 30 and auto_skill_add 10 give (100 + 10 - 30) / 100 = 0.8, and for an
		// unweakened target a roll above 0.8 yields GUARD. Resist 0 with no bonus gives 1.0, which
		// no roll exceeds, so the result is HIT.
		float resist_pass_rate = (100f + auto_skill_rate - (float)resist) / 100f;
		float resist_chance = resist_pass_rate * weak_scale;
		float resist_roll = UnityEngine.Random.Range(0f, 1f);
		if (resist_roll > resist_chance)
		{
			return BuffDebuffDetection.GUARD;
		}
		return BuffDebuffDetection.HIT;
	}

	/// <summary>
	/// Clears only the per-target log; m_conditionDetction keeps each target's last result.
	/// </summary>
	public void ResetInfluencedCondition()
	{
		this.buff_result_dic.Clear();
	}

	/// <summary>
	/// Creates the target's log list on first use, rolls the condition through
	/// CheckConditionInfection, and stores the result as the target's latest detection. It then
	/// appends condition_id on HIT, or kNONE on MISS or GUARD. Each call adds exactly one entry, so
	/// the log follows call order. Example: a poison hit followed by a stun guard on one target
	/// leaves [kPOISON, kNONE].
	/// </summary>
	public void SetInfluencedCondition(CharacterControl target_character, BattleParam.ConditionParam conditionParam, int add_condition_param)
	{
		if (!this.buff_result_dic.ContainsKey(target_character))
		{
			this.buff_result_dic.Add(target_character, new List<ConditionKind>());
		}
		BuffDebuffDetection buffDebuffDetection = this.CheckConditionInfection(conditionParam.condition_id, conditionParam, target_character, add_condition_param);
		if (this.m_conditionDetction.ContainsKey(target_character))
		{
			this.m_conditionDetction[target_character] = buffDebuffDetection;
		}
		else
		{
			this.m_conditionDetction.Add(target_character, buffDebuffDetection);
		}
		if (this.m_conditionDetction[target_character] == BuffDebuffDetection.HIT)
		{
			this.buff_result_dic[target_character].Add(conditionParam.condition_id);
		}
		else
		{
			this.buff_result_dic[target_character].Add(ConditionKind.kNONE);
		}
	}

	/// <summary>
	/// When the row's add type is NONE_ADD and the target already holds that kind, returns NONE. In
	/// every other case it returns the row's own add type: TURN_ADD, PARAM_ADD, NONE_ADD for a
	/// first copy, or NONE.
	/// </summary>
	public ConditionAddType CheckRejectAddCondition(CharacterControl target_control, ConditionKind add_buff)
	{
		ConditionParam conditionParam = this.m_conditionParamList.Find((ConditionParam x) => x.m_conditionKind == add_buff);
		if (conditionParam.m_addType == ConditionAddType.NONE_ADD)
		{
			if (target_control.GetConditionList.Exists((BuffParameter x) => x.Condition_Mark == add_buff))
			{
				return ConditionAddType.NONE;
			}
		}
		return conditionParam.m_addType;
	}

	/// <summary>
	/// Resolves conflicts between a condition about to be added and the target's current ones. It
	/// returns true in the cases named in each branch below and false otherwise. Some branches also
	/// remove an opposing condition, together with its loop effect, from the target.
	/// </summary>
	private bool RemoveExclusionCondition(CharacterControl target_character_control, ConditionKind add_condition)
	{
		List<BuffParameter> conditionList = target_character_control.GetConditionList;
		ConditionKind conditionKind = add_condition;
		switch (conditionKind)
		{
		// Provocation, silence, confusion and charm form one group: the result is true if the
		// target holds any of the four, including the kind being added.
		case ConditionKind.kPROVOCATION:
		case ConditionKind.kSILENCE:
		case ConditionKind.kCONFUSION:
		case ConditionKind.kCHARM:
		{
			ConditionKind[] array = new ConditionKind[]
			{
				ConditionKind.kPROVOCATION,
				ConditionKind.kSILENCE,
				ConditionKind.kCONFUSION,
				ConditionKind.kCHARM
			};
			foreach (ConditionKind condition_kindE in array)
			{
				if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == condition_kindE))
				{
					return true;
				}
			}
			return false;
		}
		// Stun, sleep, curse and freeze form a second group under the same rule.
		case ConditionKind.kSTUN:
		case ConditionKind.kSLEEP:
		case ConditionKind.kCURSE:
		case ConditionKind.kFREEZE:
		{
			ConditionKind[] array = new ConditionKind[]
			{
				ConditionKind.kSTUN,
				ConditionKind.kSLEEP,
				ConditionKind.kCURSE,
				ConditionKind.kFREEZE
			};
			foreach (ConditionKind condition_kindE2 in array)
			{
				if (conditionList.Exists((BuffParameter charaKind) => charaKind.Condition_Mark == condition_kindE2))
				{
					return true;
				}
			}
			return false;
		}
		}

		// Kinds that the first switch does not match fall through to this one; both group branches
		// above always return, so they never reach it.
		switch (conditionKind)
		{
		// Adding kWEAKENING to a target that holds kDEBUFF_INVALID removes any kWEAKENING the
		// target holds and returns true.
		case ConditionKind.kWEAKENING:
		{
			if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kDEBUFF_INVALID))
			{
				target_character_control.RemoveTargetbuff(ConditionKind.kWEAKENING, false);
				target_character_control.RemoveConditionLoopEffect(ConditionKind.kWEAKENING);
				return true;
			}
			break;
		}
		// kBUFF_INVALID has no rule here and ends with false.
		case ConditionKind.kBUFF_INVALID:
			break;
		// Adding kDEBUFF_INVALID strips an existing kWEAKENING and returns false.
		case ConditionKind.kDEBUFF_INVALID:
		{
			if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kWEAKENING))
			{
				target_character_control.RemoveTargetbuff(ConditionKind.kWEAKENING, false);
				target_character_control.RemoveConditionLoopEffect(ConditionKind.kWEAKENING);
				return false;
			}
			break;
		}
		default:
			switch (conditionKind)
			{
			// Adding kGUARD_ALWAYS clears kGUARD_IMPOSSIBLE and returns false; the reverse case
			// below clears kGUARD_ALWAYS but returns true.
			case ConditionKind.kGUARD_ALWAYS:
			{
				if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kGUARD_IMPOSSIBLE))
				{
					target_character_control.RemoveTargetbuff(ConditionKind.kGUARD_IMPOSSIBLE, false);
					target_character_control.RemoveConditionLoopEffect(ConditionKind.kGUARD_IMPOSSIBLE);
					return false;
				}
				break;
			}
			case ConditionKind.kGUARD_IMPOSSIBLE:
			{
				if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kGUARD_ALWAYS))
				{
					target_character_control.RemoveTargetbuff(ConditionKind.kGUARD_ALWAYS, false);
					target_character_control.RemoveConditionLoopEffect(ConditionKind.kGUARD_ALWAYS);
					return true;
				}
				break;
			}
			// Adding kREVIVAL_RESERVE to a target holding kREVIVAL_INVALID removes the target's
			// kREVIVAL_RESERVE and returns true. Adding kREVIVAL_INVALID removes kREVIVAL_RESERVE
			// and returns false.
			case ConditionKind.kREVIVAL_RESERVE:
			{
				if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kREVIVAL_INVALID))
				{
					target_character_control.RemoveTargetbuff(ConditionKind.kREVIVAL_RESERVE, false);
					target_character_control.RemoveConditionLoopEffect(ConditionKind.kREVIVAL_RESERVE);
					return true;
				}
				break;
			}
			case ConditionKind.kREVIVAL_INVALID:
			{
				if (conditionList.Exists((BuffParameter x) => x.Condition_Mark == ConditionKind.kREVIVAL_RESERVE))
				{
					target_character_control.RemoveTargetbuff(ConditionKind.kREVIVAL_RESERVE, false);
					target_character_control.RemoveConditionLoopEffect(ConditionKind.kREVIVAL_RESERVE);
					return false;
				}
				break;
			}
			}
			break;
		}
		// Every kind without a rule, and every rule whose opposing condition is absent, ends here
		// with false.
		return false;
	}

	/// <summary>
	/// True if condition_kind appears anywhere in the target's log since the last reset, and false
	/// for a target with no log. Passing kNONE asks whether any roll for the target failed.
	/// </summary>
	public bool CheckInfluencedCondition(CharacterControl target_character, ConditionKind condition_kind)
	{
		if (!this.buff_result_dic.ContainsKey(target_character))
		{
			return false;
		}
		for (int i = 0; i < this.buff_result_dic[target_character].Count; i++)
		{
			if (this.buff_result_dic[target_character][i] == condition_kind)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the live log list, so later SetInfluencedCondition calls show up in it and a
	/// caller's edits change it. A target with no log gets a debug message and a new empty list
	/// instead.
	/// </summary>
	public List<ConditionKind> GetBuffInfluencedCondition(CharacterControl target_character)
	{
		if (!this.buff_result_dic.ContainsKey(target_character))
		{
			Debug.Log("buff_result_dic.ContainsKey = false  " + target_character.name);
			return new List<ConditionKind>();
		}
		return this.buff_result_dic[target_character];
	}

	/// <summary>
	/// Sums Condition_Power over every entry of the kind and clamps the total to that kind's cap.
	/// Example: two kATTACK_UP entries of 30 and 35 total 65, which the attack_up_max default of 50
	/// cuts to 50. No entries give 0, and kinds without a cap use 999999. Only the upper bound is
	/// clamped.
	/// </summary>
	public int GetSumConditionPower(List<BuffParameter> conditionList, ConditionKind condition_kind)
	{
		bool flag = !conditionList.Exists((BuffParameter x) => x.Condition_Mark == condition_kind);
		if (flag)
		{
			return 0;
		}
		List<BuffParameter> list = conditionList.FindAll((BuffParameter x) => x.Condition_Mark == condition_kind);
		int num = 0;
		foreach (BuffParameter buffParameter in list)
		{
			num += buffParameter.Condition_Power;
		}
		int num2 = 0;
		ConditionKind conditionKind = condition_kind;
		switch (conditionKind)
		{
		case ConditionKind.kATTACK_UP:
			num2 = this.attack_up_max;
			break;
		case ConditionKind.kATTACK_DOWN:
			num2 = this.attack_down_max;
			break;
		case ConditionKind.kDEFENSE_UP:
			num2 = this.defense_up_max;
			break;
		case ConditionKind.kDEFENSE_DOWN:
			num2 = this.defense_down_max;
			break;
		case ConditionKind.kSPEED_UP:
			num2 = this.speed_up_max;
			break;
		case ConditionKind.kSPEED_DOWN:
			num2 = this.speed_down_max;
			break;
		case ConditionKind.kCRITICAL_RATE_UP:
			num2 = this.critical_rate_up_max;
			break;
		case ConditionKind.kCRITICAL_RATE_DOWN:
			num2 = this.critical_rate_down_max;
			break;
		case ConditionKind.kCRITICAL_POWER_UP:
			num2 = this.critical_power_up_max;
			break;
		case ConditionKind.kCRITICAL_POWER_DOWN:
			num2 = this.critical_power_down_max;
			break;
		case ConditionKind.kATTACK_DAMAGE_UP:
			num2 = this.attack_damage_up_max;
			break;
		case ConditionKind.kATTACK_DAMAGE_DOWN:
			num2 = this.attack_damage_down_max;
			break;
		case ConditionKind.kDEFENSE_DAMAGE_UP:
			num2 = this.defense_damage_up_max;
			break;
		case ConditionKind.kDEFENSE_DAMAGE_DOWN:
			num2 = this.defense_damage_down_max;
			break;
		case ConditionKind.kDEFENSE_CRITICAL_RATE_UP:
			num2 = this.defense_critical_rate_up_max;
			break;
		case ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN:
			num2 = this.defense_critical_rate_down_max;
			break;
		case ConditionKind.kATTACK_DAMAGE_INVALID:
			num2 = this.attack_miss_max;
			break;
		case ConditionKind.kSHIELD:
			num2 = this.shield_max;
			break;
		default:
			num2 = 999999;
			break;
		}
		if (num > num2)
		{
			num = num2;
		}
		return num;
	}

	/// <summary>
	/// Passes straight through to RemoveTargetbuff with the same false flag the rest of this class
	/// passes.
	/// </summary>
	public void RemoveBuff(CharacterControl character_control, ConditionKind target_condition_kind)
	{
		character_control.RemoveTargetbuff(target_condition_kind, false);
	}

	/// <summary>
	/// Sets BuffTurn on every entry of the kind, not only the first. Each element is copied out,
	/// changed and written back, so the change reaches the list even if BuffParameter is a value
	/// type.
	/// </summary>
	public void SetBuffTurn(List<BuffParameter> conditionList, ConditionKind condition_kind, int set_turn)
	{
		for (int i = 0; i < conditionList.Count; i++)
		{
			if (conditionList[i].Condition_Mark == condition_kind)
			{
				BuffParameter value = conditionList[i];
				value.BuffTurn = set_turn;
				conditionList[i] = value;
			}
		}
	}

	/// <summary>
	/// Starts the effect production for one condition tick, then points the skill camera at the
	/// target and makes the camera wait for its animation time. The camera step runs for every
	/// kind, including kinds that start nothing else.
	/// </summary>
	public void PlayProduction(CharacterControl target_character, ConditionKind condition_kind)
	{
		BattleMain battle_main = target_character.GetManager.battle_main;
		float effect_delay_per_character = this.battle_state_manager_.battle_effect.effect_delay_per_character;
		// num stays 0, so every delay computed below is zero seconds and SetTextSprite receives 0
		// for that argument.
		int num = 0;
		ConditionKind conditionKind = condition_kind;
		switch (conditionKind)
		{
		case ConditionKind.kAUTO_HEALING:
		case ConditionKind.kREVIVAL_RESERVE:
			base.StartCoroutine(this.StartHealingCondition(target_character, condition_kind, effect_delay_per_character * (float)num));
			battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(target_character, condition_kind, UsePurposeType.Add, BuffDebuffDetection.HIT, num, effect_delay_per_character * (float)num);
			break;
		case ConditionKind.kPOISON:
		case ConditionKind.kBURN:
		case ConditionKind.kBOMB:
		case ConditionKind.kDEAD_COUNTDOWN:
		case ConditionKind.kREFLECT_DAMAGE:
			base.StartCoroutine(this.StartConditionDamage(target_character, condition_kind, effect_delay_per_character * (float)num));
			battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(target_character, condition_kind, UsePurposeType.Add, BuffDebuffDetection.HIT, num, effect_delay_per_character * (float)num);
			break;
		// These four go through StartConditionDamage like the damage kinds, but their rows have
		// m_isHitEffectType false. As a result they produce only the name sprite and, for kSTUN, a
		// sound.
		case ConditionKind.kSTUN:
		case ConditionKind.kSLEEP:
		case ConditionKind.kCURSE:
		case ConditionKind.kFREEZE:
			base.StartCoroutine(this.StartConditionDamage(target_character, condition_kind, effect_delay_per_character * (float)num));
			battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(target_character, condition_kind, UsePurposeType.Add, BuffDebuffDetection.HIT, num, effect_delay_per_character * (float)num);
			break;
		default:
			switch (conditionKind)
			{
			// These kinds get only the name sprite; a kind that matches no case gets just the
			// camera step.
			case ConditionKind.kCONFUSION:
			case ConditionKind.kCHARM:
			case ConditionKind.kGUTS:
				battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(target_character, condition_kind, UsePurposeType.Add, BuffDebuffDetection.HIT, num, effect_delay_per_character * (float)num);
				break;
			}
			break;
		}
		battle_main.battle_system_control.skill_camera_controller.SetConditionCamera(target_character, false);
		float cameraAnimTime = battle_main.maya_camera.GetCameraAnimTime(true);
		battle_main.maya_camera.WaitStart(cameraAnimTime);
	}

	/// <summary>
	/// Works like PlayProduction's healing path but heals by drain_point and shows no name sprite;
	/// the delay is again zero.
	/// </summary>
	public void PlayDrainProduction(CharacterControl target_character, int drain_point)
	{
		BattleMain battle_main = target_character.GetManager.battle_main;
		float effect_delay_per_character = this.battle_state_manager_.battle_effect.effect_delay_per_character;
		int num = 0;
		base.StartCoroutine(this.StartDrainCondition(target_character, drain_point, effect_delay_per_character * (float)num));
		battle_main.battle_system_control.skill_camera_controller.SetConditionCamera(target_character, false);
		float cameraAnimTime = battle_main.maya_camera.GetCameraAnimTime(true);
		battle_main.maya_camera.WaitStart(cameraAnimTime);
	}

	/// <summary>
	/// Starts the suicide damage with no delay, then runs the same camera step as the other
	/// productions.
	/// </summary>
	public void PlaySuicideProduction(CharacterControl target_character)
	{
		BattleMain battle_main = target_character.GetManager.battle_main;
		base.StartCoroutine(this.StartSuicideDamage(target_character, 0f));
		battle_main.battle_system_control.skill_camera_controller.SetConditionCamera(target_character, false);
		float cameraAnimTime = battle_main.maya_camera.GetCameraAnimTime(true);
		battle_main.maya_camera.WaitStart(cameraAnimTime);
	}
}
