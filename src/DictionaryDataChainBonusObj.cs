using UnityEngine;

/// <summary>
/// One DictionaryChainBonus row kept as an asset; DictionaryDataChainBonus gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataChainBonusObj : ScriptableObject
{
	public DictionaryChainBonus param_ = new DictionaryChainBonus();
}
