using UnityEngine;

/// <summary>
/// One BattleParam.CharacterParam row kept as an asset; DictionaryDataEnemyParam gathers the rows of its registered assets.
/// </summary>
[System.Serializable]
public class DictionaryDataEnemyParamObj : ScriptableObject
{
	public BattleParam.CharacterParam param_ = new BattleParam.CharacterParam();
}
