using UnityEngine;

/// <summary>
/// One DictionaryChainBonusPackage row kept as an asset; DictionaryDataChainBonusPackage gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataChainBonusPackageObj : ScriptableObject
{
	public DictionaryChainBonusPackage param_ = new DictionaryChainBonusPackage();
}
