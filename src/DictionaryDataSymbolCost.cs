/*
 * Keeps symbol cost entries in param_.list_, filled from server records in SetDictionaryData or
 * from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataSymbolCost: DictionaryDataBase<DictionaryDataSymbolCostObj,DictionaryParamSymbolCost,DictionarySymbolCost>
{
	public void Start()
	{
		Init();
	}

	/// <summary>
	/// Copies each serialized object's param_ into param_.list_; Unity does not call a method by
	/// this name, so it runs only when code invokes it.
	/// </summary>
	public void SymbolCost()
	{
		param_.list_.Clear();

		foreach( DictionaryDataSymbolCostObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}

	public void SetDictionaryData( List<DicSymbolCost> dic_symbol_cost )
	{
		param_.list_.Clear();
		
		foreach( DicSymbolCost obj_temp in dic_symbol_cost )
		{
			DictionarySymbolCost data = new DictionarySymbolCost();
			data.symbol_cost = obj_temp;
			param_.list_.Add( data );
		}
	}

	public override void SetParam( DictionaryParamSymbolCost in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionarySymbolCost obj_temp in in_param.list_ )
		{
			DictionarySymbolCost input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
