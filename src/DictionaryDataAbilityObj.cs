using UnityEngine;

/// <summary>
/// One DictionaryAbility row kept as an asset; DictionaryDataAbility gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataAbilityObj : ScriptableObject
{
	public DictionaryAbility param_ = new DictionaryAbility();
}
