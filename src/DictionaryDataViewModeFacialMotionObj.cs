using UnityEngine;

/// <summary>
/// One DictionaryViewModeFacialMotion row kept as an asset; DictionaryDataViewModeFacialMotion gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataViewModeFacialMotionObj : ScriptableObject
{
	public DictionaryViewModeFacialMotion param_ = new DictionaryViewModeFacialMotion();
}
