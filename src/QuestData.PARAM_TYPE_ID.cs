public partial class QuestData
{
	/// <summary>
	/// The battle kinds among the quest steps (Param.type_), on the numbers of QuestEventData.TYPE:
	/// a normal battle, a boss, a player's team and an event boss.
	/// </summary>
	public enum PARAM_TYPE_ID
	{
		NORMAL = (int)QuestEventData.TYPE.BATTLE,
		BOSS = (int)QuestEventData.TYPE.BOSS,
		PVP = 8,
		EVENTBOSS = 9,
	}
}
