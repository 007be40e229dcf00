using UnityEngine;

/// <summary>
/// One DictionaryAccessory row kept as an asset; DictionaryDataAccessory gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataAccessoryObj : ScriptableObject
{
	public DictionaryAccessory param_ = new DictionaryAccessory();
}
