/*
 * Turns WebClient.Struct enemy rows into BattleParam.CharacterParam entries held in param_.list_,
 * or fills that list from registered objects in Awake or from clones in SetParam. Each row's ai_id
 * is read twice: GetEnemyAiPriority takes its digits as two target priorities, and
 * GetEnemyActionCount takes the hundred-millions digit and above as the action count. Start calls
 * Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamEnemyParam
{
	[SerializeField]public List<BattleParam.CharacterParam> list_ = new List<BattleParam.CharacterParam>() ;
}

/// <summary>
/// scriptable objectに敵キャラデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataEnemyParam : DictionaryDataBase<DictionaryDataEnemyParamObj, DictionaryParamEnemyParam, BattleParam.CharacterParam>
{
	public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach(var enemy in list_)
		{
			param_.list_.Add(enemy.param_);
		}
	}
	public void Start()
	{
		Init() ;
	}
    public void SetDictionaryData(List<WebClient.Struct.DicEnemy> dic_enemy)
    {
        param_.list_.Clear();

        foreach (var row in dic_enemy)
        {
            BattleParam.CharacterParam buf = new BattleParam.CharacterParam();
            buf.instance_id = row.enemy_id;
            buf.OriginalCharacterID = row.avatar_id;
            buf.kind_ = CharacterKind.kEnemy;
            buf.level_ = row.level;
            // Shifts the element code down by one before the cast, so element 1 becomes Attribute
            // value 0.
            buf.attribute_defense_ = (Attribute)(row.element - 1);
            buf.max_hp_ = row.default_hp;
            buf.attack_ = row.default_atk;
            buf.defense_ = row.default_def;
            buf.speed_ = row.agi;
            buf.penetration_ = row.through_rate;
            buf.guard_rate_ = row.guard_rate;
            buf.critical_rate_ = row.critical_rate;
            buf.critical_power_ = row.critical;

            for (int cnt = 0; cnt < row.type_match_list.Count; cnt++)
            {
                var data = new BattleParam.WeaknessParam();
                data.weaknes = (AttackAttribyute)row.type_match_list[cnt].type;
                data.waknes_power = row.type_match_list[cnt].value;
                buf.weakness.Add(data);
            }

            for (int cnt = 0; cnt < row.attack_type.Count; cnt++)
            {
                buf.attack_weakness.Add((AttackAttribyute)row.attack_type[cnt]);
            }

            // Only the first id of each skill row's skill_id is kept; a row whose skill_id is
            // empty throws here.
            foreach(var skill in row.skill_list)
            {
                buf.sub_skill_id_list.Add(skill.skill_id[0]) ;
            }


            buf.enemy_parameter_type = (ENEMY_PARAMETER_TYPE)row.characteristic;            

            var temp_priority = new List<TargetPriority>();
            temp_priority = GetEnemyAiPriority(row.ai_id);

            /// 行動回数の取得
            buf.action_count_ = GetEnemyActionCount(row.ai_id);

            // GetEnemyAiPriority always returns two entries, so indexes 0 and 1 are in range.
            for(int i = 0; i < 2; i++)
            {
                buf.priority.Add(temp_priority[i]);
            }

            // Variable ranges run from the default stats (the minimum, also used as the base stats
            // above) to the row's hp, atk and def (the maximum).
            buf.enemy_variable_parameter.variable_max_hp_ = row.hp;
            buf.enemy_variable_parameter.variable_min_hp_ = row.default_hp;
            buf.enemy_variable_parameter.variable_max_attack_ = row.atk;
            buf.enemy_variable_parameter.variable_min_attack_ = row.default_atk;
            buf.enemy_variable_parameter.variable_max_defense_ = row.def;
            buf.enemy_variable_parameter.variable_min_defense_ = row.default_def;
            for(int i = 0; i < row.status_ailment_list.Count; i++)
            {
                // Ailment types above 100 index condition_resist by type minus 100, so type 103
                // writes slot 3; types of 100 and below are skipped.
                if(row.status_ailment_list[i].type - 100 <= 0)
                {
                    continue;
                }
                buf.condition_resist_parameter.condition_resist[row.status_ailment_list[i].type - 100] = row.status_ailment_list[i].value;
            }

            param_.list_.Add(buf);
        }    
    }
	public override void SetParam(DictionaryParamEnemyParam in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() as BattleParam.CharacterParam ;
			param_.list_.Add(buf) ;
		}
	}

    public List<TargetPriority> GetEnemyAiPriority(int id)
    {
        List<TargetPriority> list = new List<TargetPriority>();

        // Ids of 100 or less, including zero and negatives, fall back to 111011101, which yields
        // kinds 1 and 1, HighState true and true, and rates 10 and 1.
        if(id <= 100)
        {
            id = 111011101 ;
        }
        // The ID needs at least nine digits, or Substring throws; the first rate pair overlaps the
        // first targetting digit.
        string data = id.ToString();
        // Digits are read from the left of the decimal string: kinds at positions 1 and 4, flags
        // at 2 and 5, rates at 2 to 3 and 7 to 8; for a nine-digit id, position 0 is the digit
        // GetEnemyActionCount uses. Any nonzero flag digit sets HighState.
        string[] kind = new string[]{
            data.Substring(1,1),
            data.Substring(4,1)
        };
        string[] targetting = new string[]{
            data.Substring(2,1),
            data.Substring(5,1)
        };
        string[] rate = new string[]{
            data.Substring(2,2),
            data.Substring(7,2)
        };

        for (int i = 0; i < 2; i++)
        {
            TargetPriority prio = new TargetPriority();
            prio.rate = int.Parse(rate[i]);
            prio.pri_state = (TargetPriorityState)int.Parse(kind[i]);
            prio.HighState = int.Parse(targetting[i]) != 0;
            list.Add(prio);
        }
        return list;
    }
    public int GetEnemyActionCount(int id)
    {
        // Integer division keeps the hundred-millions digit and above, so 311011101 gives 3; ids
        // below 100000000, zero and negatives give 1.
        int action_count = id / 100000000 ;
        if(action_count <= 0)
        {
            action_count = 1 ;
        }
        return action_count;
    }
}
