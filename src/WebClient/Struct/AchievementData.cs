/*
 * Holds one achievement row as plain public fields: ids, status, the reward and its count, a
 * title, the remaining time and point progress.
 */
namespace WebClient.Struct
{
	/// <summary>One challenge in the achievement list.</summary>
	public class AchievementData : ApiStructBase
	{
		public int achievement_id;
		public int type;
		public int status;
		public int reward_id;
		public int reward_cnt;
		public string title;
		public int remain_time;
		public int is_new;
		public int current_point;
		public int need_point;
	}
}
