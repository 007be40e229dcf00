using UnityEngine;

/// <summary>
/// The player's arena status at the top of the arena screens: the title's symbol (by the score)
/// and name (the server's), score, ranking and medals, read from the arena system.
/// </summary>
public class ArenaTopStatus : MonoBehaviour
{
	[SerializeField]
	private UISprite decoration_;
	[SerializeField]
	private UILabel title_label_;
	[SerializeField]
	private UILabel score_label_;
	[SerializeField]
	private UILabel ranking_label_;
	[SerializeField]
	private UILabel medal_label_;

	/// <summary>
	/// Shows the status when the panel is spawned.
	/// </summary>
	public void InitStatus()
	{
		SetStatus();
	}

	/// <summary>
	/// Shows the current values of the arena system.
	/// </summary>
	public void SetStatus()
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;
		ArenaSelfData self_data = arena_system.self_data;

		if (decoration_ != null)
		{
			decoration_.spriteName = arena_system.GetDecorationNameFromScore(self_data.score);
		}
		if (title_label_ != null)
		{
			title_label_.text = self_data.title_name;
		}
		if (score_label_ != null)
		{
			score_label_.text = self_data.score.ToString();
		}
		if (ranking_label_ != null)
		{
			ranking_label_.text = self_data.rank.ToString();
		}
		if (medal_label_ != null)
		{
			medal_label_.text = arena_system.medal.ToString();
		}
	}
}
