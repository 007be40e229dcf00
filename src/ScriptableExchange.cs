/*
 * Holds exchange recipes in param_.list_, each turning a material id and count into a result id
 * and count; Awake gathers them from registered objects, SetDictionaryData from WebClient.Struct
 * rows and SetParam from clones, while Start calls Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamExchange
{
	[SerializeField]public List<DictionaryExchange> list_ = new List<DictionaryExchange>() ;
}

/// <summary>
/// scriptable objectに交換商品データを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataExchange : DictionaryDataBase<DictionaryDataExchangeObj, DictionaryParamExchange, DictionaryExchange>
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
		Init() ;
	}
    public void SetDictionaryData(List<WebClient.Struct.DicExchangeRecipe> dic_exchange_recipe)
    {
        // Clearing first makes each load replace the recipes instead of appending; recipe ids are
        // not checked for repeats.
        param_.list_.Clear();

        foreach (var row in dic_exchange_recipe)
        {
            DictionaryExchange entry = new DictionaryExchange();
            entry.recipe_id = row.recipe_id;
            entry.material_id = row.material_id;
            entry.material_num = row.material_num;
            entry.result_id = row.result_id;
            entry.result_num = row.result_num;
            param_.list_.Add(entry);
        }
    }
	public override void SetParam(DictionaryParamExchange in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
	}
}
