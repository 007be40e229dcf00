/*
 * Holds accessory entries in param_.list_. They come from inspector objects in Awake, from server
 * data in SetDictionaryData, or as clones in SetParam, and each path empties the list before
 * adding.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryDataAccessory : DictionaryDataBase<DictionaryDataAccessoryObj, DictionaryParamAccessory, DictionaryAccessory>  {
    public DictionaryDataAccessory() {}
    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataAccessoryObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData(List<WebClient.Struct.DicAccesary> dic_accesary) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicAccesary _dic_accesaries in dic_accesary) {
            DictionaryAccessory set_data = new DictionaryAccessory();

            set_data.accesary_id = _dic_accesaries.accesary_id;
            // Slot flags arrive as integers, and only 1 becomes true, so 0, 2 or -1 all give
            // false.
            set_data.hat = (1 == _dic_accesaries.hat) ? true : false;
            set_data.hair = (1 == _dic_accesaries.hair) ? true : false;
            set_data.face = (1 == _dic_accesaries.face) ? true : false;
            set_data.mouth = (1 == _dic_accesaries.mouth) ? true : false;
            set_data.back = (1 == _dic_accesaries.back) ? true : false;
            set_data.hip = (1 == _dic_accesaries.hip) ? true : false;
            set_data.wrist = (1 == _dic_accesaries.wrist) ? true : false;
            set_data.hair_style = (1 == _dic_accesaries.hair_style) ? true : false;
            // equip_place is kept as sent rather than turned into a flag.
            set_data.equip_place = _dic_accesaries.equip_place;

            param_.list_.Add(set_data);
        }
    }

    /// <summary>
    /// Each entry is replaced by the result of its Clone, unlike the plain list copy used by the
    /// ability and chain bonus holders.
    /// </summary>
    public override void SetParam(DictionaryParamAccessory in_param) {
        param_.list_.Clear();
        foreach (DictionaryAccessory _data in in_param.list_) {
            DictionaryAccessory set_data = _data.Clone() as DictionaryAccessory;
            param_.list_.Add(set_data);
        }
    }
}
