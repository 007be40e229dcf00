namespace WebClient.Struct
{
	/// <summary>One opponent of the matching list.</summary>
	public class ArenaMatchUser : ApiStructBase
	{
		public int user_id;
		public string user_name;
		public int battle_score;
		public int battle_ranking;
		public int costume_id;
		public int equipment_id;
		public int win_flag;
	}
}
