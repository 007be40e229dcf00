/*
 * ScriptableObject describing one attack motion: effect, sound and voice lists, the
 * MotionAttackData master entry and per-level adjustments. Its properties read attack_data on each
 * call and merge skill_lvup_param into it. Most values are added, while wait time, charge time and
 * defence correction are subtracted and clamped to 0–9999. It also tracks a cast counter kept in
 * 0–99, whose zero value marks the skill as ready. Finally, it maps the skill kind and ids to a
 * state name string.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotionParam: ScriptableObject
{
	//1-----スキルid
	[Header("instanceID")]
	public int instance_id = 0;

	//2-----モーションid
	[Header("モーションID")]
	public int ID = 0;

	//19----------スキル攻撃エフェクトーーーーーーーーーーーーー
	[Header("スキル攻撃エフェクト")]
	public AttackEffect attackEffect;
	//サウンドエフェクト
	[Header("[サウンドエフェクト設定]")]
	public List<SoundEffectData> SoundEffectDatas;
	//ボイスエフェクト
	[Header("[ボイスエフェクト設定]")]
	public List<VoicesData> VoiceDatas;
	//-----------------------------------------------　

	private int current_cast = 0;

	//データ
	[Header("[マスターデータ設定]")]
	public MotionAttackData attack_data;
	//73---スキル説明文
	[Header("目視用確認用のフィールド")]
	public string Skill_Description = string.Empty;
	//73---対象との距離
	[Header("対象との距離")]
	public float Distance = 5.5f;
	[Header("[スキルレベルによる上昇パラメーター]")]
	//スキルレベルのapi
	public SkillLvupParameter skill_lvup_param = new SkillLvupParameter();

	public string SkillName
	{
		get
		{
			return attack_data.SkillName;
		}
	}
	
	//13---スキル攻撃属性____________________
	public SkillKind skillKind
	{
		get
		{
			return attack_data.skillKind;
		}
	}

	/// <summary>
	/// Appends "_" and the level when the level is above 0: skill_id 101 at level 2 looks up
	/// "skill_flavor_text_101_2", at level 0 "skill_flavor_text_101". Returns an empty string when
	/// the text manager has no entry.
	/// </summary>
	public string SkillDescription
	{
		get
		{
			TextManager.TextData text_data = null;
			string key = attack_data.SkillDescriptionKey;
			if(skill_lvup_param != null && skill_lvup_param.level > 0)
			{
				key += "_" + skill_lvup_param.level;
			}
			text_data = GameSystem.instance.text_manager.GetTextData(key);
			if (text_data != null)
			{
				return text_data.text;
			}
			return string.Empty;
		}

	}

	//13----攻撃属性
	public AttributeType attributeType
	{
		get
		{
			return attack_data.attributeType;
		}
	}
	//3-17コンデイションーーーーーーーー
	public List<BattleParam.ConditionParam> UseCnditionParam
	{
		// Same merge as the passive version: a new list on each read, with level-up values added
		// at matching indexes, so conditionParam can have no more entries than the level-up
		// arrays.
		get
		{
			List<BattleParam.ConditionParam> move_buff = new List<BattleParam.ConditionParam>();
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

	//7----スキル発動待機時間
	public int SkillWaitTime
	{
		get
		{
			// Level-up shortens the wait: base 5 minus 2 gives 3, while base 1 minus 2 gives -1,
			// which is clamped to 0.
			int wait = attack_data.skill_wait_time - skill_lvup_param.wait_time;
			int result = Mathf.Clamp(wait, 0, 9999);
			return result;
		}
	}

	//8----チャージタイム
	public int SkillChageTime
	{
		get
		{
			// Same rule for charge time: reduced by the level-up value and floored at 0.
			int cageTime = attack_data.chage_time - skill_lvup_param.chage_time;
			int result = Mathf.Clamp(cageTime, 0, 9999);
			return result;
		}
	}

	//11-敵防御力の補正値と余波攻撃の計算_________
	public int EnemyDefenceCorrection
	{
		get
		{
			int def = attack_data.enemy_defence_correction_ - skill_lvup_param.enemy_defence_correction;
			int result = Mathf.Clamp(def, 0, 9999);
			return result;
		}
	}

	public int SecondaryCorrection
	{
		get
		{
			// Added without any clamp, unlike the defence correction above.
			int second = attack_data.secondary_effect_ratio_ + skill_lvup_param.secondary_correction;
			return second;
		}
	}

	public MotionTarget attackTarget
	{
		get
		{
			return attack_data.attackTarget;
		}
	}

	public int Guard
	{
		get
		{
			int guard = attack_data.guard_ + skill_lvup_param.guard_rate;
			return guard;
		}
	}

	
	//レベルによっての補正込み
	public List<BattleParam.SkillPowerParameterBase> SkillParam
	{
		get
		{
			List<BattleParam.SkillPowerParameterBase> Param_list = new List<BattleParam.SkillPowerParameterBase>();

			for (int i = 0; i < attack_data.skillparam.Count; i++ )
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

	//パーセントで参照、使用率のと同じ。最初にパーセントに変換してるから大丈夫
	public int SkillProbability
	{
		get
		{
			return attack_data.skill_ai_Probability;
		}
	}

	//2--発動が待機中なのかどうかを判断している。
	public bool SkillAvailable
	{
		get
		{
			// True once the cast counter reaches 0; current_skill_cast clamps stored values to
			// 0–99, so the counter cannot drop below zero.
			return current_cast == 0;
		}

	}
	//skill_idとモーションをつなげるメゾットになります。
	public string StateName
	{
		get
		{
			// Traces: Normal with ID -4 gives "Attack_04" through Abs; Damage with ID 7 gives
			// "Skill_07"; KizunaAttack with instance_id 1234567 uses the last digit, giving
			// "Kizuna_Attack_07". Efficacy with instance_id 3012345 has 3 in the millions digit
			// and gives "Skill_" plus ID; any other digit gives "Skill_Sub". Other kinds return an
			// empty string.
			switch (skillKind)
			{
				case SkillKind.Normal:
					return "Attack_" + System.Math.Abs(ID).ToString("D2");
				case SkillKind.Damage:
					return "Skill_" + ID.ToString("D2");
				case SkillKind.KizunaAttack:
					return "Kizuna_Attack_" + (instance_id % 10).ToString("D2");
				case SkillKind.Efficacy:
					if (((instance_id / 1000000) % 10) == 3)
					{
						return "Skill_" + ID.ToString("D2");
					}
					else
					{
						return "Skill_Sub";
					}
				default:
					return string.Empty;
			}
			
		}

	}

	//45---------詠唱完了してスキル使用したときのHPが変化した時に使う
	public int Healing_Hp
	{
		get
		{
			int heal = attack_data.hitpoint_change_num_ + skill_lvup_param.hitpoint_change_num;
			return heal;
		}
	}
	//地獄大紅蓮用なので、他のスキルには入ってない
	//26---スキルヒット回数
	public int Hit_count
	{
		get { return attack_data.hit_count; }
		// Writes through to the attack_data object, so every holder of that same MotionAttackData
		// sees the new count.
		set { attack_data.hit_count = value; }
	}
	//27---ヒット回数のランダム振れ幅
	public int Max_randam_hit_add
	{
		get { return attack_data.max_randam_hit_add; }
		set { attack_data.max_randam_hit_add = value; }
	}

	public int current_skill_cast
	{
		get
		{
			return current_cast;
		}
		set
		{
			// Values outside 0–99 are clamped, e.g. 120 stores 99 and -3 stores 0.
			current_cast = Mathf.Clamp(value, 0, 99);
		}
	}
}
