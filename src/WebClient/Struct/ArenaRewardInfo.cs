using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The reward table of the arena ranking.</summary>
	public class ArenaRewardInfo : ApiStructBase
	{
		public List<ArenaBorderReward> arena_border_reward;
	}
}
