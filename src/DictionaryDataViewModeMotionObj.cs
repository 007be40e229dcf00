using UnityEngine;

/// <summary>
/// One DictionaryViewModeMotion row kept as an asset; DictionaryDataViewModeMotion gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataViewModeMotionObj : ScriptableObject
{
	public DictionaryViewModeMotion param_ = new DictionaryViewModeMotion();
}
