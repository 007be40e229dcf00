using UnityEngine;

/// <summary>
/// One DictionaryDialog row kept as an asset; DictionaryDataDialog gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataDialogObj : ScriptableObject
{
	public DictionaryDialog param_ = new DictionaryDialog();
}
