namespace BattleParam
{
	/// <summary>
	/// How much of an enemy's parameters a caller needs: its look (model and attribute), its
	/// attack side, or everything with the stats of its level.
	/// </summary>
	public enum WriteParamStage
	{
		Visual = 0,
		Attack = 1,
		All = 2,
	}
}
