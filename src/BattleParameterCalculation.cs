/*
 * Recomputes a character's battle stats from its base (memoria) values, ability values, arena
 * streak bonuses and current buff or debuff conditions, and writes the results into CharaParam.
 * Initialize must supply the ConditionManager before SetBattleParameter runs, because buff lookups
 * go through it whenever the character has the matching condition. HP, attack, defence and speed
 * scale the base by a summed percentage, while critical rate and power add flat points.
 * Resistances are copied or rebuilt from the ability values. GetArenaParameter is public and
 * returns the arena bonuses on their own.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleParameterCalculation : MonoBehaviour {
  [HideInInspector] public ConditionManager conditionManager;

  public void Initialize(ConditionManager condition_manager){
    conditionManager = condition_manager;
  }

  /// <summary>
  /// Each call overwrites the derived stats from their sources, so it can be repeated after
  /// conditions change without the modifiers stacking. Setting hp_set_flag also refills HP to the
  /// new maximum.
  /// </summary>
  public void SetBattleParameter(CharacterControl target, bool hp_set_flag = false) {
    BattleParam.CharacterParameterBase memoria_basic_param = target.CharaParam.memoria_basic_param;
    BattleParam.AbilityParameterBase ability_basic_param = target.CharaParam.ability_basic_param;
    BattleParam.EquipmentParam arena_param = GetArenaParameter(target);
    SetHp(target, memoria_basic_param.max_hp_, ability_basic_param.max_hp_, arena_param.max_hp_, hp_set_flag);
    SetAttack(target, memoria_basic_param.attack_, ability_basic_param.attack_, arena_param.attack_);
    SetDefense(target, memoria_basic_param.defense_, ability_basic_param.defense_, arena_param.defense_);
    SetSpeed(target, memoria_basic_param.speed_, ability_basic_param.speed_, arena_param.speed_);
    SetCriticalRate(target, memoria_basic_param.critical_rate_, ability_basic_param.critical_rate_, arena_param.critical_rate_);
    SetCriticalPower(target, memoria_basic_param.critical_power_, ability_basic_param.critical_power_, arena_param.critical_power_);
    SetPenetration(target, memoria_basic_param.penetration_);
    SetGuardRate(target, memoria_basic_param.guard_rate_);
    SetAttributeResistance(target, ability_basic_param.attribute_resist_parameter);
    SetConditionResistance(target, ability_basic_param.condition_resist_parameter);
  }

  // HPの設定
  private void SetHp(CharacterControl target, int basic, int auto_skill, int arena, bool hp_set_flag) {
    // Buffs do not touch max HP; only ability and arena percentages do, so a base of 1000 with 10
    // and 5 gives 1150. When hp_set_flag is false the current HP is left as it was, even if it now
    // exceeds the new maximum.
    target.CharaParam.max_hp_ = (int)(basic * ((100f + auto_skill + arena) / 100f));
    // 最大HPを参照して、HPを設定する
    if (hp_set_flag) {
      target.CharaParam.hp_ = target.CharaParam.max_hp_;
    }
  }

  // 攻撃力の設定
  private void SetAttack(CharacterControl target, int basic, int auto_skill, int arena) {
    int up = GetBuffPower(target, ConditionKind.kATTACK_UP);
    int down = GetBuffPower(target, ConditionKind.kATTACK_DOWN);
    // All modifiers are percentage points on one sum. A base of 200 with ability 10, buff 20,
    // arena 5 and debuff 15 gives 200 × 1.20 = 240. The sum is not clamped, so debuffs larger than
    // 100 plus the bonuses give zero or a negative attack.
    target.CharaParam.attack_ = (int)(basic * ((100f + auto_skill + up + arena - down) / 100f));
  }

  // 防御力の設定
  private void SetDefense(CharacterControl target, int basic, int auto_skill, int arena) {
    int up = GetBuffPower(target, ConditionKind.kDEFENSE_UP);
    int down = GetBuffPower(target, ConditionKind.kDEFENSE_DOWN);
    target.CharaParam.defense_ = (int)(basic * ((100f + auto_skill + up + arena - down) / 100f));
  }

  // 素早さの設定
  private void SetSpeed(CharacterControl target, int basic, int auto_skill, int arena) {
    int up = GetBuffPower(target, ConditionKind.kSPEED_UP);
    int down = GetBuffPower(target, ConditionKind.kSPEED_DOWN);
    target.CharaParam.speed_ = (int)(basic * ((100f + auto_skill + up + arena - down) / 100f));
  }

  // 会心率の設定
  private void SetCriticalRate(CharacterControl target, int basic, int auto_skill, int arena) {
    // バフ、デバフ値の取得
    int up = GetBuffPower(target, ConditionKind.kCRITICAL_RATE_UP);
    // Unlike the scaled stats, critical rate is a plain sum of points rather than a percentage of
    // the base: 5 + 10 + 3 + 0 - 2 gives 16.
    int down = GetBuffPower(target, ConditionKind.kCRITICAL_RATE_DOWN);
    // 会心発生率
    target.CharaParam.critical_rate_ = (int)(float)(basic + auto_skill + up + arena - down);
  }

  //会心威力
  private void SetCriticalPower(CharacterControl target, int basic, int auto_skill, int arena) {
    // バフ、デバフ値の取得
    int up = GetBuffPower(target, ConditionKind.kCRITICAL_POWER_UP);
    // Critical power is summed in the same flat way as critical rate.
    int down = GetBuffPower(target, ConditionKind.kCRITICAL_POWER_DOWN);
    // 会心威力
    target.CharaParam.critical_power_ = (int)(float)(basic + auto_skill + up + arena - down);
  }

  /// <summary>
  /// Returns 0 when the character lacks the condition, so conditionManager is consulted only for
  /// conditions that are present. Otherwise it returns the manager's summed power for that kind.
  /// </summary>
  private int GetBuffPower(CharacterControl target, ConditionKind kind) {
    int result = 0;
    // バフデバフ状態ならバフデバフ値を取得する。
    if (target.CheckCondition(kind)) {
      result = conditionManager.GetSumConditionPower(target.GetConditionList, kind);
    }
    return result;
  }

  // 貫通率の設定
  private void SetPenetration(CharacterControl target, int basic) {
    // Penetration and guard rate take only the base value, with no ability, arena or buff term.
    target.CharaParam.penetration_ = (int)(float)basic;
  }

  // ガード率の設定
  private void SetGuardRate(CharacterControl target, int basic) {
    target.CharaParam.guard_rate_ = (int)(float)basic;
  }

  // 属性抵抗の設定
  private void SetAttributeResistance(CharacterControl target, BattleParam.AttributeResistParameter auto_skill_param) {
    // Overwrites entries 0 to 5 with the ability values alone; no base or arena values are mixed
    // in.
    target.CharaParam.attribute_resist_parameter.Attribute_resist [0] = auto_skill_param.Attribute_resist [0];
    target.CharaParam.attribute_resist_parameter.Attribute_resist [1] = auto_skill_param.Attribute_resist [1];
    target.CharaParam.attribute_resist_parameter.Attribute_resist [2] = auto_skill_param.Attribute_resist [2];
    target.CharaParam.attribute_resist_parameter.Attribute_resist [3] = auto_skill_param.Attribute_resist [3];
    target.CharaParam.attribute_resist_parameter.Attribute_resist [4] = auto_skill_param.Attribute_resist [4];
    target.CharaParam.attribute_resist_parameter.Attribute_resist [5] = auto_skill_param.Attribute_resist [5];
  }

  // 状態異常抵抗力の設定
  private void SetConditionResistance(CharacterControl target, BattleParam.ConditionResistParameter auto_skill_param) {
    // The first 56 entries must be cleared first because the final loop adds with +=. Without the
    // clearing, each recomputation would stack the ability values again.
    for (int i = 0; i < 56; i++) {
      target.CharaParam.condition_resist_parameter.condition_resist [i] = 0;
    }
    // Bosses start at 999 in the seven listed entries, and ability values are then added on top.
    if (target.KIND == CharacterKind.kBoss) {
      int base_condition = 999;
      target.CharaParam.condition_resist_parameter.condition_resist [41] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [43] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [42] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [36] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [37] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [45] = base_condition;
      target.CharaParam.condition_resist_parameter.condition_resist [40] = base_condition;
    }
    for (int i = 0; i < 56; i++) {
      // Ability resistances are added to the zero or boss baseline, so a boss entry with ability
      // 10 ends at 1009.
      target.CharaParam.condition_resist_parameter.condition_resist [i] += auto_skill_param.condition_resist[i];
    }
  }

  //回復量の加算
  private void SetAddHealing(CharacterControl target, int auto_skill) {

  }

  //状態以上付与確率の上下%
  private void SetConditionChangerPower(CharacterControl target, int auto_skill) {

  }

  //スキル待機時間の短縮
  private void SetWaitTimeDecrease(CharacterControl target, int auto_skill) {

  }

  // アリーナ専用パラメータ取得
  public BattleParam.EquipmentParam GetArenaParameter(CharacterControl target) {
    // A fresh EquipmentParam is returned untouched when the arena bonus is off or the character is
    // an enemy, so enemies never receive streak bonuses.
    BattleParam.EquipmentParam arena_param = new BattleParam.EquipmentParam();
    DataSystem ds = GameSystem.instance.data_system;
    if (ds.arena_system.bonus_add_parameter == false
      || target.SimpleKind () == CharacterSimpleKind.kEnemy) {
      return arena_param;
    } else {
      int win_count = ds.arena_system.succession_win_count;
      // Bonuses are looked up by the current consecutive-win count.
      List<BonusParameter> bonus_param = ds.resources_data_system.GerArenaStatusBonusParamList(win_count);
      for (int i = 0; i < bonus_param.Count; i++) {
        // Each matching entry assigns rather than adds, so when two entries share a type the later
        // one wins. Types without a case are ignored.
        switch(bonus_param[i].type) {
          case CHARACTER_PARAMETER.kMAXHP :
            arena_param.max_hp_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kATTACK :
            arena_param.attack_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kDEFENSE :
            arena_param.defense_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kSPEED :
            arena_param.speed_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kPENETRATION :
            arena_param.penetration_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kGUARD_RATE :
            arena_param.guard_rate_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kCRITICAL_RATE :
            arena_param.critical_rate_ = bonus_param[i].num;
            break;
          case CHARACTER_PARAMETER.kCRITICAL_POWER :
            arena_param.critical_power_ = bonus_param[i].num;
            break;
        }
      }
      return arena_param;
    }
  }
}
