/*
 * Keeps item entries (id, name, rarity, icon id) in param_.list_, loaded from registered objects
 * in Awake, from WebClient.Struct rows in SetDictionaryData or from clones in SetParam; Start
 * calls Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamItem
{
	[SerializeField]public List<DictionaryItem> list_ = new List<DictionaryItem>() ;
}

/// <summary>
/// scriptable objectにアイテムデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataItem : DictionaryDataBase<DictionaryDataItemObj, DictionaryParamItem, DictionaryItem>
{
	public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach(var enemy in list_)
		{
			param_.list_.Add(enemy.param_);
		}
	}

    public void Start()
	{
        Init();
    }
    public void SetDictionaryData(List<WebClient.Struct.DicItem> dic_item)
    {
        // Each load clears the list first, so items from an earlier load do not remain.
        param_.list_.Clear();

        foreach (var row in dic_item)
        {
            DictionaryItem entry = new DictionaryItem();

            entry.id = row.item_id;
            entry.item_name = row.name;
            entry.rarity = row.rarity;
            entry.icon_id = row.icon_id;
            param_.list_.Add(entry);
        }
    }
	public override void SetParam(DictionaryParamItem in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			// Adds the copies made by each item's Clone, not the items of in_param.
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
	}
}
