using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>One page of the arena ranking.</summary>
	public class ArenaRankingList : ApiStructBase
	{
		public List<ArenaUserRanking> arena_user_ranking;
		public int update_time;
	}
}
