/*
 * Serializable data types and ScriptableObject assets for battle skills, effects, sounds, voices
 * and party setup. Most asset classes here only wrap one parameter object in a param_ field so it
 * can be saved as its own asset. PassiveActionSkillMotionParam joins a
 * PassiveActionMotionAttackData with a SkillLvupParameter. Its properties read the base value from
 * attack_data and add the matching level-up value, except the defence correction, which is
 * subtracted. They build fresh lists on every read. PartyWeaponObj holds a party list and a set of
 * passive skill assets, and picks one passive by the motion id chosen in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One sound cue for a skill: a file name played after DelayTime, with the name defaulting to an
/// empty string rather than null.
/// </summary>
[System.Serializable]
public class SoundEffectData
{
	[SerializeField]
	[Header("再生遅延時間")]
	public float DelayTime;

	[Header("再生サウンド")]
	[SerializeField]
	public string SoundFileName = string.Empty;

}


[System.Serializable]
public class VoicesData
{
	[Header("再生遅延時間")]
	[SerializeField]
	public float DelayTime;

	[SerializeField]
	[Header("発言者")]
	public TALKCHARACTER TalkCharacter;

	/// <summary>
	/// Starts as an empty list, so a voice cue with no entries still gives a list that can be
	/// iterated.
	/// </summary>
	[Header("再生Voices")]
	[SerializeField]
	public List<string> VoiceIdName = new List<string>();
}


/// <summary>
/// エフェクトのデータ
/// </summary>
[System.Serializable]
public class AttackEffect
{
	//スキルエフェクト
	[Header("[エフェクト設定]")]
	public List<AttackEffectData> Effects;
	//被弾エフェクト
	[Header("[ダメージ,エフェクト設定]")]
	public List<DamageData> DamageDatas;
	//バフデバフエフェクト
	[Header("[バフデバフ,エフェクト設定]")]
	public List<BuffData> BuffDatas;
			
}




/// <summary>
/// Per-level changes applied on top of a skill's base data. The skill classes in these files add
/// most fields to the base value. They subtract wait_time, chage_time and enemy_defence_correction
/// instead, then clamp the result to 0–9999.
/// </summary>
[System.Serializable]
public class SkillLvupParameter
{
	[Header("[Skilllevel]")]
	public int level = 0;
	[Header("[ウェイトタイム]")]
	public int wait_time = 0;
	[Header("[チャージタイム]")]
	public int chage_time = 0;

	//友情スキルの参照値
	[Header("[友情スキル発動範囲]")]
	public int passive_range_power = 0;
	[Header("[友情スキル発生率]")]
	public int passive_rate = 0;

	[Header("[防御無視倍率]")]
	public int enemy_defence_correction = 0;
	[Header("[余波攻撃倍率]")]
	public int secondary_correction = 0;
	[Header("[HP変化量]")]
	public int hitpoint_change_num = 0;
	[Header("[ガード確率減少値]")]
	public int guard_rate = 0;

	/// <summary>
	/// Indexed in step with attack_data.skillparam: entry i is added to the i-th skill parameter's
	/// correction, so the base list can have at most 3 entries unless this array is resized in the
	/// asset.
	/// </summary>
	[Header("[参照パラメータ威力]")]
	public int[] player_attack_correction = new int[3];
	/// <summary>
	/// These three arrays are indexed in step with attack_data.conditionParam, entry i adjusting
	/// condition i, so with the default size of 4 up to four conditions are covered.
	/// </summary>
	[Header("[状態変化成功率]")]
	public int[] condition_rate = new int[4];
	[Header("[状態変化効果量]")]
	public int[] condition_power = new int[4];
	[Header("[状態変化継続時間]")]
	public int[] condition_turn = new int[4];

	[Header("[オートスキル効果料]")]
	public int[] auto_skill_condition_power = new int[4];
	[Header("[オートスキル状態変化成功率]")]
	public int[] auto_skill_condition_rate = new int[4];
	[Header("[オートスキル状態変化時間]")]
	public int[] auto_skill_condition_turn = new int[4];
}

/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class ArenaStatusBonusParamObj : ScriptableObject
{
	/// <summary>
	/// Most ...Obj classes below follow this pattern: a ScriptableObject holding one parameter
	/// object, created inline so a newly made asset starts with a non-null value.
	/// </summary>
	[SerializeField]
	public ArenaStatusBonusParam param_ = new ArenaStatusBonusParam();
}

/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class AttackParamBaseObj : ScriptableObject
{
	[SerializeField]
	public AttackParamBase param_ = new AttackParamBase();
}

/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class AttributeAttackEffectsObj : ScriptableObject
{
	[SerializeField]
	public AttributeAttackEffects param_ = new AttributeAttackEffects();
}

/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class BattlRootParamsObj : ScriptableObject
{
	[SerializeField]
	public BattlRootParams param_ = new BattlRootParams();
}

/// <summary>
/// バトルパラメータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/BattleAnimatorParamObj", fileName = "BattleAnimatorParamObj")]
public class BattleAnimatorParamObj : ScriptableObject
{
	/// <summary>
	/// The CreateAssetMenu attribute above adds this asset type to the Unity Create menu under the
	/// given path; wrappers without it get no menu entry.
	/// </summary>
	[SerializeField]
	public BattleAnimatorParam param_ = new BattleAnimatorParam();
}


/// <summary>
/// バックグラウンドのパラメータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/BattleBackGroundParamObj", fileName = "BattleBackGroundParamObj", order = 0)]
public class BattleBackGroundParamObj : ScriptableObject
{
	[SerializeField]
	public BattleBackGroundParam param_ = null;
}

/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class CharacterEffectParamsObj : ScriptableObject
{
	[SerializeField]
	public CharacterEffectParams param_ = new CharacterEffectParams();
}

namespace BattleParam
{ 
	/// <summary>
	/// バトルパラメータ
	/// </summary>
	[System.Serializable]
	public class CharacterPartyObj : ScriptableObject
	{
		[SerializeField]
		public CharacterParty param_ = new CharacterParty();
	}
}


/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class DamageNumberColorObj : ScriptableObject
{
	[SerializeField]
	public DamageNumberColor param_ = new DamageNumberColor();
}

namespace BattleParam
{
	/// <summary>
	/// バトルパラメータ
	/// </summary>
	[System.Serializable]
	public class DialogueParamObj : ScriptableObject
	{
		[SerializeField]
		public DialogueParam param_ = new DialogueParam();
	}
}

namespace BattleParams
{
	/// <summary>
	/// バトルパラメータ
	/// </summary>
	[System.Serializable]
	public class DialogueParamsObj : ScriptableObject
	{
		[SerializeField]
		public DialogueParams param_ = new DialogueParams();
	}
}

/// <summary>
/// エフェクトのパラメータ
/// </summary>
[System.Serializable]
public class EffectsParamObj : ScriptableObject
{
	[SerializeField]
	public EffectsParam param_ = new EffectsParam();
}






/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class EnemyKindParamObj : ScriptableObject
{
	[SerializeField]
	public EnemyKindParam param_ = new EnemyKindParam();
}



[CreateAssetMenu(menuName = "ScriptableObject/EnemyPartyObj", fileName = "PartyWeaponObj", order = 0)]
public class EnemyPartyObj : ScriptableObject
{
		
}



/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class EnemyParamObj
{		
	
}


/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class KindParamBaseObj : ScriptableObject
{
	[SerializeField]
	public KindParamBase param_ = new KindParamBase();
}


/// <summary>
/// バトルパラメータ
/// </summary>
[System.Serializable]
public class MotionParamObj : ScriptableObject
{
	[SerializeField]
	public MotionParam param_ = new MotionParam();
}



/// <summary>
/// 編成パラメータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/PartyWeaponObj", fileName = "PartyWeaponObj", order = 0)]
public class PartyWeaponObj : ScriptableObject
{
	/// <summary>
	/// Each entry pairs a character id (1–20 in the Inspector) with a weapon skill id and the
	/// weapon kind used as the main technique.
	/// </summary>
	public List<CharacterParamObj> party_weapon_list_ = new List<CharacterParamObj>();
	

	//3-----パッシブ
	[Space(10)]
	[Header("パッシブのモーションのID")]
	[SerializeField][Range(0, 9)]
	private int passive_motion_id = 0;

	[Header("バフデバフスキル")]
	public List<MotionAttackData> sub_skill_list_ = new List<MotionAttackData>();
	[Header("初期ステータス異常")]
	public List<ConditionKind> pre_condition_list_ = new List<ConditionKind>();
	

	public string passive_desc = string.Empty;

	/// <summary>
	/// Candidate passives; get_debagu_passive searches this list by skill_motion_id.
	/// </summary>
	[SerializeField]
	private List<PassiveActionSkillMotionParam> passive_list_ = new List<PassiveActionSkillMotionParam>();

	/// <summary>
	/// Returns the first passive whose skill_motion_id equals passive_motion_id (0–9 in the
	/// Inspector), or null when the list is empty or nothing matches. For example, with
	/// passive_motion_id 2 and entries with ids 1, 2, 2, the first id-2 entry is returned and the
	/// later duplicate is ignored.
	/// </summary>
	public PassiveActionSkillMotionParam get_debagu_passive
	{ 
		get
		{ 
			return passive_list_.Find((item) => 
			{ 
				return item.skill_motion_id == passive_motion_id;
			});
		}
	}
}

[System.Serializable]
public class CharacterParamObj
{
	[Header("武器スキルID")]
	public int weapon_skill_id;

	[Header("キャラクターID")]
	[SerializeField][Range(1, 20)]
	public int character_id = 1;
	//スキルでメイン技になる武器種別
	[Header("武器種類")]
	public Weapon weapon_kind = Weapon.Katana;
}




/// <summary>
/// bバトルパラメータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/PassiveActionSkillMotionParamObj", fileName = "PassiveActionSkillMotionParamObj", order = 0)]
public class PassiveActionSkillMotionParamObj : ScriptableObject
{
	[SerializeField]
	public PassiveActionSkillMotionParam param_ = new PassiveActionSkillMotionParam();
}



/// <summary>
/// スキルのパラメータ
/// </summary>
[System.Serializable]
public class SubSkillParamObj : ScriptableObject
{
	[SerializeField]
	public SubSkillParam param_ = new SubSkillParam();
}




/// <summary>
/// 武器パラメータ
/// </summary>
[System.Serializable]
public class WeaponKindParamObj : ScriptableObject
{
	[SerializeField]
	public WeaponKindParam param_ = new WeaponKindParam();
}

/// <summary>
/// Data for one passive skill. The properties below combine attack_data with skill_lvup_param on
/// every read, so both must be set before any property is used.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/PassiveActionSkillMotionParam", fileName = "PassiveActionSkillMotionParam", order = 0)]
public class PassiveActionSkillMotionParam : ScriptableObject
{
	public int skill_id;

	//20--モーションデータ
	public int skill_motion_id;

	//21---モーション感覚で使うデータ
	public PassiveActionMotionAttackData attack_data;

	//バフデバフエフェクト
	[Header("[バフデバフ,エフェクト設定]")]
	public List<BuffData> BuffDatas;

	//サウンドエフェクト
	public List<SoundEffectData> SoundEffectData;
	//ボイスエフェクト
	public List<VoicesData> voice_data;

	//73---対象との距離
	[Header("対象との距離")]
	public float Distance = 5.50f;

	[Header("[スキルレベルによる上昇パラメーター]")]
	//スキルレベルのapi
	public SkillLvupParameter skill_lvup_param = new SkillLvupParameter();

	//19-モーションに使う
	public string PassiveSkillStateName
	{
		get
		{
			// Pads the motion id to two digits: skill_motion_id 5 gives "Passive_Skill_05", 12
			// gives "Passive_Skill_12".
			return "Passive_Skill_" + skill_motion_id.ToString("D2");
		}

	}

	public string PassiveSkillTextKey
	{ 
		get
		{ 
			// Text key built from skill_id with no padding, e.g. skill_id 7 gives
			// "passive_name_7".
			return "passive_name_" + skill_id; 
		}
	}




	public PassiveActionSkillMotionParam Clone()
	{
		// MemberwiseClone copies each field by reference, so the copy still shares BuffDatas, the
		// sound and voice lists and skill_lvup_param with the original.
		PassiveActionSkillMotionParam work = MemberwiseClone() as PassiveActionSkillMotionParam;
		// Replacing attack_data with its own shallow copy lets the clone's attack values be
		// changed without altering the source's attack_data.
		work.attack_data = work.attack_data.Clone();
		return work;
	}


	public List<BattleParam.SkillPowerParameterBase> SkillParam
	{
		get
		{
			List<BattleParam.SkillPowerParameterBase> Param_list = new List<BattleParam.SkillPowerParameterBase>();

			// One output entry per base entry, and index i also reads
			// skill_lvup_param.player_attack_correction[i]; e.g. a base correction of 100 with a
			// level-up of 20 gives 120.
			for (int i = 0; i < attack_data.skillparam.Count; i++)
			{
				BattleParam.SkillPowerParameterBase work = new BattleParam.SkillPowerParameterBase();
				work.player_attack_kind_ = attack_data.skillparam[i].player_attack_kind_;
				work.target_ = attack_data.skillparam[i].target_;
				work.player_attack_correction_ = attack_data.skillparam[i].player_attack_correction_ + skill_lvup_param.player_attack_correction[i];
				Param_list.Add(work);
			}
			return Param_list;
		}

	}

	//3-17コンデイションーーーーーーーー
	public List<BattleParam.ConditionParam> UseCnditionParam
	{
		get
		{
			List<BattleParam.ConditionParam> move_buff = new List<BattleParam.ConditionParam>();
			// Builds new ConditionParam objects, so changing the returned list leaves attack_data
			// untouched. Power, rate and turn each add the level-up value at the same index, e.g.
			// a base turn of 3 plus 1 gives 4.
			for (int i = 0; i < attack_data.conditionParam.Count; i++)
			{
				BattleParam.ConditionParam work = new BattleParam.ConditionParam();

				work.condition_id = attack_data.conditionParam[i].condition_id;
				work.use_purpose = attack_data.conditionParam[i].use_purpose;
				work.condition_power = attack_data.conditionParam[i].condition_power + skill_lvup_param.condition_power[i];
				work.condition_rate = attack_data.conditionParam[i].condition_rate + skill_lvup_param.condition_rate[i];
				work.condition_turn = attack_data.conditionParam[i].condition_turn + skill_lvup_param.condition_turn[i];
				move_buff.Add(work);
			}
			return move_buff;
		}
	}

	public PassiveActionType ActionType
	{
		get
		{
			return attack_data.action_type_;
		}
	}
	public TARGET_SIDE StartRange
	{ 
		get
		{
			return attack_data.passive_start_range;
		}
	}
	//発動対象範囲
	public int RangePower
	{
		get
		{
			// Level-up widens the range by plain addition, e.g. base 2 plus 1 gives 3, with no
			// clamp.
			int range = attack_data.range_power + skill_lvup_param.passive_range_power;
			return range;
		}
	}

	//発生率
	public int Incidence
	{
		get
		{
			// Adds the level-up rate to the base incidence with no upper or lower clamp.
			int incide = attack_data.incidence + skill_lvup_param.passive_rate;
			return incide;
		}
	}

	//敵防御力の補正値と余波攻撃の計算_________
	public int EnemyDefenceCorrection
	{
		get
		{
			// The level-up value lowers the correction and the result is kept within 0–9999: base
			// 30 with level-up 50 gives -20, which is returned as 0.
			int def = attack_data.enemy_defence_correction_ - skill_lvup_param.enemy_defence_correction;
			int result = Mathf.Clamp(def, 0, 9999);
			return result;
		}
	}

	public int Guard
	{
		get
		{
			// Base guard plus the level-up guard_rate, unclamped.
			int guard = attack_data.guard_ + skill_lvup_param.guard_rate;
			return guard;
		}
	}
}

/// <summary>
/// Motion attack data for passives, adding start side, activation range, incidence, motion id and
/// action type to the shared base fields.
/// </summary>
[System.Serializable]
public class PassiveActionMotionAttackData : MotionAttackDataBase
{
	public TARGET_SIDE passive_start_range;
	//発動対象範囲
	public int range_power;

	//発生率
	public int incidence;

	//モーションのid
	public int motion_id;

	/// <summary>
	/// New instances default to Add_attack until set in the asset.
	/// </summary>
	public PassiveActionType action_type_ = PassiveActionType.Add_attack;

	public PassiveActionMotionAttackData Clone()
	{
		// Shallow copy: any list or other reference field from the base stays shared with the
		// original.
		return MemberwiseClone() as PassiveActionMotionAttackData;
	}

}


public class SubSkillParam : KindParamBase
{

}



/// <summary>
/// Attack parameters plus the weapon kind, which defaults to Katana.
/// </summary>
public class WeaponKindParam : AttackParamBase
{
	[Header("武器の種別")]
	public Weapon weapon_kaind_ = Weapon.Katana;
}
