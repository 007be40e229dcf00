namespace WebClient.Struct
{
	/// <summary>
	/// One row of the arena ranking: position, score and title, and the player's name, level and
	/// equipped costume and weapon.
	/// </summary>
	public class ArenaUserRanking : ApiStructBase
	{
		public int recoad_number { get; set; }
		public int rank { get; set; }
		public int battle_score { get; set; }
		public int battle_title { get; set; }
		public string user_name { get; set; } = string.Empty;
		public int user_lv { get; set; }
		public int costume_id { get; set; }
		public int costume_lv { get; set; }
		public int costume_rarity { get; set; }
		public int weapon_id { get; set; }
		public int weapon_lv { get; set; }
		public int weapon_rarity { get; set; }
	}
}
