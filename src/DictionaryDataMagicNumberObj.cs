using UnityEngine;

/// <summary>
/// One DictionaryMagicNumber row kept as an asset; DictionaryDataMagicNumber gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataMagicNumberObj : ScriptableObject
{
	public DictionaryMagicNumber param_ = new DictionaryMagicNumber();
}
