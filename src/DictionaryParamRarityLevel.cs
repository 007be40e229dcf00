/*
 * Serializable container whose list_ holds the rarity-level entries DictionaryDataRarityLevel
 * fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamRarityLevel
{
	[SerializeField]
	public List<DictionaryRarityLevel> list_ = new List<DictionaryRarityLevel>();
}
