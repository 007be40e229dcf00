using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>A chain bonus of a package, its lottery weight and its conditions.</summary>
	public class DicChainBonusLottery : ApiStructBase
	{
		public int chain_bonus_id;
		public int lottery_weight;
		public int lottery_limit;
		public List<DicChainBonusCondition> bonus_content;
	}
}
