/*
 * Serializable container whose list_ holds the story entries DictionaryDataStory fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamStoryData
{
	[SerializeField]
	public List<DictionaryStoryData> list_ = new List<DictionaryStoryData>();
}
