/*
 * Holds the arena top state as plain fields: score, ranking, medals, a boss count, flags, a reward
 * result, streak values, a title name and an end time. update_remaining_time alone is a long.
 */
namespace WebClient.Struct
{
	/// <summary>The player's arena state shown on the arena top.</summary>
	public class ArenaInfo : ApiStructBase
	{
		public int battle_score;
		public int battle_ranking;
		public int battle_medal;
		public int boss_number;
		public int defense_flag;
		public int reward_result_code;
		public string reward_result_message;
		public int succession_victory;
		public int succession_victory_time;
		public long update_remaining_time;
		public string battle_title_name;
		public int arena_end_time;
	}
}
