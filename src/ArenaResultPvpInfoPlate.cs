/*
 * Fills the PvP comparison plate, player against enemy, each time it is spawned from the pool.
 * Awake caches the arena system and user parameters. OnSpawned takes the currently selected enemy
 * and rebuilds every field. The win or loss shown here comes from the sign of the arena system's
 * add_score, not from the battle result. From that sign the plate sets the titles, class sprites,
 * ranks, names and the score change for both sides, with the enemy's change always the negation of
 * the player's.
 */
using UnityEngine;

using Facebook.MiniJSON;


public class ArenaResultPvpInfoPlate : MenuPrefabBase
{
	ArenaSystem arena_system_;
	UserParam user_param_;

	/// <summary>
	/// Snapshot of the selected enemy taken on spawn, read by SetClass, SetRank, SetName and
	/// SetScore.
	/// </summary>
	private ArenaEnemyBaseData enemy_data_;

	// 勝敗表示
	[SerializeField]
	private GameObject player_win_obj_;
	[SerializeField]
	private GameObject player_lose_obj_;
	[SerializeField]
	private GameObject enemy_win_obj_;
	[SerializeField]
	private GameObject enemy_lose_obj_;

	[SerializeField]
	private UISprite player_class_sprite_;
	[SerializeField]
	private UISprite enemy_class_sprite_;

	// ランク数
	[SerializeField]
	private UILabel player_rank_text_;
	[SerializeField]
	private UILabel enemy_rank_text_;

	// 名前
	[SerializeField]
	private UILabel player_name_text_;
	[SerializeField]
	private UILabel enemy_name_text_;

	// 得点表示
	[SerializeField]
	private GameObject player_add_obj_;
	[SerializeField]
	private GameObject enemy_add_obj_;
	[SerializeField]
	private UILabel player_add_text_;
	[SerializeField]
	private UILabel enemy_add_text_;
	[SerializeField]
	private GameObject player_reduce_obj_;
	[SerializeField]
	private GameObject enemy_reduce_obj_;
	[SerializeField]
	private UILabel player_reduce_text_;
	[SerializeField]
	private UILabel enemy_reduce_text_;

	// 総合得点
	[SerializeField]
	private UILabel player_score_text_;
	[SerializeField]
	private UILabel enemy_score_text_;

	/// <summary>
	/// Decided by the sign of add_score in SetParameter.
	/// </summary>
	bool self_win_ = true;

	void Awake()
	{
		arena_system_ = GameSystem.instance.data_system.arena_system;
		user_param_ = GameSystem.instance.data_system.user_param;
	}

	void OnSpawned()
	{
		// Reads select_enemy_base_data at spawn time, so the enemy must be selected before the
		// plate is spawned.
		enemy_data_ = arena_system_.select_enemy_base_data;
		SetParameter();
	}

	void OnDespawned()
	{

	}

	void SetParameter()
	{
		int add_score = arena_system_.add_score;
		// Zero counts as a win: with add_score 0 the player is shown as the winner.
		if (add_score >= 0)
		{
			self_win_ = true;
		}
		else
		{
			self_win_ = false;

		}
		// Every setter reads self_win_ or enemy_data_, so those must be set before this sequence
		// runs.
		SetTitle();
		SetClass();
		SetRank();
		SetName();
		SetScore();
	}

	void SetTitle()
	{
		if (self_win_)
		{
			player_win_obj_.SetActive(true);
			player_lose_obj_.SetActive(false);
			enemy_lose_obj_.SetActive(true);
			enemy_win_obj_.SetActive(false);
		}
		else
		{
			player_lose_obj_.SetActive(true);
			player_win_obj_.SetActive(false);
			enemy_win_obj_.SetActive(true);
			enemy_lose_obj_.SetActive(false);
		}
	}

	void SetClass()
	{
		int self_score = arena_system_.self_data.score;
		player_class_sprite_.spriteName = arena_system_.GetDecorationNameFromScore(self_score);

		// The enemy's class uses its score minus add_score. For example, score_ 1200 with
		// add_score 30 gives 1170, the same total that SetScore shows.
		int enemy_base_score = enemy_data_.score_ - arena_system_.add_score;
		enemy_class_sprite_.spriteName = arena_system_.GetDecorationNameFromScore(enemy_base_score);
	}

	void SetRank()
	{
		var user_level = GameSystem.instance.data_system.user_param.level;
		string user_level_text = string.Empty;
		// Level 0 is shown as "-" rather than "0"; the enemy rank below uses the same rule.
		if (user_level == 0)
		{
			user_level_text = "-";
		}
		else
		{
			user_level_text = string.Empty + user_level.ToString();
		}
		player_rank_text_.text = user_level_text;

		int enemy_level = enemy_data_.rank_;
		string enemy_level_text = string.Empty;
		if (enemy_level == 0)
		{
			enemy_level_text = "-";
		}
		else
		{
			enemy_level_text = string.Empty + enemy_level.ToString();
		}
		enemy_rank_text_.text = enemy_level_text;
	}

	void SetName()
	{
		player_name_text_.text = user_param_.user_name;
		enemy_name_text_.text = enemy_data_.name_;
	}

	void SetScore()
	{

		UILabel main_text;
		UILabel enemy_text;

		// Picks which labels are visible and which receive text; the hidden pair keep whatever
		// text they had before.
		if (self_win_)
		{
			player_add_obj_.SetActive(true);
			player_reduce_obj_.SetActive(false);
			enemy_add_obj_.SetActive(false);
			enemy_reduce_obj_.SetActive(true);
			main_text = player_add_text_;
			enemy_text = enemy_reduce_text_;
		}
		else
		{
			player_add_obj_.SetActive(false);
			player_reduce_obj_.SetActive(true);
			enemy_add_obj_.SetActive(true);
			enemy_reduce_obj_.SetActive(false);
			main_text = player_reduce_text_;
			enemy_text = enemy_add_text_;
		}

		// With add_score 30 the player shows "+30" and the enemy "-30". With -20 they show "-20"
		// and "+20". With 0 both show "+0".
		int top_score = arena_system_.add_score;
		int base_score = arena_system_.self_data.score;

		string diff_text = string.Empty;
		if (top_score >= 0)
		{
			diff_text = "+" + top_score.ToString();
		}
		else
		{
			diff_text = string.Empty + top_score.ToString();
		}
		main_text.text = diff_text;
		// The player's total is self_data.score as it stands, with no adjustment.
		player_score_text_.text = "(" + base_score.ToString() + ")";

		int e_top_score = -arena_system_.add_score;
		// The enemy total is score_ minus add_score, for example 1200 - 30 = 1170.
		int e_base_score = enemy_data_.score_ + e_top_score;
		string e_diff_text = string.Empty;
		if (e_top_score >= 0)
		{
			e_diff_text = "+" + e_top_score.ToString();
		}
		else
		{
			e_diff_text = string.Empty + e_top_score.ToString();
		}
		enemy_text.text = e_diff_text;
		enemy_score_text_.text = "(" + e_base_score.ToString() + ")";
	}
}
