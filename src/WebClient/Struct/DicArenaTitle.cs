namespace WebClient.Struct
{
	/// <summary>An arena title rank and what it takes.</summary>
	public class DicArenaTitle : ApiStructBase
	{
		public int title_rank;
		public int battle_score;
		public int acquisition_battle_medal;
	}
}
