/*
 * Unity component for pose entries: Awake copies each serialized object's param_ into
 * param_.list_, Start then calls Init, and SetParam replaces the contents with clones from another
 * parameter set.
 */
using System;
using UnityEngine;

[Serializable]
public class DictionaryDataPose : DictionaryDataBase<DictionaryDataPoseObj,DictionaryParamPose,DictionaryPose>
{
	public void Awake()
	{
		param_.list_.Clear();

		foreach( DictionaryDataPoseObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}

	public void Start()
	{
		Init();
	}

	public override void SetParam( DictionaryParamPose in_param )
	{
		param_.list_.Clear();

		foreach( DictionaryPose obj_temp in in_param.list_ )
		{
			DictionaryPose input_param = obj_temp.Clone() as DictionaryPose;
			param_.list_.Add( input_param);
		}
	}
}
