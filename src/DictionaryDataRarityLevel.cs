/*
 * Keeps rarity-level entries in param_.list_, filled from serialized objects in Awake, from server
 * records in SetDictionaryData, or from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataRarityLevel : DictionaryDataBase<DictionaryDataRarityLevelObj, DictionaryParamRarityLevel, DictionaryRarityLevel>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataRarityLevelObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<DicRarity> dic_RarityLevel )
	{
		param_.list_.Clear();

		//データ自体が2から順に並んでいます
		int type = 2;
		foreach( DicRarity obj_temp in dic_RarityLevel )
		{
			DictionaryRarityLevel input_data = new DictionaryRarityLevel();
			input_data.type = type++;
			// Each level is copied one by one into the new entry's own max_level list.
			foreach( int level_temp in obj_temp.max_level )
			{
				input_data.max_level.Add( level_temp );
			}
			param_.list_.Add( input_data );
		}
	}
	public override void SetParam( DictionaryParamRarityLevel in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryRarityLevel obj_temp in in_param.list_ )
		{
			DictionaryRarityLevel input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
