/*
 * Holds enemy set entries in param_.list_, filled from registered objects in Awake, from
 * WebClient.Struct rows in SetDictionaryData, or from clones in SetParam; each filler clears the
 * list first, and Start calls Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamEnemySet
{
	[SerializeField]public List<DictionaryEnemySet> list_ = new List<DictionaryEnemySet>() ;
}

/// <summary>
/// scriptable objectに敵セットデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataEnemySet : DictionaryDataBase<DictionaryDataEnemySetObj, DictionaryParamEnemySet, DictionaryEnemySet>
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
    public void SetDictionaryData(List<WebClient.Struct.DicEnemySet> dic_enemy_set)
    {
        param_.list_.Clear();

        foreach (var row in dic_enemy_set)
        {
            DictionaryEnemySet entry = new DictionaryEnemySet();

            entry.enemy_id = row.enemy_id;
            entry.set_id = row.set_id;
            entry.is_boss = row.is_boss;

            // Clears the new entry's drop list before copying, so it holds exactly the row's
            // drops, in row order.
            entry.drop_item_list.Clear();
            foreach(var drop_item in row.drop_item_list)
            {
                entry.drop_item_list.Add(drop_item);
            }
            param_.list_.Add(entry);
        }
    }
	public override void SetParam(DictionaryParamEnemySet in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			// Stores each entry's Clone, so the list gets its own entries rather than those of
			// in_param.
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
	}
}
