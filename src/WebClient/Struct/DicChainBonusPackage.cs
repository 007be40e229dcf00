using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>A package of chain bonuses a battle draws from.</summary>
	public class DicChainBonusPackage : ApiStructBase
	{
		public int package_id;
		public List<DicChainBonusLottery> chain_bonus_list;
	}
}
