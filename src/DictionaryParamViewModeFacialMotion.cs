/*
 * Serializable container whose list_ holds the facial motion entries
 * DictionaryDataViewModeFacialMotion fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamViewModeFacialMotion
{
	[SerializeField]
	public List<DictionaryViewModeFacialMotion> list_ = new List<DictionaryViewModeFacialMotion>();
}
