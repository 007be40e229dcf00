using UnityEngine;

/// <summary>
/// One DictionaryUserRank row kept as an asset; DictionaryDataUserRank gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataUserRankObj : ScriptableObject
{
	public DictionaryUserRank param_ = new DictionaryUserRank();
}
