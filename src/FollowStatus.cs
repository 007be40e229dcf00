/*
 * Shows follow and follower counts in two labels. The follow count is paired with a cap read from
 * the user-rank dictionary entry for the player's level.
 */
using UnityEngine;

/// <summary>
/// フレンド数状態管理用クラス
/// </summary>
public class FollowStatus : MonoBehaviour
{
	/************************************************************/
	/// フォロワー数管理用テキスト
	[SerializeField]
	UILabel follower_count;
	
	/// フォロー数管理用テキスト
	[SerializeField]
	UILabel follow_count;
	
	/// フォロー上限数
	int num_follow_max_;

	/// フォロー数
	int num_following_;
	/// フォロワー数
	int num_follower_;

	/// <summary>
	/// 初期化用
	/// </summary>
	public void Initialize()
	{
		int level = GameSystem.instance.data_system.user_param.level;
		var pattern_ = GameSystem.instance.data_system.dictionary_data_system.
			GetUserRankDictionary(level);
		// Call Initialize before setting num_following, or the cap shown is 0.
		num_follow_max_ = pattern_.friend;
	}

	/// <summary>
	/// フォロー数
	/// </summary>
	public int num_following{
		get{return num_following_;}
		set{
			num_following_ = value;
			// N0 adds group separators. For example, 1234 following with a cap of 50 gives フォロー
			// 1,234 / 50 under a culture that uses commas.
			follow_count.text = "フォロー " + num_following_.ToString("N0") + " / "
				+ num_follow_max_.ToString("N0") ;
		}
	}

	/// <summary>
	/// フォロワー数
	/// </summary>
	public int num_follower {
		get{ return num_follower_; }
		set{
			num_follower_ = value;
			follower_count.text = "フォロワー " + num_follower.ToString("N0");
		}
	}
}
