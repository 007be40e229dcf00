/*
 * Keeps user rank rows in param_.list_, filled from serialized objects in Awake, from server
 * records in SetDictionaryData, or from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataUserRank : DictionaryDataBase<DictionaryDataUserRankObj,DictionaryParamUserRank,DictionaryUserRank>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataUserRankObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}
	/// <summary>
	/// Clears first, so an empty input leaves the table empty.
	/// </summary>
	public void SetDictionaryData( List<DicUserRank> dic_rank )
	{
		param_.list_.Clear();

		foreach( DicUserRank obj_temp in dic_rank )
		{
			// Only user_rank, exp, stamina, arena and friend are carried over, one entry per
			// record in record order.
			DictionaryUserRank rank = new DictionaryUserRank();
			rank.user_rank = obj_temp.user_rank;
			rank.exp = obj_temp.exp;
			rank.stamina = obj_temp.stamina;
			rank.arena = obj_temp.arena;
			rank.friend = obj_temp.friend;
			param_.list_.Add( rank );
		}
	}

	public override void SetParam( DictionaryParamUserRank in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryUserRank obj_temp in in_param.list_ )
		{
			DictionaryUserRank input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
