using UnityEngine;

/// <summary>
/// One DictionarySkillGrowth row kept as an asset; DictionaryDataSkillGrowth gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataSkillGrowthObj : ScriptableObject
{
	public DictionarySkillGrowth param_ = new DictionarySkillGrowth();
}
