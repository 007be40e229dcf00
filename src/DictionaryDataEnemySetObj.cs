using UnityEngine;

/// <summary>
/// One DictionaryEnemySet row kept as an asset; DictionaryDataEnemySet gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataEnemySetObj : ScriptableObject
{
	public DictionaryEnemySet param_ = new DictionaryEnemySet();
}
