/*
 * Turns character abilities into stat changes and buffs in three passes. Before battle, the public
 * SetAbility and SetAllPartyAbility look abilities up in the dictionary data system. They append
 * abilities and growth bonuses to each character's parallel ability_list and
 * ability_lvup_param_list, sum flat effects into ability_basic_param, and SetParameter folds those
 * sums into the live stats. Later, CalcAbilityBattle, CalcAbilityQuest and CalcAbilityTurn walk
 * those lists, test trigger codes and, per turn, target codes, then write ability_basic_param or
 * push buffs onto a CharacterControl. The six counters are the only state held here; Init zeroes
 * them and CheckAbilityTriggerType reads them.
 */
using System.Collections.Generic;
using UnityEngine;

// 特性を処理するクラス
[System.Serializable]
public class AbilityController
{
//===================================================================================
//メンバー変数
//=================================================================================== 
    // プレイヤー人数
    public int player_count_;

    // 敵人数
    public int enemy_count_;

    // プレイヤー死亡人数
    public int dead_player_count_;

    // 敵死亡人数
    public int dead_enemy_count_;

    // プレイヤー死亡人数(戦闘トータル)
    public int total_dead_player_count_;

    // 敵死亡人数(戦闘トータル)
    public int total_dead_enemy_count_;

    // コンストラクタ
    public AbilityController()
    {

    }

    // 初期化
    public void Init()
    {
        // Zeroes the six counters that trigger codes 103 to 106, 205 and 206 in
        // CheckAbilityTriggerType compare against. Until other code raises them, those triggers
        // see 0 and fail, because each test is a strict greater-than or needs a positive count.
        player_count_ = 0;
        enemy_count_ = 0;
        dead_player_count_ = 0;
        dead_enemy_count_ = 0;
        total_dead_player_count_ = 0;
        total_dead_enemy_count_ = 0;
    }

    // キャラクターの特性リストをセット
    public void SetAbility(BattleParam.CharacterParam in_param)
    {
        // ディクショナリデータシステム取得
        DictionaryDataSystem dictionary = GameSystem.instance.data_system.dictionary_data_system;

        //職能スキル
        for(int i = 0; i < in_param.sub_skill_id_list.Count; i++)
        {
			// Only sub-skill ids whose dictionary kind is 5 count as abilities in this pass. Any
			// other kind is skipped and adds nothing to either list.
			if(Utility.GetDictionaryKind(in_param.sub_skill_id_list[i]) == 5)
			{
				int skill_id = in_param.sub_skill_id_list[i];
				// ディクショナリ取得
				DictionaryAbility ability_dictionary = dictionary.GetAbilityDictionary(skill_id);

				SkillLvupParameter skill_lvup_param = new SkillLvupParameter();
				// The growth bonus for a sub-skill comes from a SkillStatus built here from fixed
				// arguments and the id. Its inputs are therefore the same for every character
				// holding that sub-skill.
				skill_lvup_param = GetAutoSkillLevelUpParam(new SkillStatus(1,1,skill_id,1));

				// Both lists are appended together, one entry each, so position i in
				// ability_lvup_param_list belongs to position i in ability_list.
				// AbilityParamBattle and AbilityParamTurn index the level-up list by the ability's
				// position, so they read the wrong bonus or run past the end if the two drift
				// apart. Calling SetAbility twice on one character appends a second copy of every
				// ability.
				in_param.ability_lvup_param_list.Add(skill_lvup_param);
				in_param.ability_list.Add(ability_dictionary);
			}
        }


        //スキル
        for(int i = 0; i < in_param.autoskill_id_list.Count;i++)
		{
			// Auto skills carry their own SkillStatus, so their growth bonus comes from the
			// character's actual growth_data. No dictionary-kind filter is applied to them.
			int skill_id = in_param.autoskill_id_list[i].skill_master_id;
			// ディクショナリ取得
            DictionaryAbility ability_dictionary = dictionary.GetAbilityDictionary(skill_id);

			SkillLvupParameter skill_lvup_param = new SkillLvupParameter();
			skill_lvup_param = GetAutoSkillLevelUpParam(in_param.autoskill_id_list[i]);

			// Same pairing rule as above: the level-up entry and the ability are appended back to
			// back, keeping the two lists the same length.
			in_param.ability_lvup_param_list.Add(skill_lvup_param);
			in_param.ability_list.Add(ability_dictionary);
		}
    }

    //生存してる全キャラクターに特性のセット
    public void SetAllPartyAbility(List<BattleParam.CharacterParam> character_list)
    {
        //キャラクター
        for (int i = 0; i < character_list.Count; i++)
        {
            //特性
            SetAbility(character_list[i], character_list);
        }

        //パラメータセット
        for (int character_loop = 0; character_loop < character_list.Count; character_loop++)
        {
            // Stats are folded only after every character's abilities have been applied. A
            // CurrentSide ability owned by a later character in the list can still add to an
            // earlier character's ability_basic_param, and folding inside the first loop would
            // miss that contribution.
            SetParameter(character_list[character_loop]);
        }
    }

    //特性
    private void SetAbility(BattleParam.CharacterParam character, List<BattleParam.CharacterParam> target_list)
    {
        // ディクショナリデータシステム取得
        DictionaryDataSystem dictionary = GameSystem.instance.data_system.dictionary_data_system;

        //特性リスト作成
        List<DictionaryAbility> ability_list = new List<DictionaryAbility>();

        //職能
        for(int i = 0; i < character.sub_skill_id_list.Count; i++)
        {
            // Ids below 1 are treated as empty slots and skipped. This overload only collects
            // abilities into a local list and, unlike the public SetAbility, does not append
            // anything to the character's ability_list.
            if(character.sub_skill_id_list[i] >= 1)
            {
                int skill_id = character.sub_skill_id_list[i];
                ability_list.Add(dictionary.GetAbilityDictionary(skill_id));
            }
        }

        //特性リスト分ループ
        for (int ability_loop = 0;ability_loop < ability_list.Count;ability_loop++)
        {
            // A fresh target list is built for each ability. A character_target other than Myself
            // or CurrentSide leaves it empty, so that ability affects nobody in this pass.
            List<BattleParam.CharacterParam> ability_target_list = new List<BattleParam.CharacterParam>();

            //本人
            if (ability_list[ability_loop].character_target == MotionTarget.Myself)
            {
                // Myself targets only the owner, and only if CheckAbility accepts the owner.
                ability_target_list.Add(character);
            }
            //味方陣営
            else if(ability_list[ability_loop].character_target == MotionTarget.CurrentSide)
            {
                // CurrentSide copies the whole list passed in. In SetAllPartyAbility that list
                // includes the owner itself, so a side-wide ability also applies to its owner, and
                // to each other member that passes CheckAbility.
                for(int i = 0; i < target_list.Count; i++)
                {
                    ability_target_list.Add(target_list[i]);
                }
            }

            //↑でリストにいれたターゲット分ループ
            for (int target_loop = 0;target_loop < ability_target_list.Count;target_loop++)
            {
                //キャラクターが特性追加条件を満たすか
                if(CheckAbility(ability_target_list[target_loop], ability_list[ability_loop]))
                {
                    //満たしていれば特性の効果を付与
                    SetAbilityParam(ability_target_list[target_loop], ability_list[ability_loop]);
                }
            }
        }
    }

