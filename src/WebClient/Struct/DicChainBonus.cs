namespace WebClient.Struct
{
	/// <summary>Master row of a chain bonus.</summary>
	public class DicChainBonus : ApiStructBase
	{
		public int chain_bonus_id;
		public int effect_type;
		public int effect_amount;
		public int buffer_time;
	}
}
