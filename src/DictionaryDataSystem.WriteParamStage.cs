public partial class DictionaryDataSystem
{
	/// <summary>
	/// An enemy's parameters for in_stage: Visual and Attack need no level stats (the table's own
	/// values); All adds the stats of the level written in the enemy id.
	/// </summary>
	public BattleParam.CharacterParam GetEnemyParam(int in_id, BattleParam.WriteParamStage in_stage)
	{
		if (in_stage == BattleParam.WriteParamStage.All)
		{
			return GetEnemyParam(in_id, GetEnemyLevel(in_id));
		}
		return GetEnemyParam(in_id);
	}
}
