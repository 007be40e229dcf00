using UnityEngine;

/// <summary>
/// One DictionaryEvolution row kept as an asset; DictionaryDataEvolution gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataEvolutionObj : ScriptableObject
{
	public DictionaryEvolution param_ = new DictionaryEvolution();
}
