/*
 * Computes a skill's base damage from an attacker and a target, reading two tuning values from the
 * dictionary data on every call. GetBasicDamage fills up to three weighted slots, one for each
 * SkillParam entry of the selected skill. Each slot is valued by get_parameter, which sums one
 * stat over the characters that get_target_character picks for that entry. The slots build an
 * attack figure, which is divided by a defence figure, truncated and floored at 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicDamageCalculation : MonoBehaviour {

  /// <summary>
  /// Returns the truncated ratio of attack to defence, and never less than 1. For example, take
  /// magic number a as 750 and b as 100, with slot 0 at 1000 and correction 100 and no other slots.
  /// Attack is then 1000 × 1 × 750 = 750000. A target defence of 200 at defence correction 100
  /// gives 200 + 750 = 950, so damage is 789.
  /// </summary>
  public int GetBasicDamage(CharacterControl action_character, CharacterControl target_character) {
    int damage = 0;

    DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
    float basic_magic_number_a = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_1).magic_namber_num;
    float basic_magic_number_b = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_2).magic_namber_num;

    float[] parameter = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    float[] attack_correction = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    int skill_param_num = action_character.SelectSkill.SkillParam.Count;
    // Slots past the skill's own entries get value 0 and correction 100, so they add nothing to
    // the sum and leave the slot 2 multiplier at 1.
    for (int i = 0; i < Constant.kSKILL_POWER_PARAMETER_NUM; i++) {
      if (i < skill_param_num) {
        parameter[i] = get_parameter (action_character, target_character, i);
        attack_correction [i] = action_character.SelectSkill.SkillParam [i].player_attack_correction_;
      } else {
        parameter [i] = Constant.NUMBER_0;
        attack_correction [i] = Constant.NUMBER_100;
      }
     
    }

    // Slots 0 and 1 add as percentage-weighted values, while slot 2 scales their sum by 1 + value
    // × correction / 10000; a value of 50 at correction 100 gives 1.5. The formula reads indices 0
    // to 2, so kSKILL_POWER_PARAMETER_NUM must be at least 3.
    float attack = (parameter[0] * (attack_correction[0] / Constant.NUMBER_100) + (parameter [1] * (attack_correction [1] / Constant.NUMBER_100)))
      * (Constant.NUMBER_1 + (parameter [2] * (attack_correction [2] / Constant.NUMBER_10000)))
      * basic_magic_number_a;

    // Magic number a is added here and also multiplies attack, so a zero defence term still leaves
    // a divisor of a, and a sets how much defence matters relative to it.
    float deffence = ((target_character.CharaParam.defense_ * (action_character.SelectSkill.EnemyDefenceCorrection / Constant.NUMBER_100)) * (basic_magic_number_b / Constant.NUMBER_100)) + basic_magic_number_a;

    damage = (int)(attack / deffence);
    // Truncation can give 0, or less for negative inputs, and both are raised to 1.
    if (damage <= Constant.NUMBER_0) {
      damage = Constant.NUMBER_1;
    }
    return damage;
  }

  /// <summary>
  /// Sums the stat named by the entry's player_attack_kind_ over every character in that entry's
  /// target list. kWAITTIME_Turn instead takes the battle-wide total wait time, whatever the
  /// targets are.
  /// </summary>
  private float get_parameter(CharacterControl action_character, CharacterControl target_character, int skill_param_num) {
    int point = Constant.NUMBER_0;

    BattleParam.SkillPowerParameterBase param_base = action_character.SelectSkill.SkillParam [skill_param_num];
    List<CharacterControl> target_list = get_target_character(action_character, target_character, param_base.target_);
    switch (param_base.player_attack_kind_) {
    case COMMAND_SKILL_PARAMETER.kMAX_HP:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].CharaParam.max_hp_;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kHP:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].CharaParam.hp_;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kHP_DECREMENT:
      for (int i = 0; i < target_list.Count; i++) {
        // This is missing HP per character, so a character at 700 of 1000 HP adds 300.
        int difference = target_list [i].CharaParam.max_hp_ - target_list [i].CharaParam.hp_;
        point += difference;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kATTACK:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].CharaParam.attack_;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kDEFENSE:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].CharaParam.defense_;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kSPEED:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].CharaParam.speed_;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kWAITIME:
      for (int i = 0; i < target_list.Count; i++) {
        point += target_list [i].order_control.wait_time;
      }
      break;
    case COMMAND_SKILL_PARAMETER.kWAITTIME_Turn:
      point = action_character.GetManager.battle_main.battle_system_control.battle_result_controller.total_wait_time;
      break;
    case COMMAND_SKILL_PARAMETER.kBEFORE_ORDER:// 順序順位(before)
      break;
    case COMMAND_SKILL_PARAMETER.kAFTER_ORDER:	// 順序順位(after)
      break;
    case COMMAND_SKILL_PARAMETER.kDEAD_COUNT:	// 戦闘不能数
      break;
    case COMMAND_SKILL_PARAMETER.kALIVE_COUNT:	// 味方の生き数
      break;
    }

    return point;
  }

  /// <summary>
  /// Builds a new list, so callers never hold the manager's own player_list or enemy_list. A
  /// side-based target gives an empty list when the acting character is neither player nor enemy,
  /// and so does an unhandled target value; either way get_parameter then sums to 0.
  /// </summary>
  private List<CharacterControl> get_target_character(CharacterControl action_character, CharacterControl target_character, COMMAND_SKILL_PARAMETER_TARGET target) {
    List<CharacterControl> target_list = new List<CharacterControl>();
    CharacterSimpleKind target_kind = CharacterSimpleKind.kNone;
    List<CharacterControl> current_list = new List<CharacterControl>();
    switch (target) {
    case COMMAND_SKILL_PARAMETER_TARGET.Myself:
      {// 自分のみ
        target_list.Add(action_character);
        break;
      }
    case COMMAND_SKILL_PARAMETER_TARGET.Target:
      {// 行動対象
        target_list.Add(target_character);
        break;
      }
    case COMMAND_SKILL_PARAMETER_TARGET.CurrentSide:
      {// 自分と同じ種別
        target_kind = action_character.SimpleKind();
        if (target_kind == CharacterSimpleKind.kPlayer) {
          current_list = action_character.GetManager.player_list;
        } else if (target_kind == CharacterSimpleKind.kEnemy) {
          current_list = action_character.GetManager.enemy_list;
        }
        for (int i = 0; i < current_list.Count; i++) {
          target_list.Add(current_list [i]);
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER_TARGET.DifferentSide:
      {// 自分と違う種別
        target_kind = action_character.SimpleKind();
        if (target_kind == CharacterSimpleKind.kPlayer) {
          current_list = action_character.GetManager.enemy_list;
        } else if (target_kind == CharacterSimpleKind.kEnemy) {
          current_list = action_character.GetManager.player_list;
        }
        for (int i = 0; i < current_list.Count; i++) {
          target_list.Add(current_list [i]);
        }
        break;
      }
    }

    return target_list;
  }
}