    //特性の効果
    private void SetAbilityParam(BattleParam.CharacterParam character, DictionaryAbility ability)
    {
        //特性内容分ループ
        for (int param_loop = 0; param_loop < ability.ability_param.Count; param_loop++)
        {
            //レベル
            int level = 1;
            //効果値
            int param = ability.GetAbilityParam(param_loop, level);

            //状態異常グループ内から検索
            int array;
            int condition_resist_value;

            int attribute_resist_value;

            // Every entry is read at level 1 and added with +=, so effects from different
            // abilities stack. For example, an attack entry of 10 and another of 15 leave
            // ability_basic_param.attack_ 25 higher.
            ABILITY_PARAM_ID_KIND param_id = ability.ability_param[param_loop].param_id;

            // param_id values without a case fall out of the switch, which has no default, so
            // unknown ids are ignored without any log.
            switch (param_id)
            {
                //最大HP増加
                case ABILITY_PARAM_ID_KIND.ePARAM_MAXHP:
                    {
                        // Only the accumulated total in ability_basic_param changes here.
                        // SetParameter later applies max_hp_, attack_, defense_ and speed_ as
                        // percentages of the live stat.
                        character.ability_basic_param.max_hp_ += param;
                    }
                    break;

                //攻撃力増加
                case ABILITY_PARAM_ID_KIND.ePARAM_ATTACK:

                    character.ability_basic_param.attack_ += param;
                    break;

                //防御力増加
                case ABILITY_PARAM_ID_KIND.ePARAM_DEFENSE:

                    character.ability_basic_param.defense_ += param;
                    break;

                //素早さ増加
                case ABILITY_PARAM_ID_KIND.ePARAM_SPEED:

                    character.ability_basic_param.speed_ += param;
                    break;

                //会心率増加
                case ABILITY_PARAM_ID_KIND.ePARAM_CRITICAL_RATE:

                    // Critical rate, critical power and guard rate totals are later added to the
                    // live stats as flat points, not percentages.
                    character.ability_basic_param.critical_rate_ += param;
                    break;

                //貫通増加
                case ABILITY_PARAM_ID_KIND.ePARAM_PENETRATION:

                    character.ability_basic_param.penetration_ += param;
                    break;

                //会心威力増加
                case ABILITY_PARAM_ID_KIND.ePARAM_CRITICAL_POWER:

                    character.ability_basic_param.critical_power_ += param;
                    break;

                //ガード率増加
                case ABILITY_PARAM_ID_KIND.ePARAM_GUARD_RATE:
                    {
                        // Guard rate accumulates here and is folded by SetParameter as a flat
                        // addition.
                        character.ability_basic_param.guard_rate_ += param;
                    }
                    break;

                //状態異常耐性増加
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_ATTACK_DEBUFF:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_DEFENSE_DEBUFF:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_SPEED_DEBUFF:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_STUN:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_WEAKENED:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_NOGUARD:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_DISABLE_HEALING:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_POISON:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_BURN:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_CURSE:
                case ABILITY_PARAM_ID_KIND.eCONDITION_RESISTANCE_DEAD:

                    //id 状態異常グループ内の%に変換
                    array = (int)ability.ability_param[param_loop].param_id;
                    // Integer division by 200 turns the enum value into a slot index in
                    // condition_resist. Every value from 200*k up to 200*k+199 lands in slot k, so
                    // the enum values must be spaced that way for each resistance to reach its own
                    // slot.
                    array /= 200;
                    condition_resist_value = character.ability_basic_param.condition_resist_parameter.condition_resist[array];

                    // Adds to whatever the slot already held, so several abilities that target one
                    // resistance stack.
                    character.ability_basic_param.condition_resist_parameter.condition_resist[array] = condition_resist_value + param;
                    break;

                //バトル開始時回復(未実装)
                case ABILITY_PARAM_ID_KIND.ePARAM_BATTLE_START_HEALING:
                    {
                        character.ability_basic_param.guard_rate_ += param;
                    }
                    break;

                //属性耐性増加
                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_NON:

                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_FIRE:
                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_WATER:
                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_WIND:
                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_SHINE:
                case ABILITY_PARAM_ID_KIND.eATTRIBUTE_DARK:

                    //id 属性グループ内の%に変換
                    attribute_resist_value = (int)ability.ability_param[param_loop].param_id;
                    // Same scheme with a step of 300. Values from 300*k up to 300*k+299 land in
                    // slot k of Attribute_resist.
                    attribute_resist_value /= 300;
                    condition_resist_value = character.ability_basic_param.attribute_resist_parameter.Attribute_resist[attribute_resist_value];

                    // The compound += updates the local and the stored slot in one expression. The
                    // net effect is the slot raised by param.
                    character.ability_basic_param.attribute_resist_parameter.Attribute_resist[attribute_resist_value] = condition_resist_value += param;
                    break;

                //取得できるコインの増加
                case ABILITY_PARAM_ID_KIND.eGET_COIN_ADD:
                    // SetParameter does not fold drop_coin or drop_stone. SetAbilityParamQuest
                    // adds kinds 80002 and 80001 into these same two fields, so pre-battle and
                    // quest bonuses stack.
                    character.ability_basic_param.drop_coin = character.ability_basic_param.drop_coin + param;
                    break;

                //取得できる強化石の増加
                case ABILITY_PARAM_ID_KIND.eGET_STRENGTH_STONE_ADD:
                    character.ability_basic_param.drop_stone = character.ability_basic_param.drop_stone + param;
                    break;
            }
        }
    }

    //パラメータ更新
    private void SetParameter(BattleParam.CharacterParam character)
    {
        //最大HP
        character.max_hp_ = character.max_hp_ + character.max_hp_ * character.ability_basic_param.max_hp_ / 100;

        //攻撃力
        character.attack_ = character.attack_ + character.attack_ * character.ability_basic_param.attack_ / 100;

        //防御力
        character.defense_ = character.defense_ + character.defense_ * character.ability_basic_param.defense_ / 100;

        //素早さ
        character.speed_ = character.speed_ + character.speed_ * character.ability_basic_param.speed_ / 100;

        //会心率
        character.critical_rate_ = character.critical_rate_ + character.ability_basic_param.critical_rate_;

        //会心威力
        character.critical_power_ = character.critical_power_ + character.ability_basic_param.critical_power_;

		//ガード率
        character.guard_rate_ = character.guard_rate_ + character.ability_basic_param.guard_rate_;

        // Before this loop, max HP, attack, defense and speed grow by their accumulated percentage
        // using integer math. For example, attack 150 with a total of 20 gives 150 + 150*20/100 =
        // 180, and speed 10 with 7 gives 10 + 70/100 = 10, dropping the fraction. Critical rate,
        // critical power and guard rate add their totals as flat points. A second call would
        // compound the percentages.
        for(int i = 0; i < 12; i++)
        {
            // Only slots 0 to 11 are folded into the character's own resistances. Slots written by
            // index in SetAbilityParamTurn, such as 33 or 55, stay in ability_basic_param and are
            // not merged here.
            character.condition_resist_parameter.condition_resist[i] 
            = character.condition_resist_parameter.condition_resist[i]
            + character.ability_basic_param.condition_resist_parameter.condition_resist[i];
        }

        //属性耐性
        for (int i = 0; i < 6; i++)
        {
            // Six attribute slots, 0 to 5, are added the same way, flat and slot by slot.
            character.attribute_resist_parameter.Attribute_resist[i]
            = character.attribute_resist_parameter.Attribute_resist[i]
            + character.ability_basic_param.attribute_resist_parameter.Attribute_resist[i];
        }
    }

    // 特性条件
    private bool CheckAbility(BattleParam.CharacterParam character, DictionaryAbility ability_param)
    {
        //いくつまで条件がTRUEかフォーマット
        bool[] condition_flag = new bool[2];

        //条件分回す
        for (int condition_loop = 0;condition_loop < ability_param.conditions_target.Length;condition_loop++)
        {
            //条件
            switch (ability_param.conditions_target[condition_loop])
            {
                //武器
                case ABILITY_CONDITION_TARGET.eWEAPON_LARGE_SWORD:
                case ABILITY_CONDITION_TARGET.eWEAPON_KATANA:
                case ABILITY_CONDITION_TARGET.eWEAPON_SPEAR:
                case ABILITY_CONDITION_TARGET.eWEAPON_HAMMER:
                case ABILITY_CONDITION_TARGET.eWEAPON_KNUCKLE:
                case ABILITY_CONDITION_TARGET.eWEAPON_TWO_HAND_GUN:
                    //武器種が同一であることを確認。
                    if((int)character.weapon_kind == (int)ability_param.conditions_target[condition_loop])
                    {
                        // The condition matches when the character's weapon enum and the condition
                        // enum share the same integer value. Each condition owns the slot of a
                        // two-element flag array at its own index, so a third condition would
                        // throw IndexOutOfRangeException.
                        condition_flag[condition_loop] = true;
                    }
                    break;

                //属性
                case ABILITY_CONDITION_TARGET.eATTRIBUTE_FIRE:
                case ABILITY_CONDITION_TARGET.eATTRIBUTE_WATER:
                case ABILITY_CONDITION_TARGET.eATTRIBUTE_WIND:
                case ABILITY_CONDITION_TARGET.eATTRIBUTE_SHINE:
                case ABILITY_CONDITION_TARGET.eATTRIBUTE_DARK:

                    int target_attribute = (int)ability_param.conditions_target[condition_loop];
                    // Integer division by 200 maps condition values from 200*k to 200*k+199 onto
                    // k. That k must equal the integer value of the character's attack attribute.
                    target_attribute /= 200;

                    //200で割って属性部分のみを参照する様にしています。
                    if(target_attribute == (int)character.attribute_attack_)
                    {
                        condition_flag[condition_loop] = true;
                    }
                    break;

                //指定なし
                case ABILITY_CONDITION_TARGET.eALL:
                case ABILITY_CONDITION_TARGET.eNON:
                    // eALL and eNON satisfy their slot for any character. A condition code with no
                    // case leaves its slot false.
                    condition_flag[condition_loop] = true;
                    break;
            }
        }

        //チェック
        for (int check_loop = 0; check_loop < condition_flag.Length; check_loop++)
        {
            //満たしていなければ終了
            if(!condition_flag[check_loop])
            {
                // Both slots must be true. A slot not set in the loop above stays false, so an
                // ability with fewer than two conditions, or one whose weapon or attribute does
                // not match, fails here.
                return false;
            }
        }

        //満たしてる
        return true;
    }

    /// <summary>
    /// Builds the growth bonuses for one skill: four slots each of power, rate and turn. Slot i
    /// gets the skill-wide bonus plus its own slot bonus from growth_data. For example, an
    /// all-effect value of 5 and an effect value 2 of 3 leave auto_skill_condition_power[1] 8 above
    /// what the new object starts with.
    /// </summary>
    private SkillLvupParameter GetAutoSkillLevelUpParam(SkillStatus skill_status)
    {
		SkillLvupParameter skill_lvup_param = new SkillLvupParameter();

        //スキルレベル
        skill_lvup_param.level = skill_status.skill_level;

        //オートスキル全効果アップ
        int work_value = skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_ALL_EFFECT_VALUE];
        // The all-slots bonus goes into indices 0 to 3 first. The slot-specific bonuses are then
        // added on top, so neither replaces the other.
        for (int work_index = 0; work_index < 4; ++work_index)
        {
            skill_lvup_param.auto_skill_condition_power[work_index] += work_value;
        }

