using UnityEngine;

/// <summary>
/// One DictionaryBack row kept as an asset; DictionaryDataBack gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataBackObj : ScriptableObject
{
	public DictionaryBack param_ = new DictionaryBack();
}
