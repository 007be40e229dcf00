/*
 * Keeps facial motion entries for view mode in param_.list_: Awake copies each serialized object's
 * param_, Start calls Init, and SetParam replaces the contents with clones.
 */
using System;
using UnityEngine;

[Serializable]
public class DictionaryDataViewModeFacialMotion : DictionaryDataBase<DictionaryDataViewModeFacialMotionObj,DictionaryParamViewModeFacialMotion,DictionaryViewModeFacialMotion>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataViewModeFacialMotionObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}
	
	public void Start()
	{
		Init();
	}

	public override void SetParam( DictionaryParamViewModeFacialMotion in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryViewModeFacialMotion obj_temp in in_param.list_ )
		{
			DictionaryViewModeFacialMotion input_param = obj_temp.Clone();
			param_.list_.Add( input_param);
		}
	}
}
