namespace WebClient.Struct
{
	/// <summary>The player's current, best and last arena records.</summary>
	public class ArenaRankingRecord : ApiStructBase
	{
		public ArenaRankingRecordData current_record;
		public ArenaRankingRecordData highest_record;
		public ArenaRankingRecordData last_record;
	}
}
