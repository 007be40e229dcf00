/*
 * Holds costume set rows in param_.list_, each linking a costume id to four accessory ids and a
 * still id. Rows come from inspector objects in Awake, from server DicCostumeSet data, or from
 * clones in SetParam.
 */
using UnityEngine;
using System.Collections.Generic;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataCostumeset : DictionaryDataBase<DictionaryDataCostumesetObj, DictionaryParamCostumeset, DictionaryCostumeset>  {
    public DictionaryDataCostumeset() {}

    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataCostumesetObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData( List<WebClient.Struct.DicCostumeSet> dic_costume ) {
        param_.list_.Clear();
        // Makes one row per server entry, in order. The ids are copied unchanged, and an empty
        // input leaves the list empty.
        foreach (WebClient.Struct.DicCostumeSet _dic_costume in dic_costume) {
            DictionaryCostumeset set_data = new DictionaryCostumeset();
            set_data.costume_id = _dic_costume.costume_id;
            set_data.accesary1_id = _dic_costume.accesary1_id;
            set_data.accesary2_id = _dic_costume.accesary2_id;
            set_data.accesary3_id = _dic_costume.accesary3_id;
            set_data.accesary4_id = _dic_costume.accesary4_id;
            set_data.still_id = _dic_costume.still_id;
            param_.list_.Add(set_data);
        }
    }

    public override void SetParam(DictionaryParamCostumeset in_param) {
        param_.list_.Clear();
        foreach (DictionaryCostumeset _data in in_param.list_) {
            // Clone returns DictionaryCostumeset directly, so each stored row is the clone rather
            // than the row from in_param.
            DictionaryCostumeset set_data = _data.Clone();
            param_.list_.Add(set_data);
        }
    }
}
