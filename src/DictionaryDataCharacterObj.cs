using UnityEngine;

/// <summary>
/// One DictionaryCharacter row kept as an asset; DictionaryDataCharacter gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataCharacterObj : ScriptableObject
{
	public DictionaryCharacter param_ = new DictionaryCharacter();
}
