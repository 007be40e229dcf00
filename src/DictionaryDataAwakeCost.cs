/*
 * Holds awakening cost entries in param_.list_, filled from inspector objects, server data or
 * clones, with each path clearing the list first.
 */
using UnityEngine;
using System.Collections.Generic;

using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataAwakeCost : DictionaryDataBase<DictionaryDataAwakeCostObj, DictionaryParamAwakeCost, DictionaryAwakeCost> {
    public DictionaryDataAwakeCost() { }

    public void Awake() {
        param_.list_.Clear();
        foreach (DictionaryDataAwakeCostObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData(List<WebClient.Struct.DicAwakeCost> dic_awake) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicAwakeCost _dic_awake in dic_awake) {
            DictionaryAwakeCost set_data = new DictionaryAwakeCost();
            // Each wrapper keeps the received DicAwakeCost as its cost_item instead of copying its
            // fields one by one.
            set_data.cost_item = _dic_awake;
            param_.list_.Add(set_data);
        }
    }

    public override void SetParam(DictionaryParamAwakeCost in_param) {
        param_.list_.Clear();
        foreach (DictionaryAwakeCost _data in in_param.list_) {
            // Clone here returns DictionaryAwakeCost directly, so no cast is needed.
            DictionaryAwakeCost set_data = _data.Clone();
            param_.list_.Add(set_data);
        }
    }
}
