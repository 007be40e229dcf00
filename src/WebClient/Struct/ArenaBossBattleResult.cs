namespace WebClient.Struct
{
	/// <summary>Rewards of an arena boss battle.</summary>
	public class ArenaBossBattleResult : ApiStructBase
	{
		public int battle_medal;
		public int stone;
		public int gem;
		public int exp;
	}
}
