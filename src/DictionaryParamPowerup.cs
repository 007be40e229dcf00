/*
 * Serializable container whose list_ holds the power-up entries DictionaryDataPowerup fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamPowerup
{
	[SerializeField]
	public List<DictionaryPowerup> list_ = new List<DictionaryPowerup>();
}
