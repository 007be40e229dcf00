public partial class QuestEventData
{
	/// <summary>
	/// Kind of a quest step (event_type of a floor's wave). The talk kinds 1 to 3 are also the
	/// type column of the category tables: 1 thanks, 2 chatter, 3 introduction.
	/// </summary>
	public enum TYPE
	{
		NORMAL = 0,
		THANKS = 1,
		DIVERGENCE = 2,
		INTRODUCE = 3,
		BATTLE = 4,
		BOSS = 5,
		GET_ITEM = 6,
		FORDUN = 7,
	}
}
