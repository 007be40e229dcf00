/*
 * Serializable container whose list_ holds the weapon entries DictionaryDataWeapon fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamWeapon
{
	[SerializeField]
	public List<DictionaryWeapon> list_ = new List<DictionaryWeapon>();
}
