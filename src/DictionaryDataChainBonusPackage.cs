/*
 * Converts server chain bonus packages into DictionaryChainBonusPackage entries in param_.list_.
 * Each entry carries one ChainBonusParameter per bonus, and under each parameter its lottery
 * conditions. Awake and SetParam fill the same list from inspector objects or another holder, and
 * every path clears it first.
 */
using UnityEngine;
using System.Collections.Generic;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataChainBonusPackage : DictionaryDataBase<DictionaryDataChainBonusPackageObj, DictionaryParamChainBonusPackage, DictionaryChainBonusPackage>{
    public DictionaryDataChainBonusPackage() {}

    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataChainBonusPackageObj data_obj in list_) {
            param_.list_.Add(data_obj.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData( List<WebClient.Struct.DicChainBonusPackage> dic_chain_bonus_package ) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicChainBonusPackage _dic_chain_bonus_package in dic_chain_bonus_package) {
            DictionaryChainBonusPackage set_data = new DictionaryChainBonusPackage();
            // package_id becomes the entry id. The bonus and content lists are walked by index so
            // each content row lands on the parameter built for its bonus.
            set_data.id = _dic_chain_bonus_package.package_id;

            for( int chain_bouns_cnt = 0; chain_bouns_cnt < _dic_chain_bonus_package.chain_bonus_list.Count; chain_bouns_cnt++ ){
                ChainBonusParameter cbp = new ChainBonusParameter();
                cbp.bonus_id = _dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].chain_bonus_id;
                // lottery_weight is stored as priority and lottery_limit as hit_limit.
                cbp.priority = _dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].lottery_weight;
                cbp.hit_limit = _dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].lottery_limit;
                set_data.bonus_parameter.Add(cbp);

                for( int content_cnt = 0; content_cnt < _dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].bonus_content.Count; content_cnt++){
                    lottery_conditions lc = new lottery_conditions();
                    // The condition id and expression are cast to CHAIN_BONUS_CONDITION and
                    // CHAIN_BONUS_PURPOSE without range checks, and lottery_cond_num is kept as
                    // conditions_power.
                    lc.conditions = (BattleChainBonusController.CHAIN_BONUS_CONDITION)_dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].bonus_content[content_cnt].lottery_cond_id;
                    lc.conditions_power = _dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].bonus_content[content_cnt].lottery_cond_num;
                    lc.use_purpose = (BattleChainBonusController.CHAIN_BONUS_PURPOSE)_dic_chain_bonus_package.chain_bonus_list[chain_bouns_cnt].bonus_content[content_cnt].lottery_cond_expression;
                    // Indexing by chain_bouns_cnt reaches the parameter added just above only
                    // while bonus_parameter starts empty for each new package. For example, the
                    // second bonus sits at index 1 after two Adds.
                    set_data.bonus_parameter[chain_bouns_cnt].lottery.Add(lc);
                }
            }

            param_.list_.Add(set_data);
        }
    }

    public override void SetParam(DictionaryParamChainBonusPackage in_param) {
        param_.list_.Clear();
        param_.list_ = new List<DictionaryChainBonusPackage>(in_param.list_);
    }
}
