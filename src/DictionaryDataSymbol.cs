/*
 * Keeps symbol entries in param_.list_, filled from serialized objects in Awake, from server
 * records in SetDictionaryData, or from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataSymbol: DictionaryDataBase<DictionaryDataSymbolObj,DictionaryParamSymbol,DictionarySymbol>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataSymbolObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}

	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<DicSymbol> dic_symbol )
	{
		param_.list_.Clear();

		foreach( DicSymbol obj_temp in dic_symbol )
		{
			// Each DicSymbol is placed as is in the symbol field, with no field-by-field
			// conversion.
			DictionarySymbol data = new DictionarySymbol();
			data.symbol = obj_temp;
			param_.list_.Add( data );
		}
	}

	public override void SetParam( DictionaryParamSymbol in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionarySymbol obj_temp in in_param.list_ )
		{
			DictionarySymbol input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
