namespace WebClient.Struct
{
	/// <summary>
	/// Progress of one achievement (challenge): points reached and needed, state, reward and
	/// texts.
	/// </summary>
	public class AchievementProgressData : ApiStructBase
	{
		public int achievement_id { get; set; }
		public int status { get; set; }
		public int current_point { get; set; }
		public int need_point { get; set; }
		public int reward_id { get; set; }
		public int reward_cnt { get; set; }
		public string title { get; set; } = string.Empty;
		public string text { get; set; } = string.Empty;
	}
}
