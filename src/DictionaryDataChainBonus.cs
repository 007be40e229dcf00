/*
 * Holds chain bonus definitions in param_.list_. They are filled from inspector objects, from
 * server DicChainBonus rows, or by copying another holder's list.
 */
using UnityEngine;
using System.Collections.Generic;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataChainBonus : DictionaryDataBase<DictionaryDataChainBonusObj, DictionaryParamChainBonus, DictionaryChainBonus>{
    public DictionaryDataChainBonus() {}

    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataChainBonusObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData( List<WebClient.Struct.DicChainBonus> dic_chain_bonus ) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicChainBonus _dic_chain_bonus in dic_chain_bonus) {
            DictionaryChainBonus set_data = new DictionaryChainBonus();
            set_data.id = _dic_chain_bonus.chain_bonus_id;
            // The integer effect_type is cast without a range check, so a value with no named
            // CHAIN_BONUS_TYPE member is kept as that number.
            set_data.type = (BattleChainBonusController.CHAIN_BONUS_TYPE)_dic_chain_bonus.effect_type;
            set_data.chain_bonus_power = _dic_chain_bonus.effect_amount;
            set_data.buff_turn = _dic_chain_bonus.buffer_time;
            param_.list_.Add(set_data);
        }
    }

    /// <summary>
    /// Copies the list but not its entries, so both holders reference the same DictionaryChainBonus
    /// objects.
    /// </summary>
    public override void SetParam(DictionaryParamChainBonus in_param) {
        param_.list_.Clear();
        param_.list_ = new List<DictionaryChainBonus>(in_param.list_);
    }
}
