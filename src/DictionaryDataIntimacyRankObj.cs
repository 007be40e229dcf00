using UnityEngine;

/// <summary>
/// One DictionaryIntimacyRank row kept as an asset; DictionaryDataIntimacyRank gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataIntimacyRankObj : ScriptableObject
{
	public DictionaryIntimacyRank param_ = new DictionaryIntimacyRank();
}
