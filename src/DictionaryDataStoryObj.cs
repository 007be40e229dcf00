using UnityEngine;

/// <summary>
/// One DictionaryStoryData row kept as an asset; DictionaryDataStory gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataStoryObj : ScriptableObject
{
	public DictionaryStoryData param_ = new DictionaryStoryData();
}
