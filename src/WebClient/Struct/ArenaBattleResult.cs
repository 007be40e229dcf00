namespace WebClient.Struct
{
	/// <summary>Rewards of an arena battle (attack or defense).</summary>
	public class ArenaBattleResult : ApiStructBase
	{
		public int battle_medal;
		public int stone;
		public int battle_score;
		public int exp;
	}
}
