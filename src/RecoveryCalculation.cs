/*
 * Computes healed amounts for direct recovery, parameter-based recovery, automatic healing and
 * drain, each scaled by the target's ability recovery_ value and truncated. Every method returns 0
 * when the target has the healing-invalid condition.
 */
using UnityEngine;

public class RecoveryCalculation : MonoBehaviour {

  // 回復量の取得
  public int GetRecoveryHP(CharacterControl target, int recovery_point) {
    if (target.CheckCondition(ConditionKind.kHEALING_INVALID)) {
      return Constant.NUMBER_0;
    }
    float human_ability_param = target.CharaParam.ability_basic_param.recovery_;
    // Ability recovery adds percentage points on top of 100, so 200 points with recovery_ 10 heals
    // 220.
    int result = (int)(recovery_point * (Constant.NUMBER_100 + human_ability_param) / Constant.NUMBER_100);
    return result;
  }

  // 回復量の取得
  public int GetRecoveryHP(CharacterControl action_character, CharacterControl target_character, BattleParam.SkillPowerParameterBase param_target, int recovery_num) {
    if (target_character.CheckCondition(ConditionKind.kHEALING_INVALID)) {
      return Constant.NUMBER_0;
    }
    ReferenceParamCalculation reference_paramater_aluclation = GameSystem.instance.battle_calculation_system.reference_parameter_aluclation;
    float param = reference_paramater_aluclation.get_parameter(action_character, target_character, param_target);
    float human_ability_param = target_character.CharaParam.ability_basic_param.recovery_;
    // Here recovery_num is the whole percentage, not a bonus over 100: a referenced stat of 300 at
    // 50 with recovery_ 10 heals 180.
    int result = (int)(param * ((recovery_num + human_ability_param) / Constant.NUMBER_100));
    return result;
  }

  // 自動回復量の取得
  public int GetAutoRecoveryHP(CharacterControl target_character) {
    if (target_character.CheckCondition(ConditionKind.kHEALING_INVALID)) {
      return Constant.NUMBER_0;
    }
    float healing = Constant.NUMBER_0;
    ConditionManager condition_manager = target_character.GetManager.battle_main.battle_system_control.condition_manager_;
    healing = condition_manager.GetSumConditionPower(target_character.GetConditionList, ConditionKind.kAUTO_HEALING);
    float human_ability_param = target_character.CharaParam.ability_basic_param.recovery_;
    // Heals a share of max HP equal to the summed auto-healing power plus recovery_, for example
    // 1000 × (5 + 10) / 100 = 150.
    int result = (int)(target_character.CharaParam.max_hp_ * ((healing + human_ability_param) / Constant.NUMBER_100));
    return result;
  }

  // 吸収量の取得
  public int GeDrainHP(CharacterControl target_character, int Damage, int recovery_point) {
    if (target_character.CheckCondition(ConditionKind.kHEALING_INVALID)) {
      return Constant.NUMBER_0;
    }
    float human_ability_param = target_character.CharaParam.ability_basic_param.recovery_;
    // Drains a percentage of the damage dealt: 400 damage at 25 with recovery_ 5 gives 120.
    int result = (int)(Damage * ((recovery_point + human_ability_param) / Constant.NUMBER_100));
    return result;
  }
}
