/*
 * Holds back entries in param_.list_. Unlike the other holders it has no server conversion, so the
 * list comes only from the inspector objects in Awake or from Clone results in SetParam.
 */
using UnityEngine;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataBack : DictionaryDataBase<DictionaryDataBackObj, DictionaryParamBack, DictionaryBack>  {
    public DictionaryDataBack() {}
    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataBackObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public override void SetParam(DictionaryParamBack in_param) {
        param_.list_.Clear();
        foreach (DictionaryBack _data in in_param.list_) {
            DictionaryBack set_data = _data.Clone() as DictionaryBack;
            param_.list_.Add(set_data);
        }
    }
}
