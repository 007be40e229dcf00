using UnityEngine;

/// <summary>
/// One DictionaryArenaRank row kept as an asset; DictionaryDataArenaRank gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataArenaRankObj : ScriptableObject
{
	public DictionaryArenaRank param_ = new DictionaryArenaRank();
}
