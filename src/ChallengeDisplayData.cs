/// <summary>
/// One challenge (achievement) as the challenge screen shows it. status_ 3 and 4 mean achieved;
/// sort_type_ orders the list (0 achieved, 1 in progress, 2 other); is_new_ is 1 for a new one.
/// </summary>
public class ChallengeDisplayData
{
	public int id_;
	public int category_type_;
	public int status_;
	public int item_id_;
	public int item_count_;
	public string title_ = string.Empty;
	/// <summary>
	/// Seconds left when the list was received.
	/// </summary>
	public int remain_time_;
	public int is_new_;
	public int sort_type_;
	public int current_point_;
	public int need_point_;
}
