using UnityEngine;

/// <summary>
/// One DictionaryCostumeset row kept as an asset; DictionaryDataCostumeset gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataCostumesetObj : ScriptableObject
{
	public DictionaryCostumeset param_ = new DictionaryCostumeset();
}
