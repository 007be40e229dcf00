using UnityEngine;

/// <summary>
/// One DictionaryPowerup row kept as an asset; DictionaryDataPowerup gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataPowerupObj : ScriptableObject
{
	public DictionaryPowerup param_ = new DictionaryPowerup();
}
