using UnityEngine;

/// <summary>
/// One DictionaryPose row kept as an asset; DictionaryDataPose gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataPoseObj : ScriptableObject
{
	public DictionaryPose param_ = new DictionaryPose();
}