        //状態異常1効果アップ
        skill_lvup_param.auto_skill_condition_power[0] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_EFFECT_VALUE_1];
        //状態異常2効果アップ
        skill_lvup_param.auto_skill_condition_power[1] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_EFFECT_VALUE_2];
        //状態異常3効果アップ
        skill_lvup_param.auto_skill_condition_power[2] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_EFFECT_VALUE_3];
        //状態異常4効果アップ
        skill_lvup_param.auto_skill_condition_power[3] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_EFFECT_VALUE_4];


        //オートスキル発動率アップ
        work_value = skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_CHANGE_ALL_STATE_RATE];
        //オートスキル発動率アップ
        for (int work_index = 0; work_index < 4; ++work_index)
        {
            // Rate bonuses follow the same order: the all-slots value first, then each slot's own
            // value added to it.
            skill_lvup_param.auto_skill_condition_rate[work_index] += work_value;
        }

        //状態異常1発動率アップ
        skill_lvup_param.auto_skill_condition_rate[0] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_1];
        //状態異常2発動率アップ
        skill_lvup_param.auto_skill_condition_rate[1] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_2];
        //状態異常3発動率アップ
        skill_lvup_param.auto_skill_condition_rate[2] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_3];
        //状態異常4発動率アップ
        skill_lvup_param.auto_skill_condition_rate[3] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_4];




        //オートスキル付与ターン数アップ
        work_value = skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_ALL_STATE_DURATION_TIME];
        //オートスキル付与ターン数アップ
        for (int work_index = 0; work_index < 4; ++work_index)
        {
            // The turn bonus uses the same scheme again, with the duration growth keys.
            skill_lvup_param.auto_skill_condition_turn[work_index] += work_value;
        }

        //状態異常1付与ターン数アップ
        skill_lvup_param.auto_skill_condition_turn[0] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_STATE_DURATION_TIME_1];
        //状態異常2付与ターン数アップ
        skill_lvup_param.auto_skill_condition_turn[1] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_STATE_DURATION_TIME_2];
        //状態異常3付与ターン数アップ
        skill_lvup_param.auto_skill_condition_turn[2] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_STATE_DURATION_TIME_3];
        //状態異常4付与ターン数アップ
        skill_lvup_param.auto_skill_condition_turn[3] += skill_status.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_STATE_DURATION_TIME_4];

        // The result is appended beside its ability in SetAbility. Slot i pairs with the i-th
        // entry of that ability's ability_list in both the battle and turn passes, so slot order
        // must follow entry order.
        return skill_lvup_param;
    }
    /// <summary>
    /// Public entry for the in-battle pass. It forwards all four arguments unchanged to
    /// AbilityParamBattle.
    /// </summary>
    public void CalcAbilityBattle(BattleParam.CharacterParam in_param, List<CharacterControl> in_player_list, List<CharacterControl> in_enemy_list, CharacterControl in_character_control)
    {
		AbilityParamBattle(in_param, in_player_list, in_enemy_list, in_character_control);
	}

    // 特性を調べ値を変更.戦闘中
    private void AbilityParamBattle(BattleParam.CharacterParam in_param, List<CharacterControl> in_player_list, List<CharacterControl> in_enemy_list, CharacterControl in_character_control)
    {
        //特性を見分ける為の基礎値|0から始まる。
        int ability_index = 0;

        //特性内容を見分ける為の基礎値|0から始まる。
        int ability_data_index = 0;

        // Walks the character's own abilities in list order. ability_index counts abilities to
        // pick the matching entry in the parallel ability_lvup_param_list. ability_data_index
        // counts entries inside one ability to pick the slot of that entry's turn and power
        // arrays.
        foreach (var ability in in_param.ability_list)
        {
            // CheckAbilityTriggerBattle depends only on the ability, so every entry of one ability
            // gets the same answer within a call.
            foreach (var ability_data in ability.ability_list)
            {
                //戦闘中の発動条件判定
                if (CheckAbilityTriggerBattle(in_param, ability))
                {
                    // Trace: the second entry of the third ability reads
                    // ability_lvup_param_list[2].auto_skill_condition_turn[1] and
                    // auto_skill_condition_power[1]. An entry index past the end of those arrays
                    // throws. Buffs go to in_character_control.
                    SetAbilityParamBattle(ability_data, in_param.ability_lvup_param_list[ability_index].auto_skill_condition_turn[ability_data_index], in_param.ability_lvup_param_list[ability_index].auto_skill_condition_power[ability_data_index], in_param, in_character_control);
                    // The log label ends with a newline before the kind description is appended.
                    AbilityKindLog(ability, ability_data, "AbilityParamBattle\n");
                }

                //次の参照
                ability_data_index++;
            }

            //特性が変わったら0
            ability_data_index = 0;

            // Both counters advance whether or not the ability fired, keeping each ability paired
            // with its own level-up entry.
            ability_index++;
        }
    }

    // 戦闘中の特性の効果を付与
    private void SetAbilityParamBattle(AbilityData ability_data, int lvup_param_turn, int lvup_param_power, BattleParam.CharacterParam in_param, CharacterControl in_character_control)
    {
        // The final turn count and power are the dictionary base plus this slot's growth bonus.
        // For example, a base of 2 turns with a turn bonus of 1 gives 3, and a value of 20 with a
        // power bonus of 5 gives 25.
        int turn = ability_data.turn + lvup_param_turn;
        int power = ability_data.value + lvup_param_power;

        // Kinds fall into two groups. Rate-gated kinds call AbilityRate first and may add nothing.
        // Damage invalid, shield, sure guard, guts, auto healing, revival reserve, counter,
        // reflect, debuff invalid and every stat-up kind are added without a roll.
        switch (ability_data.kind)
        {
            // ミス
            case 60301:
                // Each rate-gated kind draws a fresh random number, so two entries firing in the
                // same pass succeed or fail independently.
                if (AbilityRate(ability_data))
                {
                    // When the roll fails, the kind is skipped with no buff, no log and no retry.
                    AddBuff(ConditionKind.kATTACK_DAMAGE_INVALID, turn, power, in_character_control);
                }
                break;

            // ダメージ無効
            case 60302:
                // No rate roll here; the buff is always requested.
                AddBuff(ConditionKind.kDEFENSE_DAMAGE_INVALID, turn, power, in_character_control);
                break;

            // シールド
            case 60303:
                AddBuff(ConditionKind.kSHIELD, turn, power, in_character_control);
                break;

            // 確実ガード
            case 60304:
                AddBuff(ConditionKind.kGUARD_ALWAYS, turn, power, in_character_control);
                break;

            // 確実ガード無効
            case 60305:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kGUARD_IMPOSSIBLE, turn, power, in_character_control);
                }
                break;

            // 根性
            case 60306:
                AddBuff(ConditionKind.kGUTS, turn, power, in_character_control);
                break;

            // 自動回復付与
            case 60401:
                AddBuff(ConditionKind.kAUTO_HEALING, turn, power, in_character_control);
                break;

            // 回復無効付与
            case 60402:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kHEALING_INVALID, turn, power, in_character_control);
                }
                break;

            // l%回復の復活付与
            case 60403:
                // Power is passed as the buff's Condition_Power; how it is used is left to
                // CharacterControl.AddBuff.
                AddBuff(ConditionKind.kREVIVAL_RESERVE, turn, power, in_character_control);
                break;

            // 蘇生無効付与
            case 60404:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kREVIVAL_INVALID, turn, power, in_character_control);
                }
                break;

            // 挑発付与
            case 60801:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kPROVOCATION, turn, power, in_character_control);
                }
                break;

            // 沈黙付与
            case 60802:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSILENCE, turn, power, in_character_control);
                }
                break;

            // 混乱付与
            case 60803:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCONFUSION, turn, power, in_character_control);
                }
                break;

            // 魅了付与
            case 60804:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCHARM, turn, power, in_character_control);
                }
                break;

            // スタン付与
            case 60901:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSTUN, turn, power, in_character_control);
                }
                break;

            // 睡眠付与
            case 60902:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSLEEP, turn, power, in_character_control);
                }
                break;

            // 呪い付与
            case 60903:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCURSE, turn, power, in_character_control);
                }
                break;

            // 凍結付与
            case 60904:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kFREEZE, turn, power, in_character_control);
                }
                break;

            // 毒付与
            case 60701:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kPOISON, turn, power, in_character_control);
                }
                break;

            // 火傷付与
            case 60702:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBURN, turn, power, in_character_control);
                }
                break;

            // 爆弾付与
            case 60703:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBOMB, turn, power, in_character_control);
                }
                break;

            // 死の宣告付与
            case 60705:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEAD, turn, power, in_character_control);
                }
                break;

            // 反撃付与
            case 60706:
                AddBuff(ConditionKind.kCOUNTER_ATTACK, turn, power, in_character_control);
                break;

            // ダメージ反射付与
            case 60707:
                AddBuff(ConditionKind.kREFLECT_DAMAGE, turn, power, in_character_control);
                break;

            // 弱体化
            case 60501:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kWEAKENING, turn, power, in_character_control);
                }
                break;

            // バフ追加無効付与
            case 60502:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBUFF_INVALID, turn, power, in_character_control);
                }
                break;

            // デバフ無効付与
            case 60503:
                AddBuff(ConditionKind.kDEBUFF_INVALID, turn, power, in_character_control);
                break;

            // 攻撃力増加
            case 60111:
                // Stat-up kinds are never rolled, while each matching down kind right after them
                // goes through AbilityRate.
                AddBuff(ConditionKind.kATTACK_UP, turn, power, in_character_control);
                break;

            // 攻撃力減少
            case 60112:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kATTACK_DOWN, turn, power, in_character_control);
                }
                break;

            // 防御力増加
            case 60121:
                AddBuff(ConditionKind.kDEFENSE_UP, turn, power, in_character_control);
                break;

            // 防御力減少
            case 60122:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_DOWN, turn, power, in_character_control);
                }
                break;

            // 素早さ増加
            case 60131:
                AddBuff(ConditionKind.kSPEED_UP, turn, power, in_character_control);
                break;

            // 素早さ減少
            case 60132:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSPEED_DOWN, turn, power, in_character_control);
                }
                break;

            // 会心率増加
            case 60141:
                AddBuff(ConditionKind.kCRITICAL_RATE_UP, turn, power, in_character_control);
                break;

            // 会心率減少
            case 60142:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCRITICAL_RATE_DOWN, turn, power, in_character_control);
                }
                break;

            // 会心威力増加
            case 60151:
                AddBuff(ConditionKind.kCRITICAL_POWER_UP, turn, power, in_character_control);
                break;

            // 会心威力減少
            case 60152:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCRITICAL_POWER_DOWN, turn, power, in_character_control);
                }
                break;

            // 与ダメージ増加
            case 60211:
                AddBuff(ConditionKind.kATTACK_DAMAGE_UP, turn, power, in_character_control);
                break;

            // 与ダメージ減少
            case 60212:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kATTACK_DAMAGE_DOWN, turn, power, in_character_control);
                }
                break;

            // 被ダメージ減少
            case 60221:
                AddBuff(ConditionKind.kDEFENSE_DAMAGE_DOWN, turn, power, in_character_control);
                break;

            // 被ダメージ増加
            case 60222:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_DAMAGE_UP, turn, power, in_character_control);
                }
                break;

            // 被クリティカル率減少
            case 60231:
                AddBuff(ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN, turn, power, in_character_control);
                break;

            // 被クリティカル率増加
            case 60232:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_CRITICAL_RATE_UP, turn, power, in_character_control);
                }
                break;

            // オートスキル無効
            case 61001:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kAUTOSKILL_INVALID, turn, power, in_character_control);
                }
                break;

            // Kinds with no case, such as 10001 or the resistance kinds, change nothing on this
            // path and are not logged as unknown.
            default:
                break;
        }
    }
	
    // 戦前の特性値を計算
    public void CalcAbilityQuest(BattleParam.CharacterParam in_param, CharacterControl in_character_control = null)
    {
        // in_character_control defaults to null and is passed on, but SetAbilityParamQuest only
        // writes into in_param. No buff can be requested on this path, so a null control never
        // reaches AddBuff's error log.
        AbilityParamQuest(in_param, in_character_control);
    }

    // 特性を調べ値を変更.クエスト
    private void AbilityParamQuest(BattleParam.CharacterParam in_param, CharacterControl in_character_control)
    {
        // Uses the same trigger test as the per-turn pass. An ability carrying trigger 204, 207 or
        // 208 never applies here.
        foreach (var ability in in_param.ability_list)
        {
            foreach (var ability_data in ability.ability_list)
            {
                if (CheckAbilityTriggerType(in_param, ability))
                {
                    // No target codes are checked in this pass; an ability always acts on its own
                    // holder's in_param.
                    SetAbilityParamQuest(ability_data, in_param, in_character_control);
                    AbilityKindLog(ability, ability_data, "AbilityParamQuest\n");
                }
            }
        }
    }

    //  特性値変更クエスト
    private void SetAbilityParamQuest(AbilityData ability_data, BattleParam.CharacterParam in_param, CharacterControl in_character_control)
    {
        // Only kinds 80001 and 80002 do anything, each adding the raw dictionary value with no
        // growth bonus. Nothing here resets drop_stone or drop_coin, so a value of 10 applied in
        // two calls leaves 20.
        switch (ability_data.kind)
        {
            // 強化石入手量アップ
            case 80001:
                in_param.ability_basic_param.drop_stone += ability_data.value;
                break;
            // 取得コイン量増加
            case 80002:
                in_param.ability_basic_param.drop_coin += ability_data.value;
                break;
            default:
                break;
        }

    }

    // HPの最大値をセット
    public void HPParamSet(BattleParam.CharacterParam target_character, List<BattleParam.CharacterParam> in_character_list)
    {
        // The target's own max_hp_ is set to 0 before the scan, and the scan only adds to
        // ability_basic_param.max_hp_. ability_basic_param.max_hp_ is not cleared first, so a
        // second call adds every qualifying ability on top of the first.
        target_character.max_hp_ = 0;
        // 全キャラクターの特性を調べる
        foreach (var character in in_character_list)
        {
            // Every ability of every character in the list is considered. One character's ability
            // can raise another character's max HP total when its target codes accept that
            // character.
            foreach (var ability in character.ability_list)
            {
                // 特性のターゲットでなければFALSE
                bool execution_flag = true;

                //対象かどうか判定
                foreach (var ability_target in ability.target_list)
                {
                    // All target codes must pass for the flag to stay true. An ability with an
                    // empty target_list applies to every target.
                    if (!CheckAbilityTargetType(target_character, character, ability_target))
                        execution_flag = false;
                }

                // 特性内容を調べる
                foreach (var ability_data in ability.ability_list)
                {
                    // 最大HP増加
                    if (ability_data.kind == 10001)
                    {
                        // Only kind 10001 counts, using its raw value with no growth bonus and no
                        // trigger test. For example, two qualifying abilities of 10 and 5 raise
                        // the total by 15.
                        if (execution_flag)
                        {
                            target_character.ability_basic_param.max_hp_ = target_character.ability_basic_param.max_hp_ + ability_data.value;
                        }
                    }
                }
            }
        }
    }

    // 特性のログ
    private void AbilityLog(BattleParam.CharacterParam in_param)
    {
        // Logs every entry of every ability with an empty prefix, whether or not its triggers
        // would pass.
        foreach (var ability in in_param.ability_list)
        {
            foreach (var ability_data in ability.ability_list)
            {
                AbilityKindLog(ability, ability_data, string.Empty);
            }
        }
    }

    // 特性詳細ログ
    private void AbilityDataLog(DictionaryAbility in_ability, AbilityData in_ability_data, string in_mes)
    {
    }

    // 特性種別ログ
    private void AbilityKindLog(DictionaryAbility in_ability, AbilityData in_ability_data, string in_mes)
    {
        // 特性を表示
        switch (in_ability_data.kind)
        {
            // 最大HP増加
            case 10001:
                // in_mes holds the caller's string, and += builds a new string. The caller's text
                // is unchanged, and only the extended message reaches AbilityDataLog.
                in_mes += "HPl%増加";
                break;

            // 攻撃力増加
            case 10002:
                in_mes += "攻撃力l%増加";
                break;

            // 防御力増加
            case 10003:
                in_mes += "防御力l%増加";
                break;

            // 素早さ増加
            case 10004:
                in_mes += "素早さl%増加";
                break;

            // 会心率増加
            case 10005:
                in_mes += "会心率l%増加";
                break;

            // 会心威力増加
            case 10006:
                in_mes += "会心威力l%増加";
                break;

            // ミス付与
            case 60301:
                // Descriptions starting with n% belong to the kinds that the battle and turn
                // switches gate with AbilityRate. Those without it are the kinds added
                // unconditionally.
                in_mes += "n%でミス増加mターン付与";
                break;

            // ダメージ無効
            case 60302:
                in_mes += "ダメージ無効mターン付与";
                break;

            // シールド
            case 60303:
                in_mes += "シールドl%をmターン付与";
                break;

            // 確実ガード
            case 60304:
                in_mes += "確定ガードmターン付与";
                break;

            // 確実ガード無効
            case 60305:
                in_mes += "n%でガード無効mターン付与";
                break;

            // 根性
            case 60306:
                in_mes += "根性mターン付与";
                break;
            // 攻撃力累積増加
            case 20001:
                in_mes += "攻撃力l%累積増加";
                break;

            // 防御力累積増加
            case 20002:
                in_mes += "防御力l%累積増加";
                break;

            // 素早さ累積増加
            case 20003:
                in_mes += "素早さｌ%累積増加";
                break;

            // 会心率累積増加
            case 20004:
                in_mes += "会心率l%累積増加";
                break;

            // 会心威力累積増加
            case 20005:
                in_mes += "会心威力ｌ%累積増加";
                break;

            // 火属性ダメージ減少
            case 40001:
                in_mes += "火属性ダメージl%減少";
                break;

            // 水属性ダメージ減少
            case 40002:
                in_mes += "水属性ダメージl%減少";
                break;

            // 風属性ダメージ減少
            case 40003:
                in_mes += "風属性ダメージl%減少";
                break;

            // 光属性ダメージ減少
            case 40004:
                in_mes += "光属性ダメージl%減少";
                break;

            // 闇属性ダメージ減少
            case 40005:
                in_mes += "闇属性ダメージl%減少";
                break;

            // デバフ毒耐性増加
            case 50701:
                in_mes += "毒耐性l%増加";
                break;

            // デバフ火傷耐性増加
            case 50702:
                in_mes += "火傷耐性l%増加";
                break;

            // デバフ爆弾耐性増加
            case 50703:
                in_mes += "爆弾耐性l%増加";
                break;

            // デバフ即死耐性増加
            case 50704:
                in_mes += "即死耐性l%増加";
                break;

            // デバフ死のカウントダウン耐性増加
            case 50705:
                in_mes += "死のカウントダウン耐性l%増加";
                break;

            // デバフ挑発耐性増加
            case 50801:
                in_mes += "挑発耐性l%増加";
                break;

            // デバフ沈黙耐性増加
            case 50802:
                in_mes += "沈黙耐性l%増加";
                break;

            // デバフ混乱耐性増加
            case 50803:
                in_mes += "混乱耐性l%増加";
                break;

            // デバフ魅了耐性増加
            case 50804:
                in_mes += "魅了耐性l%増加";
                break;

            // デバフスタン耐性増加
            case 50901:
                in_mes += "スタン耐性l%増加";
                break;

            // デバフ睡眠耐性増加
            case 50902:
                in_mes += "睡眠耐性l%増加";
                break;

            // デバフ呪い耐性増加
            case 50903:
                in_mes += "呪い耐性l%増加";
                break;

            // デバフ凍結耐性増加
            case 50904:
                in_mes += "凍結耐性l%増加";
                break;

            // 自動回復付与
            case 60401:
                in_mes += "自動回復l%をmターン付与";
                break;

            // 回復無効付与
            case 60402:
                in_mes += "n%で回復無効mターン付与";
                break;
            // l%回復の復活付与
            case 60403:
                in_mes += "l%回復の復活付与";
                break;
            // 蘇生無効付与
            case 60404:
                in_mes += "n%で蘇生無効mターン付与";
                break;

            // 挑発付与
            case 60801:
                in_mes += "n%で挑発mターン付与";
                break;

            // 沈黙付与
            case 60802:
                in_mes += "n%で沈黙mターン付与";
                break;

            // 混乱付与
            case 60803:
                in_mes += "n%で混乱mターン付与";
                break;

            // 魅了付与
            case 60804:
                in_mes += "n%で魅了mターン付与";
                break;

            // スタン付与
            case 60901:
                in_mes += "n%でスタンmターン付与";
                break;

            // 睡眠付与
            case 60902:
                in_mes += "n%で睡眠mターン付与";
                break;

            // 呪い付与
            case 60903:
                in_mes += "n%で呪いmターン付与";
                break;

            // 凍結付与
            case 60904:
                in_mes += "n%で凍結mターン付与";
                break;

            // 毒付与
            case 60701:
                in_mes += "n%で毒mターン付与";
                break;

            // 火傷付与
            case 60702:
                in_mes += "n%で火傷mターン付与";
                break;

            // 爆弾付与
            case 60703:
                in_mes += "n%で爆弾mターン付与";
                break;

            // 死の宣告付与
            case 60705:
                in_mes += "n%でmターンの死の宣告付与";
                break;

            // 回復無効耐性
            case 50402:
                in_mes += "回復無効耐性l%増加";
                break;

            // 蘇生無効耐性
            case 50404:
                in_mes += "蘇生無効耐性l%増加";
                break;

            // 弱体化
            case 60501:
                in_mes += "n%で弱体化mターン付与";
                break;

            // バフ追加無効付与
            case 60502:
                in_mes += "n%でバフ追加無効mターン付与";
                break;

            // デバフ無効付与
            case 60503:
                in_mes += "デバフ無効mターン付与";
                break;

            // 弱体化耐性
            case 50501:
                in_mes += "弱体化耐性l%増加";
                break;

            // バフ追加無効耐性
            case 50502:
                in_mes += "バフ追加無効耐性l%増加";
                break;

            // バフ奪取耐性
            case 51101:
                in_mes += "バフ奪取耐性l%増加";
                break;

            // デバフなすりつけ耐性
            case 51102:
                in_mes += "デバフなすりつけ耐性l%増加";
                break;

            // 攻撃力増加
            case 60111:
                in_mes += "攻撃力l%増加mターン付与";
                break;

            // 攻撃力減少
            case 60112:
                in_mes += "n%で攻撃力l%減少mターン付与";
                break;

            // 防御力増加
            case 60121:
                in_mes += "防御力l%増加mターン付与";
                break;

            // 防御力減少
            case 60122:
                in_mes += "n%で防御力l%減少mターン付与";
                break;

            // 素早さ増加
            case 60131:
                in_mes += "ヘイストl%をmターン付与";
                break;

            // 素早さ減少
            case 60132:
                in_mes += "n%でl%のスロウmターン付与";
                break;

            // 会心率増加
            case 60141:
                in_mes += "会心率l%増加mターン付与";
                break;

            // 会心率減少
            case 60142:
                in_mes += "n%で会心率l%の減少mターン付与";
                break;

            // 会心威力増加
            case 60151:
                in_mes += "会心威力l%増加mターン付与";
                break;

            // 会心威力減少
            case 60152:
                in_mes += "n%で会心威力l%の減少mターン付与";
                break;

            // 与ダメージ増加
            case 60211:
                in_mes += "与ダメージl%増加mターン付与";
                break;

            // 与ダメージ減少
            case 60212:
                in_mes += "n%で与ダメージl%の減少mターン付与";
                break;

            // 被ダメージ減少
            case 60221:
                in_mes += "被ダメージl%減少mターン付与";
                break;

            // 被ダメージ増加
            case 60222:
                in_mes += "n%で被ダメージl%の増加mターン付与";
                break;

            // 被クリティカル率減少
            case 60231:
                in_mes += "被クリティカル率l%減少mターン付与";
                break;

            // 被クリティカル率増加
            case 60232:
                in_mes += "n%で被クリティカル率l%の増加mターン付与";
                break;

            // WT減少
            case 30001:
                in_mes += "コマンドスキルの基礎WTl%減少";
                break;

            // 反撃付与
            case 60706:
                in_mes += "威力lの反撃付与";
                break;

            // ダメージ反射付与
            case 60707:
                in_mes += "反射率l%のダメージ反射付与";
                break;

            // 攻撃力減少耐性
            case 50112:
                in_mes += "攻撃力減少耐性l%増加";
                break;

            // 防御力減少耐性
            case 50122:
                in_mes += "防御力減少耐性l%増加";
                break;

            // 素早さ減少耐性
            case 50132:
                in_mes += "スロウ耐性l%増加";
                break;

            // 会心率減少耐性
            case 50142:
                in_mes += "会心率減少耐性l%増加";
                break;

            // 会心威力減少耐性
            case 50152:
                in_mes += "会心威力減少耐性l%増加";
                break;

            // 与ダメージ減少耐性
            case 50212:
                in_mes += "与ダメージ減少耐性l%増加";
                break;

            // 被ダメージ増加耐性
            case 50221:
                in_mes += "被ダメージ増加耐性l%増加";
                break;

            // 被クリティカル率増加耐性
            case 50231:
                in_mes += "被クリティカル率増加耐性l%増加";
                break;

            // 回復量増加
            case 70001:
                in_mes += "l%回復量増加";
                break;

            // 状態変化成功率アップ
            case 70002:
                in_mes += "状態変化成功率l%増加";
                break;

            // ミス増加耐性
            case 50301:
                in_mes += "ミス増加耐性l%増加";
                break;

            // ガード無効耐性
            case 50305:
                in_mes += "ガード無効耐性l%増加";
                break;

            // 強化石入手アップ
            case 80001:
                in_mes += "強化石入手l%増加";
                break;

            //取得コイン量増加
            case 80002:
                in_mes += "ドロップ率l%アップ";
                break;

            // WT増加耐性
            case 50601:
                in_mes += "WT増加耐性l%増加";
                break;

            // オートスキル無効耐性
            case 51001:
                in_mes += "オートスキル無効耐性l%増加";
                break;

            // オートスキル無効
            case 61001:
                in_mes += "n%でオートスキル無効mターン付与";
                break;

            // 爆弾即起動耐性
            case 51201:
                in_mes += "爆弾即起動耐性l%増加";
                break;

            // 状態異常耐性
            case 59902:
                in_mes += "全てのデバフの耐性l%増加";
                break;

            // A kind without a case is passed on with only the prefix.
            default:
                break;
        }

        // The composed message goes to AbilityDataLog together with the ability and the entry it
        // describes.
        AbilityDataLog(in_ability, in_ability_data, in_mes);
    }

    // 特性の効果を付与
    private void AddBuff(ConditionKind in_kind, int in_turn, int in_power, CharacterControl in_character_control)
    {
        // NULLチェック
        if (in_character_control != null)
        {
            // Each call builds a new BuffParameter holding the kind, turn count and power.
            // CharacterControl.AddBuff receives the same fixed false and 0f for every buff added
            // here.
            BattleParam.BuffParameter new_buff = new BattleParam.BuffParameter { Condition_Mark = in_kind, BuffTurn = in_turn, Condition_Power = in_power };
            in_character_control.AddBuff(new_buff, false, 0f);
        }
        else
        {
            // A null control only logs an error and drops the buff. The caller gets no return
            // value, so a missing control shows up only in the log.
            Debug.LogError("AbilityController.AddBuff Not CharacterControl");
        }
    }

    //特性追加条件判定
    public bool CheckAbilityTargetType(BattleParam.CharacterParam add_target ,BattleParam.CharacterParam possession_character, int ability_target)
    {
        //チェック用フォーマット
        bool kind_check = true;

        //判定
        switch (ability_target)
        {
            //大剣
            case 101:
                // Each code is one requirement on add_target: 101 to 106 require a weapon, 201 to
                // 205 an attack attribute, and 401 that the target is the owner. Code 301 and any
                // unknown code accept anyone. The flag starts true and is only cleared, so the
                // result is false exactly when the given code rejects the target.
                if (add_target.weapon_kind != Weapon.LargeSword)
                {
                    kind_check = false;
                }
                break;

            //刀
            case 102:
                if (add_target.weapon_kind != Weapon.Katana)
                {
                    kind_check = false;
                }
                break;

            //槍
            case 103:
                if (add_target.weapon_kind != Weapon.Spear)
                {
                    kind_check = false;
                }
                break;

            //槌
            case 104:
                if (add_target.weapon_kind != Weapon.Hammer)
                {
                    kind_check = false;
                }
                break;

            //拳
            case 105:
                if (add_target.weapon_kind != Weapon.Knuckle)
                {
                    kind_check = false;
                }
                break;

            //双銃
            case 106:
                if (add_target.weapon_kind != Weapon.TwoHandGun)
                {
                    kind_check = false;
                }
                break;

            //火属性
            case 201:
                if (add_target.attribute_attack_ != Attribute.Fire)
                {
                    kind_check = false;
                }
                break;

            //水属性
            case 202:
                if (add_target.attribute_attack_ != Attribute.Water)
                {
                    kind_check = false;
                }
                break;

            //風属性
            case 203:
                if (add_target.attribute_attack_ != Attribute.Wind)
                {
                    kind_check = false;
                }
                break;

            //光属性
            case 204:
                if (add_target.attribute_attack_ != Attribute.Shine)
                {
                    kind_check = false;
                }
                break;

            //闇属性
            case 205:
                if (add_target.attribute_attack_ != Attribute.Dark)
                {
                    kind_check = false;
                }
                break;

            //備考なし
            case 301:
                break;

            //自分
            case 401:
                // The casts to object force a reference comparison, so only the same
                // CharacterParam instance passes, not a different object with equal values.
                if ((object)add_target != (object)possession_character)
                {
                    kind_check = false;
                }
                break;

            // Unknown codes leave the flag true, so a target code with no case never blocks an
            // ability.
            default:
                break;
        }

        return kind_check;
    }

    //特性発動条件判定
    private bool CheckAbilityTriggerType(BattleParam.CharacterParam in_param, DictionaryAbility in_ability)
    {
        // このターンに発動するかどうかのフラグ
        bool is_execute = true;

        // Every trigger must pass. The flag starts true, a failing trigger clears it and nothing
        // sets it back, so an ability with no triggers always fires and one failure vetoes all the
        // others.
        foreach (TriggerData trig in in_ability.trigger)
        {
            // 条件を満たさなければfalse
            switch (trig.type)
            {
                // Codes 0 and 1 accept unconditionally.
                case 0:

                    break;
                case 1:

                    break;
                case 101:
                    // hp_rate_ must be strictly below the trigger value, and equality fails. For
                    // example, a value of 50 passes at 49 and fails at 50.
                    if (in_param.hp_rate_ < trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 102:
                    // Strictly above; equality fails here as well.
                    if (in_param.hp_rate_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 103:
                    // Codes 103 to 106 compare this controller's counters, not anything in
                    // in_param. After Init they are 0, and a trigger value of 0 fails because 0 >
                    // 0 is false.
                    if (player_count_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 104:
                    if (dead_player_count_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 105:
                    if (enemy_count_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 106:
                    if (dead_enemy_count_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 201:
                    {
                        // action_count_ is read from the parameter passed in, which is the
                        // receiver in the per-turn pass.
                        int action_count = in_param.ability_basic_param.action_count_;

                        // Fires on every positive multiple of the trigger value. With value 3,
                        // action counts 3, 6 and 9 pass, and 0, 1, 2 and 4 fail. The count > 0
                        // test keeps 0 from passing through 0 % n == 0, and a trigger value of 0
                        // throws DivideByZeroException once the count is positive.
                        if (action_count > 0 && action_count % trig.value == 0)
                        {
                        }
                        else
                        {
                            is_execute = false;
                        }
                    }
                    break;
                case 202:
                    // Passes once damage_count_ is strictly above the value and keeps passing
                    // after that, unlike 203, which passes only on exact multiples.
                    if (in_param.ability_basic_param.damage_count_ > trig.value)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 203:
                    {
                        int damage_count = in_param.ability_basic_param.damage_count_;
                        // Same multiple rule as 201, applied to the damage count. With value 2,
                        // counts 2, 4 and 6 pass.
                        if (damage_count > 0 && damage_count % trig.value == 0)
                        {
                        }
                        else
                        {
                            is_execute = false;
                        }
                    }
                    break;
                case 204:
                    // Codes 204, 207 and 208 always fail here. Code 208 is the trigger
                    // CheckAbilityTriggerBattle accepts, so such abilities run only through
                    // AbilityParamBattle.
                    is_execute = false;
                    break;
                case 205:
                    // Uses the battle-wide total instead of the current count. With value 2, the
                    // trigger passes when the total is 2, 4 and so on, and not at 0, 1 or 3.
                    if (total_dead_player_count_ > 0 && total_dead_player_count_ % trig.value == 0)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 206:
                    // Same multiple rule on the enemy total. A trigger value of 0 with a positive
                    // total throws DivideByZeroException.
                    if (total_dead_enemy_count_ > 0 && total_dead_enemy_count_ % trig.value == 0)
                    {
                    }
                    else
                    {
                        is_execute = false;
                    }
                    break;
                case 207:
                    is_execute = false;
                    break;
                case 208:
                    is_execute = false;
                    break;
                // Unknown codes leave the flag unchanged, so they neither block nor enable an
                // ability.
                default:
                    break;
            }
        }
        return is_execute;
    }

	//戦闘中発動特性
    private bool CheckAbilityTriggerBattle(BattleParam.CharacterParam in_param, DictionaryAbility in_ability)
    {
        // このターンに発動するかどうかのフラグ
        bool is_execute = false;

        // The reverse of CheckAbilityTriggerType: the flag starts false and only a trigger of type
        // 208 sets it. One 208 anywhere in the list is enough, all other codes are ignored, and an
        // ability with no triggers never fires here.
        foreach (TriggerData trig in in_ability.trigger)
        {
            switch (trig.type)
            {
                case 208:
                    is_execute = true;
                    break;
            }
        }
        return is_execute;
    }

    //確率
    private bool AbilityRate(AbilityData ability_data)
    {
        // A rate of 0 or less skips the roll and always succeeds.
        bool state_change_flag = true;
        if (ability_data.rate > 0)
        {
            // Random.Range with int arguments excludes the upper bound, giving an integer from 0
            // to 99.
            int temp = UnityEngine.Random.Range(0, 100);
            // Fails when rate <= roll, so success needs roll < rate. A rate of 30 succeeds on the
            // 30 rolls from 0 to 29, which is 30 percent, and a rate of 100 or more always
            // succeeds.
            if (ability_data.rate <= temp)
            {
                state_change_flag = false;
            }
        }

        return state_change_flag;
    }

    // 状態異常の計算
    public void CalcAbilityTurn(CharacterControl in_character_control, List<CharacterControl> in_character_list)
    {
        // Forwards to AbilityParamTurn, which recomputes in_character_control's per-turn values
        // from scratch using the abilities of every character in in_character_list.
        AbilityParamTurn(in_character_control, in_character_list);
    }

    // 特性を調べて値を変更.状態異常
    private void AbilityParamTurn(CharacterControl in_character_control, List<CharacterControl> in_character_list)
    {
        //特性を見分ける為の基礎値|0から始まる。
        int character_target_loop = 0;

        //特性内容を見分ける為の基礎値|0から始まる。
        int ability_data_loop = 0;

        //特性を参照して数値をリセットしています。
        ResetAbilityParamTurn(in_character_control.CharaParam);

        // character_target_loop counts the source character's abilities and indexes that same
        // character's ability_lvup_param_list.
        foreach (var character in in_character_list)
        {
            //特性を参照
            foreach (var ability in character.CharaParam.ability_list)
            {
                //特性を対象としているか判定
                bool execution_flag = true;
                // The owner is character and the receiver is in_character_control. Every target
                // code is checked against the receiver, with character as owner, so code 401
                // limits an ability to its own holder.
                foreach (var ability_target in ability.target_list)
                {
                    if (!CheckAbilityTargetType(in_character_control.CharaParam, character.CharaParam, ability_target))
                        execution_flag = false;
                }

                //判定に通ったら特性の内容を参照
                foreach (var ability_data in ability.ability_list)
                {
                    //特性の発動条件判定
                    if (CheckAbilityTriggerType(in_character_control.CharaParam,ability))
                    {
                        // The trigger is tested against the receiver's parameters, not the
                        // owner's, so an hp_rate_ or action-count trigger follows whoever is being
                        // updated. The target flag is computed once per ability; the trigger is
                        // tested for each entry.
                        if (execution_flag)
                        {
                            // Turn and power take the growth bonus for this slot. It is read from
                            // the owning character's level-up list.
                            SetAbilityParamTurn(ability_data, character.CharaParam.ability_lvup_param_list[character_target_loop].auto_skill_condition_turn[ability_data_loop], character.CharaParam.ability_lvup_param_list[character_target_loop].auto_skill_condition_power[ability_data_loop], in_character_control.CharaParam, in_character_control);
                            // Unlike the battle and quest labels, this label has no trailing
                            // newline.
                            AbilityKindLog(ability, ability_data, "AbilityParamTurn");
                        }
                    }

                    //次の参照
                    ability_data_loop++;
                }

                //ターゲットが変わったら0
                ability_data_loop = 0;

                // Incremented even when the ability was filtered out, so the index always matches
                // the ability's position in the owner's list.
                character_target_loop++;
            }

            character_target_loop = 0;
        }
    }

    //特性を参照して数値をリセットしています。
    private void ResetAbilityParamTurn(BattleParam.CharacterParam in_param)
    {
        // Clears exactly the fields SetAbilityParamTurn writes: nine basic fields, 33 condition
        // slots and attribute slots 1 to 5. Fields it never writes keep their values, including
        // guard_rate_, penetration_, drop_coin, drop_stone, condition slot 0 and attribute slot 0.
        BattleParam.ConditionResistParameter condition_resist = in_param.ability_basic_param.condition_resist_parameter;
        BattleParam.AttributeResistParameter attribute_resist = in_param.ability_basic_param.attribute_resist_parameter;
        //基本性能
        in_param.ability_basic_param.max_hp_        = 0;
        // These basic fields also hold SetAbilityParam's pre-battle totals, so this reset discards
        // those totals from ability_basic_param as well.
        in_param.ability_basic_param.attack_        = 0;
        in_param.ability_basic_param.defense_       = 0;
        in_param.ability_basic_param.speed_         = 0;
        in_param.ability_basic_param.critical_rate_ = 0;
        in_param.ability_basic_param.critical_power_ = 0;
        in_param.ability_basic_param.wait_time_ = 0;
        in_param.ability_basic_param.recovery_ = 0;
        in_param.ability_basic_param.condition_ = 0;
        //デバフ
        condition_resist.condition_resist[3] = 0;   //攻撃力減少耐性
        condition_resist.condition_resist[5] = 0;   //防御力減少耐性
        condition_resist.condition_resist[7] = 0;   //スロウ耐性
        condition_resist.condition_resist[9] = 0;   //会心率減少耐性
        condition_resist.condition_resist[11] = 0;  //会心威力減少耐性
        condition_resist.condition_resist[13] = 0;  //与ダメージ減少耐性
        condition_resist.condition_resist[14] = 0;  //被ダメージ増加耐性
        condition_resist.condition_resist[16] = 0;  //被クリティカル率増加耐性
        condition_resist.condition_resist[18] = 0;  //ミス増加耐性
        condition_resist.condition_resist[22] = 0;  //ガード無効耐性
        condition_resist.condition_resist[25] = 0;  //回復無効耐性
        condition_resist.condition_resist[27] = 0;  //蘇生無効耐性
        condition_resist.condition_resist[28] = 0;  //弱体化耐性
        condition_resist.condition_resist[29] = 0;  //バフ追加無効耐性
        condition_resist.condition_resist[31] = 0;  //WT増加耐性
        condition_resist.condition_resist[33] = 0;  //毒耐性
        condition_resist.condition_resist[34] = 0;  //火傷耐性
        condition_resist.condition_resist[35] = 0;  //爆弾耐性
        condition_resist.condition_resist[36] = 0;  //即死耐性
        condition_resist.condition_resist[37] = 0;  //死のカウントダウン耐性
        condition_resist.condition_resist[40] = 0;  //挑発耐性
        condition_resist.condition_resist[41] = 0;  //沈黙耐性
        condition_resist.condition_resist[42] = 0;  //混乱耐性
        condition_resist.condition_resist[43] = 0;  //魅了耐性
        condition_resist.condition_resist[44] = 0;  //スタン耐性
        condition_resist.condition_resist[45] = 0;  //睡眠耐性
        condition_resist.condition_resist[46] = 0;  //呪い耐性
        condition_resist.condition_resist[47] = 0;  //凍結耐性
        condition_resist.condition_resist[48] = 0;  //オートスキル無効耐性
        condition_resist.condition_resist[49] = 0;  //バフ奪取耐性
        condition_resist.condition_resist[50] = 0;  //デバフなすりつけ耐性
        condition_resist.condition_resist[51] = 0;  //爆弾即起動耐性
        condition_resist.condition_resist[55] = 0;  //全てのデバフの耐性

        //属性耐性
        attribute_resist.Attribute_resist[1] = 0;
        attribute_resist.Attribute_resist[2] = 0;
        attribute_resist.Attribute_resist[3] = 0;
        attribute_resist.Attribute_resist[4] = 0;
        attribute_resist.Attribute_resist[5] = 0;
    }

    //特性の製作
    private void SetAbilityParamTurn(AbilityData ability_data, int lvup_param_turn, int lvup_param_power, BattleParam.CharacterParam in_param, CharacterControl in_character_control)
    {
        BattleParam.ConditionResistParameter condition_resist = in_param.ability_basic_param.condition_resist_parameter;
        BattleParam.AttributeResistParameter attribute_resist = in_param.ability_basic_param.attribute_resist_parameter;
        // Turn and power combine the base with the slot's growth bonus, as in the battle path.
        // Stat and resistance kinds use power too, so growth bonuses raise them as well.
        int turn = ability_data.turn + lvup_param_turn;
        int power = ability_data.value + lvup_param_power;
        // switch文
        switch (ability_data.kind)
        {
            // 最大HP増加
            case 10001:
                // Most stat and resistance kinds assign with =, so when several sources hit the
                // same field the last one processed wins. Two 10002 entries of 10 then 15 leave
                // attack_ at 15, not 25. Processing follows in_character_list order, then each
                // owner's ability_list order.
                in_param.ability_basic_param.max_hp_ = power;
                break;

            // 攻撃力増加
            case 10002:
                in_param.ability_basic_param.attack_ = power;
                break;

            // 防御力増加
            case 10003:
                in_param.ability_basic_param.defense_ = power;
                break;

            // 素早さ増加
            case 10004:
                in_param.ability_basic_param.speed_ = power;
                break;

            // 会心率増加
            case 10005:
                in_param.ability_basic_param.critical_rate_ = power;
                break;

            // 会心威力増加
            case 10006:
                in_param.ability_basic_param.critical_power_ = power;
                break;

            // ミス
            case 60301:
                if (AbilityRate(ability_data))
                {
                    // Rate-gated buff kinds work exactly as in SetAbilityParamBattle, rolling
                    // AbilityRate on each call.
                    AddBuff(ConditionKind.kATTACK_DAMAGE_INVALID, turn, power, in_character_control); // enum of Condition_Mark
                }
                break;

            // ダメージ無効
            case 60302:
                AddBuff(ConditionKind.kDEFENSE_DAMAGE_INVALID, turn, power, in_character_control);
                break;

            // シールド
            case 60303:
                AddBuff(ConditionKind.kSHIELD, turn, power, in_character_control);
                break;

            // 確実ガード
            case 60304:
                AddBuff(ConditionKind.kGUARD_ALWAYS, turn, power, in_character_control);
                break;

            // 確実ガード無効
            case 60305:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kGUARD_IMPOSSIBLE, turn, power, in_character_control); // enum of Condition_Mark
                }
                break;

            // 根性
            case 60306:
                AddBuff(ConditionKind.kGUTS, turn, power, in_character_control);
                break;

            // 攻撃力累積増加
            case 20001:
                // The 2000x kinds add with +=, so they stack with each other and with a 10002
                // processed earlier. A 10002 of 10 then a 20001 of 5 gives 15. A 20001 first and a
                // 10002 after gives 10, because the assignment overwrites.
                in_param.ability_basic_param.attack_ += power;
                break;

            // 防御力累積増加
            case 20002:
                in_param.ability_basic_param.defense_ += power;
                break;

            // 素早さ累積増加
            case 20003:
                in_param.ability_basic_param.speed_ += power;
                break;

            // 会心率累積増加
            case 20004:
                in_param.ability_basic_param.critical_rate_ += power;
                break;

            // 会心威力累積増加
            case 20005:
                in_param.ability_basic_param.critical_power_ += power;
                break;

            // 火属性ダメージ減少
            case 40001:
                // Attribute kinds 40001 to 40005 write slots 1 to 5 directly. This path never
                // writes slot 0.
                attribute_resist.Attribute_resist[1] = power;
                break;

            // 水属性ダメージ減少
            case 40002:
                attribute_resist.Attribute_resist[2] = power;
                break;

            // 風属性ダメージ減少
            case 40003:
                attribute_resist.Attribute_resist[3] = power;
                break;

            // 光属性ダメージ減少
            case 40004:
                attribute_resist.Attribute_resist[4] = power;
                break;

            // 闇属性ダメージ減少
            case 40005:
                attribute_resist.Attribute_resist[5] = power;
                break;

            // デバフ毒耐性増加
            case 50701:
                // Resistance kinds write fixed slots by index, and each slot is also cleared in
                // ResetAbilityParamTurn. A new resistance kind must be added to both lists, or its
                // value will carry over between turns.
                condition_resist.condition_resist[33] = power;
                break;

            // デバフ火傷耐性増加
            case 50702:
                condition_resist.condition_resist[34] = power;
                break;

            // デバフ爆弾耐性増加
            case 50703:
                condition_resist.condition_resist[35] = power;
                break;

            // デバフ即死耐性増加
            case 50704:
                condition_resist.condition_resist[36] = power;
                break;

            // デバフ死のカウントダウン耐性増加
            case 50705:
                condition_resist.condition_resist[37] = power;
                break;

            // デバフ挑発耐性増加
            case 50801:
                condition_resist.condition_resist[40] = power;
                break;

            // デバフ沈黙耐性増加
            case 50802:
                condition_resist.condition_resist[41] = power;
                break;

            // デバフ混乱耐性増加
            case 50803:
                condition_resist.condition_resist[42] = power;
                break;

            // デバフ魅了耐性増加
            case 50804:
                condition_resist.condition_resist[43] = power;
                break;

            // デバフスタン耐性増加
            case 50901:
                condition_resist.condition_resist[44] = power;
                break;

            // デバフ睡眠耐性増加
            case 50902:
                condition_resist.condition_resist[45] = power;
                break;

            // デバフ呪い耐性増加
            case 50903:
                condition_resist.condition_resist[46] = power;
                break;

            // デバフ凍結耐性増加
            case 50904:
                condition_resist.condition_resist[47] = power;
                break;

            // 自動回復付与
            case 60401:
                AddBuff(ConditionKind.kAUTO_HEALING, turn, power, in_character_control);
                break;

            // 回復無効付与
            case 60402:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kHEALING_INVALID, turn, power, in_character_control); // enum of Condition_Mark
                }
                break;

            // l%回復の復活付与
            case 60403:
                AddBuff(ConditionKind.kREVIVAL_RESERVE, turn, power, in_character_control);
                break;

            // 蘇生無効付与
            case 60404:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kREVIVAL_INVALID, turn, power, in_character_control); // enum of Condition_Mark
                }
                break;

            // 挑発付与
            case 60801:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kPROVOCATION, turn, power, in_character_control);
                }
                break;

            // 沈黙付与
            case 60802:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSILENCE, turn, power, in_character_control);
                }
                break;

            // 混乱付与
            case 60803:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCONFUSION, turn, power, in_character_control);
                }
                break;

            // 魅了付与
            case 60804:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCHARM, turn, power, in_character_control);
                }
                break;

            // スタン付与
            case 60901:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSTUN, turn, power, in_character_control);
                }
                break;

            // 睡眠付与
            case 60902:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSLEEP, turn, power, in_character_control);
                }
                break;

            // 呪い付与
            case 60903:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCURSE, turn, power, in_character_control);
                }
                break;

            // 凍結付与
            case 60904:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kFREEZE, turn, power, in_character_control);
                }
                break;

            // 毒付与
            case 60701:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kPOISON, turn, power, in_character_control);
                }
                break;

            // 火傷付与
            case 60702:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBURN, turn, power, in_character_control);
                }
                break;

            // 爆弾付与
            case 60703:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBOMB, turn, power, in_character_control);
                }
                break;

            // 死のカウントダウン付与
            case 60705:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEAD, turn, power, in_character_control);
                }
                break;

            // 回復無効耐性
            case 50402:
                condition_resist.condition_resist[25] = power;
                break;

            // 蘇生無効耐性
            case 50404:
                condition_resist.condition_resist[27] = power;
                break;

            // 弱体化
            case 60501:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kWEAKENING, turn, power, in_character_control);
                }
                break;

            // バフ追加無効付与
            case 60502:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kBUFF_INVALID, turn, power, in_character_control);
                }
                break;

            // デバフ無効付与
            case 60503:
                AddBuff(ConditionKind.kDEBUFF_INVALID, turn, power, in_character_control);
                break;

            // 弱体化耐性
            case 50501:
                condition_resist.condition_resist[28] = power;
                break;

            // バフ追加無効耐性
            case 50502:
                condition_resist.condition_resist[29] = power;
                break;

            // バフ奪取耐性
            case 51101:
                condition_resist.condition_resist[49] = power;
                break;

            // デバフなすりつけ耐性
            case 51102:
                condition_resist.condition_resist[50] = power;
                break;

            // 攻撃力増加
            case 60111:
                AddBuff(ConditionKind.kATTACK_UP, turn, power, in_character_control);
                break;

            // 攻撃力減少
            case 60112:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kATTACK_DOWN, turn, power, in_character_control);
                }
                break;

            // 防御力増加
            case 60121:
                AddBuff(ConditionKind.kDEFENSE_UP, turn, power, in_character_control);
                break;

            // 防御力減少
            case 60122:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_DOWN, turn, power, in_character_control);
                }
                break;

            // 素早さ増加
            case 60131:
                AddBuff(ConditionKind.kSPEED_UP, turn, power, in_character_control);
                break;

            // 素早さ減少
            case 60132:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kSPEED_DOWN, turn, power, in_character_control);
                }
                break;

            // 会心率増加
            case 60141:
                AddBuff(ConditionKind.kCRITICAL_RATE_UP, turn, power, in_character_control);
                break;

            // 会心率減少
            case 60142:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCRITICAL_RATE_DOWN, turn, power, in_character_control);
                }
                break;

            // 会心威力増加
            case 60151:
                AddBuff(ConditionKind.kCRITICAL_POWER_UP, turn, power, in_character_control);
                break;

            // 会心威力減少
            case 60152:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kCRITICAL_POWER_DOWN, turn, power, in_character_control);
                }
                break;

            // 与ダメージ増加
            case 60211:
                AddBuff(ConditionKind.kATTACK_DAMAGE_UP, turn, power, in_character_control);
                break;

            // 与ダメージ減少
            case 60212:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kATTACK_DAMAGE_DOWN, turn, power, in_character_control);
                }
                break;

            // 被ダメージ減少
            case 60221:
                AddBuff(ConditionKind.kDEFENSE_DAMAGE_DOWN, turn, power, in_character_control);
                break;

            // 被ダメージ増加
            case 60222:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_DAMAGE_UP, turn, power, in_character_control);
                }
                break;

            // 被クリティカル率減少
            case 60231:
                AddBuff(ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN, turn, power, in_character_control);
                break;

            // 被クリティカル率増加
            case 60232:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kDEFENSE_CRITICAL_RATE_UP, turn, power, in_character_control);
                }
                break;

            // 回復量増加
            case 70001:
                // Recovery and condition-success kinds also overwrite rather than add, so only the
                // last matching source counts.
                in_param.ability_basic_param.recovery_ = power;
                break;

            // 状態変化成功率アップ
            case 70002:
                in_param.ability_basic_param.condition_ = power;
                break;

            // WT減少
            case 30001:
                // WT reduction accumulates with +=, like the 2000x kinds, starting from the 0 that
                // ResetAbilityParamTurn leaves.
                in_param.ability_basic_param.wait_time_ += power;
                break;

            // 反撃付与
            case 60706:
                AddBuff(ConditionKind.kCOUNTER_ATTACK, turn, power, in_character_control);
                break;

            // ダメージ反射付与
            case 60707:
                AddBuff(ConditionKind.kREFLECT_DAMAGE, turn, power, in_character_control);
                break;

            // 攻撃力減少耐性
            case 50112:
                condition_resist.condition_resist[3] = power;
                break;

            // 防御力減少耐性
            case 50122:
                condition_resist.condition_resist[5] = power;
                break;

            // 素早さ減少耐性
            case 50132:
                condition_resist.condition_resist[7] = power;
                break;

            // 会心率減少耐性
            case 50142:
                condition_resist.condition_resist[9] = power;
                break;

            // 会心威力減少耐性
            case 50152:
                condition_resist.condition_resist[11] = power;
                break;

            // 与ダメージ減少耐性
            case 50212:
                condition_resist.condition_resist[13] = power;
                break;

            // 被ダメージ増加耐性
            case 50221:
                condition_resist.condition_resist[14] = power;
                break;

            // 被クリティカル率増加耐性
            case 50231:
                condition_resist.condition_resist[16] = power;
                break;

            // ミス増加耐性
            case 50301:
                condition_resist.condition_resist[18] = power;
                break;

            // ガード無効耐性
            case 50305:
                condition_resist.condition_resist[22] = power;
                break;

            // WT増加耐性
            case 50601:
                condition_resist.condition_resist[31] = power;
                break;

            // オートスキル無効耐性
            case 51001:
                condition_resist.condition_resist[48] = power;
                break;

            // オートスキル無効
            case 61001:
                if (AbilityRate(ability_data))
                {
                    AddBuff(ConditionKind.kAUTOSKILL_INVALID, turn, power, in_character_control);
                }
                break;

            // 爆弾即起動耐性
            case 51201:
                condition_resist.condition_resist[51] = power;
                break;

            // 状態変化耐性
            case 59902:
                condition_resist.condition_resist[55] = power;
                break;
            // Kinds with no case, including the quest drop kinds 80001 and 80002, do nothing on
            // the per-turn path.
            default:
                break;
        }

    }
}
