using UnityEngine;

/// <summary>
/// One DictionaryChapterData row kept as an asset; DictionaryDataChapter gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataChapterObj : ScriptableObject
{
	public DictionaryChapterData param_ = new DictionaryChapterData();
}
