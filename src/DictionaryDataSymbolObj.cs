using UnityEngine;

/// <summary>
/// One DictionarySymbol row kept as an asset; DictionaryDataSymbol gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataSymbolObj : ScriptableObject
{
	public DictionarySymbol param_ = new DictionarySymbol();
}
