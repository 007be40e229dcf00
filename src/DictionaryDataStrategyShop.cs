/*
 * Keeps strategy shop entries in param_.list_: Awake copies each serialized object's param_, Start
 * calls Init, and SetParam replaces the contents with clones from another parameter set.
 */
using System;
using UnityEngine;

[Serializable]
public class DictionaryDataStrategyShop : DictionaryDataBase<DictionaryDataStrategyShopObj,DictionaryParamStrategyShop,DictionaryStrategyShop>
{
	public void Awake()
	{
		param_.list_.Clear();

		foreach( DictionaryDataStrategyShopObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public override void SetParam( DictionaryParamStrategyShop in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryStrategyShop obj_temp in in_param.list_ )
		{
			DictionaryStrategyShop input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
