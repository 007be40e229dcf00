/*
 * Serializable container whose list_ holds the symbol cost entries DictionaryDataSymbolCost fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryParamSymbolCost
{
	[SerializeField]
	public List<DictionarySymbolCost> list_ = new List<DictionarySymbolCost>();
}
