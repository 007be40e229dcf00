/*
 * Stores a plain list of integers as numbered entries in param_.list_; Awake takes them from
 * registered objects, SetDictionaryData from an integer list and SetParam from another list, with
 * Start calling Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamMagicNumber
{
	[SerializeField]public List<DictionaryMagicNumber> list_ = new List<DictionaryMagicNumber>() ;
}

/// <summary>
/// scriptable objectにアイテムデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataMagicNumber : DictionaryDataBase<DictionaryDataMagicNumberObj, DictionaryParamMagicNumber, DictionaryMagicNumber>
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
    public void SetDictionaryData(List<int> dic_magic_number)
    {
        param_.list_.Clear();

        // Ids are list positions counted from 0, so the input 5, 8 gives entries (0, 5) and (1,
        // 8).
        int num = 0;
        foreach (var value in dic_magic_number)
        {
            DictionaryMagicNumber entry = new DictionaryMagicNumber();
            
            entry.id = num;
            entry.magic_namber_num = value;
            param_.list_.Add(entry);
            ++num;
        }
    }
	public override void SetParam(DictionaryParamMagicNumber in_param)
	{
		param_.list_.Clear();
		// Builds a new list holding the entries of in_param as they are, without cloning them.
		param_.list_ = new List<DictionaryMagicNumber>(in_param.list_) ;
	}
}
