/*
 * Holds one season record as plain int fields: score, ranking, and wins and losses in attack and
 * in defence.
 */
namespace WebClient.Struct
{
	/// <summary>One arena season record.</summary>
	public class ArenaRankingRecordData : ApiStructBase
	{
		public int battle_score;
		public int ranking;
		public int victory;
		public int defeat;
		public int defense_victory;
		public int defense_defeat;
	}
}
