namespace WebClient.Struct
{
	/// <summary>A condition for drawing a chain bonus.</summary>
	public class DicChainBonusCondition : ApiStructBase
	{
		public int lottery_cond_id;
		public int lottery_cond_num;
		public int lottery_cond_expression;
	}
}
