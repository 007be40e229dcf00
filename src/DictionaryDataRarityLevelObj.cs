using UnityEngine;

/// <summary>
/// One DictionaryRarityLevel row kept as an asset; DictionaryDataRarityLevel gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataRarityLevelObj : ScriptableObject
{
	public DictionaryRarityLevel param_ = new DictionaryRarityLevel();
}
