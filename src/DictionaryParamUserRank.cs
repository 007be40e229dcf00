/*
 * Serializable container whose list_ holds the rank rows DictionaryDataUserRank fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamUserRank
{
	[SerializeField]
	public List<DictionaryUserRank> list_ = new List<DictionaryUserRank>();
}
