/*
 * Serializable, inspector-editable settings for one skill's attack: attribute handling, HP change,
 * hit counts, guard multiplier, AI use rate and limits, level data, status effects and icon. Only
 * plain fields with defaults live here, so values come from assets or the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

using BattleParam;

[System.Serializable]
public class MotionAttackDataBase
{
	[Header("スキルID")]
	public int skill_id;

	[Header("属性判定")]
	public AttributeType attributeType;

	[SerializeField]
	[Header("余波攻撃力倍率")]
	public int secondary_effect_ratio_;

	[Header("HP変化タイプ")]
	public HP_EFFECT_TYPE hp_effect_type_;

	[SerializeField]
	[Header("HP変化量")]
	public int hitpoint_change_num_;

	[Header("ランダム攻撃最低HIT数")]
	public int hit_count;

	[Header("ランダム攻撃最大HIT増加数")]
	public int max_randam_hit_add;

	[Header("[ガード確率の倍率]")]
	public int guard_;

	[Header("スキルとしてセットされた際の発動率")]
	public int skill_ai_Probability;

	[Header("スキルの連続使用制限ターン")]
	public int skill_ai_use_cast_turn;

	[Header("成長パラメーターID")]
	public int growth_parameter_id;

	[TextArea]
	[Header("スキル説明")]
	[SerializeField]
	public string skill_description = "敵全てに無属性全体攻撃";

	[Header("最大レベル")]
	public int max_level_ = 5;

	/// <summary>
	/// Starts empty, not null, so a new instance can be added to or looped over right away.
	/// </summary>
	[Header("Skill攻撃力配列")]
	public List<SkillPowerParameterBase> skillparam = new List<SkillPowerParameterBase>();

	[Header("防御無視補正値")]
	public int enemy_defence_correction_ = 100;

	/// <summary>
	/// Starts empty, not null, so a skill without status effects needs no null check.
	/// </summary>
	[Header("状態異常")]
	public List<ConditionParam> conditionParam = new List<ConditionParam>();

	[Header("スキルアイコンのID")]
	public string icon_type = string.Empty;

	[Header("スキルアイコンのカラー")]
	public string icon_color = string.Empty;
}
