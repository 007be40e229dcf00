/*
 * Turns active conditions into numbers. Poison, burn and bomb damage are percentages of max HP,
 * blindness is a 50% roll, and a shield yields both its HP amount and the percentage a hit costs
 * it.
 */
using UnityEngine;

public class ConditionCalculation : MonoBehaviour {

  // 毒の計算取得
  public int GetPoisonDamage(CharacterControl target_character) {
    DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
    float num = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_13).magic_namber_num;
    // Takes a percentage of max HP from the magic number table and truncates it: 1000 max HP at 5
    // gives 50.
    return (int)(target_character.CharaParam.max_hp_ * (num / Constant.NUMBER_100));
  }

  // 火傷の計算取得
  public int GetBurnDamage(CharacterControl target_character) {
    DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
    float num = dictionary_data_system.GetMagicNumberDictionary(Constant.NUMBER_14).magic_namber_num;
    return (int)(target_character.CharaParam.max_hp_ * (num / Constant.NUMBER_100));
  }

  // 爆弾の計算取得
  public int GetBombDamage(CharacterControl target_character) {
    // The percentage is the Condition_Power of the first kBOMB entry.
    BattleParam.BuffParameter param = target_character.GetConditionList.Find (item=>item.Condition_Mark == ConditionKind.kBOMB);
    return (int)(target_character.CharaParam.max_hp_ * (param.Condition_Power / (float)Constant.NUMBER_100));
  }

  // 魂の再連の計算取得
  public int RecallDamage(CharacterControl target_character) {
    return Constant.NUMBER_1;    // 暫定
  }

  // 反射の計算取得
  public int ReflectDamage(CharacterControl target_character) {
    return Constant.NUMBER_1;    // 暫定
  }

  // カウンターアタックの計算取得
  public int GetCounterAttackDamage(CharacterControl target_character) {
    return Constant.NUMBER_1;    // 暫定
  }

  // 混乱の計算取得
  public int GetConfusionDamage(CharacterControl target_character) {
    return Constant.NUMBER_1;    // 暫定
  }

  // 盲目の計算取得
  public bool BlindCheck() {
    float result = Constant.NUMBER_50;
    // Random.Range with int bounds excludes the upper one, so num runs 0 to 99 and then 1 to 100
    // after the increment. The check passes for 50 of those 100 values.
    int num = Random.Range(Constant.NUMBER_0, Constant.NUMBER_100);
    num++;
    if (num <= result)  {
      return true;
    }
    return false;
  }

  // 盾の計算取得
  public float GetShield(CharacterControl target) {
    float result = Constant.NUMBER_0;
    ConditionManager condition_manager = target.GetManager.battle_main.battle_system_control.condition_manager_;
    if (target.CheckCondition(ConditionKind.kSHIELD)) {
      float param = condition_manager.GetSumConditionPower(target.GetConditionList, ConditionKind.kSHIELD);
      // Shield size is the summed shield power as a percentage of max HP: 20 on 1000 max HP gives
      // 200.
      result = target.CharaParam.max_hp_ * (param / Constant.NUMBER_100);
    } else {
      result = Constant.NUMBER_0;
    }
    return result;
  }

  // 盾の減少値取得
  public int GetShieldDecrease(int damage, CharacterControl target) {
    int result = Constant.NUMBER_0;
    if (target.CheckCondition(ConditionKind.kSHIELD)) {
      // Expresses the damage as a truncated percentage of max HP, with 1 as the minimum. 150
      // damage on 1000 max HP gives 15, and 5 damage gives 1 rather than 0. Without a shield the
      // result is 0.
      result = (int)((float)damage / (float)target.CharaParam.max_hp_ * Constant.NUMBER_100);
      if (result <= Constant.NUMBER_0) {
        result = Constant.NUMBER_1;
      }
    }
    return result;
  }
}
