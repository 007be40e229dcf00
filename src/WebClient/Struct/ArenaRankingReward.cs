using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The ranking reached last season and its prizes.</summary>
	public class ArenaRankingReward : ApiStructBase
	{
		public int ranking;
		public List<ArenaReward> arena_reward;
	}
}
