using UnityEngine;

/// <summary>
/// One DictionaryStrategyShop row kept as an asset; DictionaryDataStrategyShop gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataStrategyShopObj : ScriptableObject
{
	public DictionaryStrategyShop param_ = new DictionaryStrategyShop();
}
