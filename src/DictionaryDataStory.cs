/*
 * Keeps story entries in param_.list_, filled from serialized objects in Awake, from server
 * StoryData records through SetStoryData, or from clones in SetParam; Start calls Init.
 */
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;
using BattleParam;

public class DictionaryDataStory : DictionaryDataBase<DictionaryDataStoryObj,DictionaryParamStoryData,DictionaryStoryData>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataStoryObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<StoryData> dic_data)
	{
		DictionaryStoryData story_data = new DictionaryStoryData();
		param_.list_.Clear();
		
		foreach( StoryData obj_temp in dic_data )
		{
			story_data = new DictionaryStoryData();
			story_data = SetStoryData( obj_temp );
			param_.list_.Add( story_data );
		}
	}

	/// <summary>
	/// Needs a non-empty chapter_list, non-empty difficulty and secsion_list in every chapter, and
	/// mission ids of at least seven digits, or indexing or Substring throws.
	/// </summary>
	public DictionaryStoryData SetStoryData( StoryData dic_data )
	{
		DictionaryStoryData story_data = new DictionaryStoryData();

		string story_id = string.Empty;

		int mission_id = dic_data.chapter_list[ 0 ].difficulty[ 0 ].secsion_list[ 0 ].mission_id;
		// Zero-based characters 3 and 4 of the first mission id give the story id: for 10203040
		// this yields "03".
		story_id =  mission_id.ToString().Substring(3,2);
		story_data.story_id = story_id;

		foreach( ChapterData chap_temp in dic_data.chapter_list )
		{
			// Each chapter id uses characters 5 and 6 of that chapter's first mission id; for
			// 10203040 it is "04".
			story_id =  chap_temp.difficulty[ 0 ].secsion_list[ 0 ].mission_id.ToString().Substring(5,2);
			story_data.chapter_id.Add( story_id );
		}
		
		story_data.title = dic_data.title;
		story_data.sub_title = dic_data.sub_title;
		story_data.banner = dic_data.banner;

		return story_data;
	}

	public override void SetParam( DictionaryParamStoryData in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryStoryData obj_temp in in_param.list_ )
		{
			DictionaryStoryData input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
