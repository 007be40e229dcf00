/*
 * Keeps view-mode motion entries in param_.list_, filled from serialized objects in Awake, from
 * server pause records in SetDictionaryData, or from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataViewModeMotion : DictionaryDataBase<DictionaryDataViewModeMotionObj,DictionaryParamViewModeMotion,DictionaryViewModeMotion>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataViewModeMotionObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public override void SetParam( DictionaryParamViewModeMotion in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryViewModeMotion obj_temp in in_param.list_ )
		{
			DictionaryViewModeMotion input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}

	/// <summary>
	/// Maps each DicPauseData: icon to icon_name, pause_id to id, state_name to motion_name, one
	/// entry per record in order.
	/// </summary>
	public void SetDictionaryData( List<DicPauseData>  dic_weapon )
	{
		param_.list_.Clear();
		
		foreach( DicPauseData obj_temp in dic_weapon )
		{
			DictionaryViewModeMotion data = new DictionaryViewModeMotion();
			data.icon_name = obj_temp.icon;
			data.id = obj_temp.pause_id;
			data.motion_name = obj_temp.state_name;
			param_.list_.Add( data );
		}
	}
}
