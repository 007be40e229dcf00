using UnityEngine;

/// <summary>
/// One DictionarySymbolCost row kept as an asset; DictionaryDataSymbolCost gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataSymbolCostObj : ScriptableObject
{
	public DictionarySymbolCost param_ = new DictionarySymbolCost();
}
