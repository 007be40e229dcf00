/*
 * Keeps skill growth tables in param_.list_: Awake copies serialized objects, SetDictionaryData
 * converts server records, and SetParam stores clones; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataSkillGrowth : DictionaryDataBase<DictionaryDataSkillGrowthObj,DictionaryParamSkillGrowth,DictionarySkillGrowth>
{
	public void Awake()
	{
		param_.list_.Clear();
		foreach( DictionaryDataSkillGrowthObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<DicSkillGrowth> dic_data )
	{
		DictionarySkillGrowth dictionary_data = new DictionarySkillGrowth();
		SkillGrowth skill_data = new SkillGrowth();
		param_.list_.Clear();
		foreach( DicSkillGrowth obj_temp in dic_data )
		{
			// One DictionarySkillGrowth per record, holding that record's rows in growth_list in
			// source order.
			dictionary_data = new DictionarySkillGrowth();

			dictionary_data.growth_id = obj_temp.skill_growth_id;

			// The fully qualified name marks the source element type, kept apart from the
			// unqualified SkillGrowth built below from its type and param fields.
			foreach( WebClient.Struct.SkillGrowth growth_temp in obj_temp.growth_table )
			{
				skill_data = new SkillGrowth();
				skill_data.growth_type = growth_temp.type;
				skill_data.value = growth_temp.param;

				dictionary_data.growth_list.Add( skill_data );
			}
			param_.list_.Add( dictionary_data );
		}
	}

	public override void SetParam( DictionaryParamSkillGrowth in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionarySkillGrowth obj_temp in in_param.list_ )
		{
			DictionarySkillGrowth input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
