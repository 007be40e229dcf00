/*
 * Turns one skill power entry into a number by picking the characters it refers to, then summing a
 * stat, a timeline position or a side count over them. DamageCalculation and RecoveryCalculation
 * reach it through GameSystem's battle_calculation_system. The battle manager and timeline are
 * read from target_character, so that argument is needed even when the entry refers only to the
 * acting character.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReferenceParamCalculation : MonoBehaviour {

  /// <summary>
  /// The result is a whole number returned as a float, and an empty target list gives 0 for every
  /// summed kind.
  /// </summary>
  public float get_parameter(CharacterControl action_character, CharacterControl target_character, BattleParam.SkillPowerParameterBase param_base) {
    int point = Constant.NUMBER_0;

    List<CharacterControl> target_list = get_target_character(action_character, target_character, param_base.target_);
    BattleStateManager battle_state_manager = target_character.GetManager;
    TimeLineController time_line_controller = target_character.GetManager.battle_main.battle_system_control.time_line_controller;

    switch (param_base.player_attack_kind_) {
    case COMMAND_SKILL_PARAMETER.kMAX_HP:
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].CharaParam.max_hp_;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kHP:
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].CharaParam.hp_;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kHP_DECREMENT:   // 損失HP
      {
        for (int i = 0; i < target_list.Count; i++) {
          int difference = target_list [i].CharaParam.max_hp_ - target_list [i].CharaParam.hp_;
          point += difference;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kATTACK:		// 攻撃力
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].CharaParam.attack_;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kDEFENSE:		// 防御力
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].CharaParam.defense_;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kSPEED:		// 素早さ
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].CharaParam.speed_;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kWAITIME:		// 待機時間
      {
        for (int i = 0; i < target_list.Count; i++) {
          point += target_list [i].order_control.wait_time;
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kWAITTIME_Turn:		// サイクル時間
      {
        // This is the battle-wide total wait time, the same whatever the target list holds.
        point = battle_state_manager.battle_main.battle_system_control.battle_result_controller.total_wait_time;
        break;
      }
    case COMMAND_SKILL_PARAMETER.kBEFORE_ORDER:// 順序順位(before)
      {
        for (int i = 0; i < target_list.Count; i++) {
          // Adds the zero-based timeline index of each target, and a character with several order
          // entries adds each index. In a five-entry timeline with the target at index 1, this
          // gives 1.
          for (int j = 0; j < time_line_controller.order_control_list.Count; j++) {
            if (target_list [i] == time_line_controller.order_control_list [j].character_control) {
              point += j;
            }
          }
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kAFTER_ORDER:	// 順序順位(after)
      {
        for (int i = 0; i < target_list.Count; i++) {
          // Adds each target's zero-based position counted from the end of the timeline,
          // summed over all targets.
          for (int j = time_line_controller.order_control_list.Count - 1; j >= Constant.NUMBER_0; j--) {
            if (target_list [i] == time_line_controller.order_control_list [j].character_control) {
              // For the same five-entry timeline with the target at index 1, this gives 5 - 1 - 1
              // = 3.
              point += time_line_controller.order_control_list.Count - 1 - j;
            }
          }
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kDEAD_COUNT:	// 戦闘不能数
      {
        // Adds the dead count of each target's own side once per target. Three player targets with
        // two dead players give 6, and any non-player target counts against the enemy side.
        for (int i = 0; i < target_list.Count; i++) {
          if (target_list [i].SimpleKind() == CharacterSimpleKind.kPlayer) {
            point += battle_state_manager.dead_player_list.Count;
          } else {
            point += battle_state_manager.dead_enemy_list.Count;
          }
        }
        break;
      }
    case COMMAND_SKILL_PARAMETER.kALIVE_COUNT:	// 味方の生き数
      {
        // Follows the same per-target pattern as the dead count, using the size of player_list or
        // enemy_list.
        for (int i = 0; i < target_list.Count; i++) {
          if (target_list [i].SimpleKind() == CharacterSimpleKind.kPlayer) {
            point += battle_state_manager.player_list.Count;
          } else {
            point += battle_state_manager.enemy_list.Count;
          }
        }
        break;
      }
    }
    return point;
  }

  /// <summary>
  /// Myself means whoever is passed as action_character, which is the cheering character in
  /// DamageCalculation's cheer overload. Results are copied into a new list, and side-based targets
  /// give an empty list when that character is neither player nor enemy.
  /// </summary>
  private List<CharacterControl> get_target_character(CharacterControl action_character, CharacterControl target_character, COMMAND_SKILL_PARAMETER_TARGET target) {
    List<CharacterControl> result = new List<CharacterControl>();
    CharacterSimpleKind target_kind = CharacterSimpleKind.kNone;
    List<CharacterControl> current_list = new List<CharacterControl>();
    switch (target) {
    case COMMAND_SKILL_PARAMETER_TARGET.Myself:
      {// 自分のみ
        result.Add(action_character);
        break;
      }
    case COMMAND_SKILL_PARAMETER_TARGET.Target:
      {// 行動対象
        result.Add(target_character);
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
          result.Add(current_list [i]);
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
          result.Add(current_list [i]);
        }
        break;
      }
    }

    return result;
  }
}
