/// <summary>
/// 敵の変動パラメータ
/// The range an enemy's stats move in with its level: the min values are the stats at level 1,
/// the max values those at the highest level (see DictionaryDataSystem.GetEnemyParam).
/// </summary>
[System.Serializable]
public class EnemyVariableParamData
{
	public int variable_min_hp_;
	public int variable_max_hp_;
	public int variable_min_attack_;
	public int variable_max_attack_;
	public int variable_min_defense_;
	public int variable_max_defense_;
}
