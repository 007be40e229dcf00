using UnityEngine;

/// <summary>
/// One DictionaryExchange row kept as an asset; DictionaryDataExchange gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataExchangeObj : ScriptableObject
{
	public DictionaryExchange param_ = new DictionaryExchange();
}
