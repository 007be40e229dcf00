using UnityEngine;

/// <summary>
/// One DictionaryItem row kept as an asset; DictionaryDataItem gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataItemObj : ScriptableObject
{
	public DictionaryItem param_ = new DictionaryItem();
}
