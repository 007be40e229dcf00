/*
 * Serializable container whose list_ holds the view-mode motion entries
 * DictionaryDataViewModeMotion fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamViewModeMotion
{
	[SerializeField]
	public List<DictionaryViewModeMotion> list_ = new List<DictionaryViewModeMotion>();
}
