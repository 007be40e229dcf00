/*
 * Holds one defence record as plain fields: the attacker's identity and arena values, costume and
 * weapon ids with their levels and rarities, the result and a revenge value. Only the record id is
 * a long.
 */
namespace WebClient.Struct
{
	/// <summary>One attack on the player's defense party.</summary>
	public class ArenaDefenseRecord : ApiStructBase
	{
		public long defense_record_id;
		public int user_id;
		public string user_name;
		public int user_lv;
		public int battle_medal;
		public int battle_score;
		public int battle_title;
		public int costume_id;
		public int costume_lv;
		public int costume_rarity;
		public int weapon_id;
		public int weapon_lv;
		public int weapon_rarity;
		public int defense_result;
		public int revenge_flag;
	}
}
