/*
 * Holds the ability entries of a dictionary in param_.list_, which can be filled three ways: Awake
 * collects the param_ of each inspector object in list_, SetDictionaryData converts a server list,
 * and SetParam copies another holder. Each of these clears param_.list_ first, so whichever ran
 * last decides the content. Start only calls the inherited Init.
 */
using UnityEngine;
using System.Collections.Generic;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataAbility : DictionaryDataBase<DictionaryDataAbilityObj, DictionaryParamAbility, DictionaryAbility>  {
    public DictionaryDataAbility() {}

    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataAbilityObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    /// <summary>
    /// Each DicAbility becomes one DictionaryAbility, and an empty input leaves the list empty. The
    /// ability id also serves as index and as the key for Utility's name and flavor lookups, with
    /// flavor index 0. icon_type is written to both icon_type and icon.
    /// </summary>
    public void SetDictionaryData(List<WebClient.Struct.DicAbility> dic_ability) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicAbility _dic_ability in dic_ability) {
            DictionaryAbility set_data = new DictionaryAbility();
            set_data.id = _dic_ability.ability_id;
            set_data.icon_type = _dic_ability.icon_type;
            // Two blank AbilityParam entries are appended to every ability, whatever the server
            // sent.
            AbilityParam ability_param = new AbilityParam();
            AbilityParam ability_param2 = new AbilityParam();
            set_data.ability_param.Add(ability_param);
            set_data.ability_param.Add(ability_param2);
            set_data.index = _dic_ability.ability_id;
            set_data.name = Utility.GetName(_dic_ability.ability_id);
            set_data.info = Utility.GetFlavor(_dic_ability.ability_id, 0);
            set_data.place = _dic_ability.place;
            // Trigger conditions, target ids and effects are appended in server order, so their
            // positions match the received lists.
            foreach (WebClient.Struct.DicAbilityInvocationData _trigger_list in _dic_ability.invocation_list) {
                TriggerData trigger_data = new TriggerData();
                trigger_data.type = _trigger_list.cond;
                trigger_data.value = _trigger_list.value;
                set_data.trigger.Add(trigger_data);
            }
            set_data.target_type = _dic_ability.target_cond;
            foreach (int _target_id in _dic_ability.target_list) {
                set_data.target_list.Add(_target_id);
            }
            foreach (WebClient.Struct.DicAbilityEffectData _effect_list in _dic_ability.effect_list) {
                AbilityData ability_data = new AbilityData();
                ability_data.kind = _effect_list.effect_type;
                ability_data.value = _effect_list.effect_size;
                ability_data.turn = _effect_list.turn;
                ability_data.rate = _effect_list.incidence;
                set_data.ability_list.Add(ability_data);
            }
            set_data.icon = _dic_ability.icon_type;
  		set_data.growth = _dic_ability.skill_growth_id;

            param_.list_.Add(set_data);
        }
    }

    /// <summary>
    /// The new list holds the same DictionaryAbility objects as in_param, so a later edit to an
    /// entry shows in both holders.
    /// </summary>
    public override void SetParam(DictionaryParamAbility in_param) {
        param_.list_.Clear();
        param_.list_ = new List<DictionaryAbility>(in_param.list_);
    }
}
