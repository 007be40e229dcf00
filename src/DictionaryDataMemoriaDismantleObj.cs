using UnityEngine;

/// <summary>
/// One DictionaryMemoriaDismantle row kept as an asset; DictionaryDataMemoriaDismantle gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataMemoriaDismantleObj : ScriptableObject
{
	public DictionaryMemoriaDismantle param_ = new DictionaryMemoriaDismantle();
}
