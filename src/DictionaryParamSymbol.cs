/*
 * Serializable container whose list_ holds the symbol entries that DictionaryDataSymbol fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryParamSymbol
{
	[SerializeField]
	public List<DictionarySymbol> list_ = new List<DictionarySymbol>();
}
