/*
 * Holds character base stats in param_.list_. They are filled from inspector objects in Awake,
 * from server DicCharacter rows in SetDictionaryData, or from clones in SetParam, and each path
 * clears the list first.
 */
using UnityEngine;
using System.Collections.Generic;

using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataCharacter : DictionaryDataBase<DictionaryDataCharacterObj, DictionaryParamCharacter, DictionaryCharacter>  {
    public DictionaryDataCharacter() {}
    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataCharacterObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }
    public void SetDictionaryData(List<WebClient.Struct.DicCharacter> dic_character)
    {
        DictionaryCharacter set_data = null;
        param_.list_.Clear();
        foreach (WebClient.Struct.DicCharacter _character in dic_character) {
            set_data = new DictionaryCharacter();
            // Server names differ from the stored ones: str, def and agi become attack, defence
            // and speed. through_rate becomes penetration, critical becomes critical_power, and
            // passive_action_rate is kept as dialog_type_num.
            set_data.id = _character.character_id;
            // The personality integer is cast to CharacterPersonality without a range check.
            set_data.personality = (CharacterPersonality)_character.personality;
            set_data.hp = _character.hp;
            set_data.attack = _character.str;
            set_data.defence = _character.def;
            set_data.speed = _character.agi;
            set_data.penetration = _character.through_rate;
            set_data.guard_rate = _character.guard_rate;
            set_data.critical_rate = _character.critical_rate;
            set_data.critical_power = _character.critical;
            set_data.dialog_type_num = _character.passive_action_rate;
            param_.list_.Add(set_data);
        }
    }
    public override void SetParam(DictionaryParamCharacter in_param) {
        param_.list_.Clear();
        foreach (DictionaryCharacter _data in in_param.list_) {
            DictionaryCharacter set_data = _data.Clone();
            param_.list_.Add(set_data);
        }
    }
}
