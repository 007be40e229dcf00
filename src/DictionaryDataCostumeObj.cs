using UnityEngine;

/// <summary>
/// One DictionaryCostume row kept as an asset; DictionaryDataCostume gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataCostumeObj : ScriptableObject
{
	public DictionaryCostume param_ = new DictionaryCostume();
}
