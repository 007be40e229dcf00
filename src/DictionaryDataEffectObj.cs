using UnityEngine;

/// <summary>
/// One DictionaryEffect row kept as an asset; DictionaryDataEffect gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataEffectObj : ScriptableObject
{
	public DictionaryEffect param_ = new DictionaryEffect();
}
