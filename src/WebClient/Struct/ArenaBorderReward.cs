using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The prizes of one ranking band.</summary>
	public class ArenaBorderReward : ApiStructBase
	{
		public int border_top;
		public int border_bottom;
		public List<ArenaReward> arena_reward;
	}
}
