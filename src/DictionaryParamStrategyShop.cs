/*
 * Serializable container whose list_ holds the shop entries DictionaryDataStrategyShop fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamStrategyShop
{
	[SerializeField]
	public List<DictionaryStrategyShop> list_ = new List<DictionaryStrategyShop>();
}
