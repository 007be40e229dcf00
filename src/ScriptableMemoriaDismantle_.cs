/*
 * Holds memoria dismantle entries in param_.list_, each a master id with its item list; Awake
 * fills the list from registered objects, SetDictionaryData from WebClient.Struct rows and
 * SetParam from clones, while Start calls Init.
 */
using UnityEngine;
using System;
using WebClient.Enum;
/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamMemoriaDismantle
{
    [SerializeField]
    public System.Collections.Generic.List<DictionaryMemoriaDismantle> list_ = new System.Collections.Generic.List<DictionaryMemoriaDismantle>();
}

/// <summary>
/// scriptable objectに記憶の欠片分解データを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataMemoriaDismantle : DictionaryDataBase<DictionaryDataMemoriaDismantleObj, DictionaryParamMemoriaDismantle, DictionaryMemoriaDismantle>
{

    public void Awake()
    {
        /// 複数あるENEMYLIST達を一つのリストにまとめる
        param_.list_.Clear();
        // Collects param_ from each registered object; clearing first keeps repeated Awake calls
        // from doubling entries.
        foreach (var md in list_)
        {
            param_.list_.Add(md.param_);
        }
    }
    public void Start()
    {
        Init();
    }
    public void SetDictionaryData(System.Collections.Generic.List<WebClient.Struct.DicMemoriaDismantle> dic_memoria_dismantle)
    {
        param_.list_.Clear();

        foreach (var row in dic_memoria_dismantle)
        {
            DictionaryMemoriaDismantle entry = new DictionaryMemoriaDismantle();
            
            entry.master_id = row.master_id;
            // The row's item_list is assigned as is, with no copying.
            entry.item_list = row.item_list;
            
            param_.list_.Add(entry);
        }
    }
    public override void SetParam(DictionaryParamMemoriaDismantle in_param)
    {
        param_.list_.Clear();
        foreach (var data in in_param.list_)
        {
            // Each entry goes in through its Clone, so this list gets its own entries.
            var buf = data.Clone();
            param_.list_.Add(buf);
        }
    }
}
