/*
 * Serializable container whose list_ holds the growth tables DictionaryDataSkillGrowth fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamSkillGrowth
{
	[SerializeField]
	public List<DictionarySkillGrowth> list_ = new List<DictionarySkillGrowth>();
}
