/*
 * Serializable container whose list_ holds the pose entries DictionaryDataPose fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamPose
{
	[SerializeField]
	public List<DictionaryPose> list_ = new List<DictionaryPose>();
}
