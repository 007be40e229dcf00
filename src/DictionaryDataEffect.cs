/*
 * Holds effect entries: Awake gathers each registered object's param_ into param_.list_, Start
 * calls Init, and SetParam replaces the list with clones of the given entries.
 */
using UnityEngine;
using System;

/// <summary>
/// Scriptable objectにエフェクトのデータを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataEffect : DictionaryDataBase<DictionaryDataEffectObj, DictionaryParamEffect, DictionaryEffect>
{
	public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach (var data in list_)
		{
			param_.list_.Add(data.param_);
		}
	}
	public void Start()
	{
		Init() ;
	}
	public override void SetParam(DictionaryParamEffect in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() as DictionaryEffect ;
			param_.list_.Add(buf) ;
		}
	}
}
