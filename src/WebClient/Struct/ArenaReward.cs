namespace WebClient.Struct
{
	/// <summary>One prize: an item and its count.</summary>
	public class ArenaReward : ApiStructBase
	{
		public int reward_master_id;
		public int reward_count;
	}
}
