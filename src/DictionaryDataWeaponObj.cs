using UnityEngine;

/// <summary>
/// One DictionaryWeapon row kept as an asset; DictionaryDataWeapon gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataWeaponObj : ScriptableObject
{
	public DictionaryWeapon param_ = new DictionaryWeapon();
}
