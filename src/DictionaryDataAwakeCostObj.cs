using UnityEngine;

/// <summary>
/// One DictionaryAwakeCost row kept as an asset; DictionaryDataAwakeCost gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataAwakeCostObj : ScriptableObject
{
	public DictionaryAwakeCost param_ = new DictionaryAwakeCost();
}
