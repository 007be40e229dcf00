/// <summary>
/// The detail of one challenge (achievement): progress, state, reward and texts.
/// </summary>
public class ChallengeDetailData
{
	public int id_;
	public int need_point_;
	public int current_point_;
	public int detail_status_;
	public int reward_id_;
	public int reward_cnt_;
	public string text_ = string.Empty;
	public string title_ = string.Empty;
}
