/*
 * Supplies the separate factors of a damage roll. These are the base damage, with or without
 * cheering allies, plus multipliers for damage conditions, bad-status bonuses, weapon weakness,
 * attribute advantage and resistance, guard, critical hits and random scatter. Each multiplier is
 * 1 when its effect does not apply, so callers can multiply them onto the base. Guard and critical
 * each split into a roll (SetGuard, SetCritical) whose result feeds the matching Get method. Init
 * replaces the field defaults with magic number table values.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageCalculation : MonoBehaviour {

  // 魔法の定数
  private float basic_magic_number_a = 750f;
  private float basic_magic_number_b = 100f;

  // 属性定数
  private int DamageAttributeAdvantageRatio = 130;
  private int DamageAttributeDisadvantageRatio = 70;

  private float ScatterUpper = 125f;
  private float ScatterLower = 75f;

  // 格闘定数
  private int hit_coefficient = 2;

  /// <summary>
  /// Reads seven magic number table entries into the fields; until it runs, the literal defaults
  /// above are used.
  /// </summary>
  public void Init() {
    DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;

    basic_magic_number_a = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_1).magic_namber_num;
    basic_magic_number_b = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_2).magic_namber_num;
    DamageAttributeAdvantageRatio = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_3).magic_namber_num;
    DamageAttributeDisadvantageRatio = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_4).magic_namber_num;
    ScatterUpper = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_27).magic_namber_num;
    ScatterLower = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_28).magic_namber_num;
    hit_coefficient = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_57).magic_namber_num;
  }

  // 基礎ダメージの計算
  public float GetBasicDamage(CharacterControl action_character, CharacterControl target_character) {
    int damage = Constant.NUMBER_0;

    float[] parameter = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    float[] attack_correction = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    int skill_param_num = action_character.SelectSkill.SkillParam.Count;
    ReferenceParamCalculation reference_paramater_aluclation = GameSystem.instance.battle_calculation_system.reference_parameter_aluclation;
    for (int i = 0; i < Constant.kSKILL_POWER_PARAMETER_NUM; i++) {
      if (i < skill_param_num) {
        parameter[i] = reference_paramater_aluclation.get_parameter (action_character, target_character, action_character.SelectSkill.SkillParam [i]);
        attack_correction [i] = action_character.SelectSkill.SkillParam [i].player_attack_correction_;
      } else {
        parameter [i] = Constant.NUMBER_0;
        attack_correction [i] = Constant.NUMBER_100;
      }
    }

    // Slot 2 multiplies the first two slots: slot values 1000, 0 and 20, all at correction 100,
    // give attack = 1000 × 1.2 × a.
    float attack = (parameter[0] * (attack_correction[0] / Constant.NUMBER_100) + (parameter[1] * (attack_correction[1] / Constant.NUMBER_100)))
      * (Constant.NUMBER_1 + (parameter[2] * (attack_correction[2] / Constant.NUMBER_10000)))
      * basic_magic_number_a;

    float deffence = ((target_character.CharaParam.defense_ * (action_character.SelectSkill.EnemyDefenceCorrection / Constant.NUMBER_100)) * (basic_magic_number_b / Constant.NUMBER_100)) + basic_magic_number_a;

    damage = (int)(attack / deffence);
    if (damage <= Constant.NUMBER_0) {
      damage = Constant.NUMBER_1;
    }
    return damage;
  }

  //チアー考慮の基礎ダメージの計算
  public float GetBasicDamage(CharacterControl action_character, CharacterControl target_character, List<CharacterControl> cheer_character_list) {
    int damage = Constant.NUMBER_0;

    float[] parameter = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    float[] attack_correction = new float[Constant.kSKILL_POWER_PARAMETER_NUM];
    int skill_param_num = action_character.SelectSkill.SkillParam.Count;
    ReferenceParamCalculation reference_paramater_aluclation = GameSystem.instance.battle_calculation_system.reference_parameter_aluclation;
    for (int i = 0; i < Constant.kSKILL_POWER_PARAMETER_NUM; i++) {
      if (i < skill_param_num) {
        parameter[i] = reference_paramater_aluclation.get_parameter (action_character, target_character, action_character.SelectSkill.SkillParam [i]);
        attack_correction [i] = action_character.SelectSkill.SkillParam [i].player_attack_correction_;
      } else {
        parameter [i] = Constant.NUMBER_0;
        attack_correction [i] = Constant.NUMBER_100;
      }
    }

    // Padding slots beyond the skill's entries are skipped here, so they stay at 0.
    for (int i = 0; i < cheer_character_list.Count; i++) {
      for (int j = 0; j < Constant.kSKILL_POWER_PARAMETER_NUM; j++) {
        if (j < skill_param_num) {
          parameter[j] += reference_paramater_aluclation.get_parameter(cheer_character_list[i], target_character, action_character.SelectSkill.SkillParam [j]);
        }
      }
    }

    float attack = (parameter[0] * (attack_correction[0] / Constant.NUMBER_100) + (parameter[1] * (attack_correction[1] / Constant.NUMBER_100)))
      * (Constant.NUMBER_1 + (parameter[2] * (attack_correction[2] / Constant.NUMBER_10000)))
      * basic_magic_number_a;

    float deffence = ((target_character.CharaParam.defense_ * (action_character.SelectSkill.EnemyDefenceCorrection / Constant.NUMBER_100)) * (basic_magic_number_b / Constant.NUMBER_100)) + basic_magic_number_a;

    damage = (int)(attack / deffence);
    if (damage <= Constant.NUMBER_0) {
      damage = Constant.NUMBER_1;
    }
    return damage;
  }

  // 攻防アップの取得
  public float GetUpDown(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_0;
    ConditionManager condition_manager = action_character.GetManager.battle_main.battle_system_control.condition_manager_;
    float at_up = condition_manager.GetSumConditionPower(action_character.GetConditionList, ConditionKind.kATTACK_DAMAGE_UP);
    float at_down = condition_manager.GetSumConditionPower(action_character.GetConditionList, ConditionKind.kATTACK_DAMAGE_DOWN);
    float de_up = condition_manager.GetSumConditionPower(target_character.GetConditionList, ConditionKind.kDEFENSE_DAMAGE_UP);
    float de_down = condition_manager.GetSumConditionPower(target_character.GetConditionList, ConditionKind.kDEFENSE_DAMAGE_DOWN);
    result = (Constant.NUMBER_100 + ((at_up + de_up) - (at_down + de_down))) / Constant.NUMBER_100;
    return result;
  }

  // 状態異常追加の取得
  public float GetConditionPursuit(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_0;
    float add = Constant.NUMBER_0;
    List<BattleParam.ConditionParam> use_condition_kind = new List<BattleParam.ConditionParam>();
    for (int i = 0; i < action_character.SelectSkill.UseCnditionParam.Count; i++) {
      if (action_character.SelectSkill.UseCnditionParam[i].use_purpose == UsePurposeType.bad_status_effective) {
        use_condition_kind.Add(action_character.SelectSkill.UseCnditionParam[i]);
      }
    }
    for (int i = 0; i < use_condition_kind.Count; i++) {
      if (target_character.CheckCondition(use_condition_kind[i].condition_id)) {
        add += use_condition_kind[i].condition_power;
      }
    }
    result = (Constant.NUMBER_100 + add) / Constant.NUMBER_100;
    return result;
  }

  // 武器の取得
  public float GetWeapon(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_1;
    int def_rate = Constant.NUMBER_100;
    float add = Constant.NUMBER_0;
    for (int i = 0; i < action_character.CharaParam.attack_weakness.Count; i++) {
      for (int j = 0; j < target_character.CharaParam.weakness.Count; j++) {
        if (action_character.CharaParam.attack_weakness [i] == target_character.CharaParam.weakness [j].weaknes) {
          add += target_character.CharaParam.weakness [j].waknes_power; 
        }
      }
    }
    result = (def_rate + add) / Constant.NUMBER_100;
    return result;
  }

  /// <summary>The Attribute of a skill's AttributeType (Fire 2 is Attribute.Fire 1...; none is Attribute.Non).</summary>
  public static Attribute ToAttribute(AttributeType type) {
    if (type >= AttributeType.Fire && type <= AttributeType.Dark) {
      return (Attribute)((int)type - 1);
    }
    return Attribute.Non;
  }

  // 属性の取得
  public float GetAttribute(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_0;
    AttributeType action_attribute =  action_character.SelectSkill.attributeType;
    Attribute attacker_attribute = Attribute.Non;
    if (action_attribute == AttributeType.Attacker) {
      attacker_attribute = action_character.CharaParam.attribute_attack_;
    } else {
      // A skill's own attribute: AttributeType counts one above Attribute from Fire on (none and
      // no attribute are Attribute.Non).
      attacker_attribute = ToAttribute(action_attribute);
    }
    AttributeDetermination attribute_determination = new AttributeDetermination();
    AttributeAdvantage attribute_order = AttributeAdvantage.Apposition;
    attribute_order = attribute_determination.GetAdvantage(attacker_attribute, target_character.CharaParam.attribute_defense_);
    switch (attribute_order) {
    case AttributeAdvantage.Advantageous:
      result = DamageAttributeAdvantageRatio / 100f;
      break;
    case AttributeAdvantage.Disadvantage:
      result = DamageAttributeDisadvantageRatio / 100f;
      break;
    default:
      result = Constant.NUMBER_1;
      break;
    }
    return result;
  }

  // 属性の取得
  public float GetAttributeResistance(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_0;
    float def_rate = Constant.NUMBER_100;
    AttributeType action_attribute =  action_character.SelectSkill.attributeType;
    Attribute attacker_attribute = Attribute.Non;
    if (action_attribute == AttributeType.Attacker) {
      attacker_attribute = action_character.CharaParam.attribute_attack_;
    } else {
      attacker_attribute = ToAttribute(action_attribute);
    }
    float add = target_character.CharaParam.attribute_resist_parameter.Attribute_resist [(int)attacker_attribute];
    result = (def_rate - add) / Constant.NUMBER_100;
    return result;
  }

  // ガードの取得
  public bool SetGuard(CharacterControl action_character, CharacterControl target_character) {
    float result = Constant.NUMBER_0;
    // With the Guard_Always debug flag off, guard-impossible alone forces no guard and
    // guard-always alone forces a guard. Having both conditions, or neither, falls through to the
    // roll.
    if (!GameSystem.instance.debug_input_system.GetDebugFlag("[06]Guard_Always")) {
      if (target_character.CheckCondition (ConditionKind.kGUARD_IMPOSSIBLE) && !target_character.CheckCondition(ConditionKind.kGUARD_ALWAYS)) {
        return false;
      } else if (!target_character.CheckCondition (ConditionKind.kGUARD_IMPOSSIBLE) && target_character.CheckCondition(ConditionKind.kGUARD_ALWAYS)) {
        return true;
      }
    }
    // num runs from 1 to 100, and a guard happens when it is at most the guard rate minus the
    // skill's Guard value. A rate of 40 against 10 guards 30% of the time, and a difference of 0
    // or less never guards.
    int num = Random.Range(Constant.NUMBER_0, Constant.NUMBER_100);
    num++;

    result = target_character.CharaParam.guard_rate_ - action_character.SelectSkill.Guard;
    // The debug flag forces a guard by raising the threshold to 100.
    if (GameSystem.instance.debug_input_system.GetDebugFlag("[06]Guard_Always")) {
      result = Constant.NUMBER_100;
    }
    if (num <= result) {
      return true;
    }
    return false;
  }

  // 貫通の取得
  public float GetGuard(CharacterControl action_character, bool guard_flag) {
    // The factor is 1 when the hit is not guarded, otherwise the attacker's penetration as a
    // fraction, so penetration 20 gives 0.2.
    float result = Constant.NUMBER_0;
    if (!guard_flag) {
      result = Constant.NUMBER_1;
    } else {
      result = action_character.CharaParam.penetration_ / 100f;
    }
    return result;
  }

  // 会心の判定
  public bool SetCritical(CharacterControl action_character, CharacterControl target_character) {
    bool result = false;

    ConditionManager condition_manager = action_character.GetManager.battle_main.battle_system_control.condition_manager_;
    // The attacker's own critical buffs are already in critical_rate_ (SetBattleParameter); the
    // target adds how exposed it is to critical hits (its defence critical rate conditions).
    float crt_up = condition_manager.GetSumConditionPower(target_character.GetConditionList, ConditionKind.kDEFENSE_CRITICAL_RATE_UP);
    float crt_down = condition_manager.GetSumConditionPower(target_character.GetConditionList, ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN);

    // Critical chance is counted in points: attacker rate 10, plus target exposure up 15, minus
    // down 5, gives 20. The hit is critical when the 1 to 100 roll is 20 or less.
    float critical = (float)(action_character.CharaParam.critical_rate_ + crt_up - crt_down);
    if (GameSystem.instance.debug_input_system.GetDebugFlag("[05]Critical_Always")) {
      critical = (float)Constant.NUMBER_100;
    }
    int num = Random.Range(Constant.NUMBER_0, Constant.NUMBER_100);
    num++;
    if (num <= critical) {
      result = true;  
    } else {
      result = false;
    }
    return result; 
  }

  // 会心の取得
  public float GetCritical(CharacterControl action_character, bool critical_flag) {
    // The critical multiplier is critical power over 100, so 150 gives 1.5; it is 1 when there is
    // no critical.
    float result = Constant.NUMBER_0;
    if (!critical_flag) {
      result = Constant.NUMBER_1;
    } else {
      result = action_character.CharaParam.critical_power_ / 100f;
    }
    return result;
  }

  // 乱数値取得
  public float GetRandom(int hit_count) {
    float result = Constant.NUMBER_0;

    // Both scatter bounds rise with hit_count. With the defaults, 4 hits over a coefficient of 2
    // shift each bound by 2, giving a float between 0.77 and 1.27.
    float upper = (float)((float)(ScatterUpper + ((float)hit_count / (float)hit_coefficient)) / Constant.NUMBER_100);
    float lower = (float)((float)(ScatterLower + ((float)hit_count / (float)hit_coefficient)) / Constant.NUMBER_100);
    result = Random.Range(lower, upper);

    return result;
  }
}
