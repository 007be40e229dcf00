using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// Parameters of the current play that the server hands over: the battle about to start (seed,
/// music, turn limit, chain bonus packages), whether a mission or speedrun is waiting to be
/// resumed, and the login bonuses received at login.
/// </summary>
[System.Serializable]
public class DataParam
{
	/// <summary>
	/// Random seed of the next battle.
	/// </summary>
	public int seed;
	/// <summary>
	/// BGM ids (0: the default music).
	/// </summary>
	public int quest_bgm_id;
	public int battle_bgm_id;
	public int battle_boss_bgm_id;
	/// <summary>
	/// Turn limit of the next battle.
	/// </summary>
	public int battle_limited_turn;
	/// <summary>
	/// Chain bonus packages of the next battle (0: none).
	/// </summary>
	public int chain_bonus_package_id_normal;
	public int chain_bonus_package_id_boss;
	/// <summary>
	/// Unfinished battle at login: 0 none, 1 a mission, 2 a speedrun.
	/// </summary>
	public int return_mission_;

	/// <summary>
	/// Login bonuses received at login, by kind (id prefix 3300 monthly, 3301 achievement, 3500
	/// special).
	/// </summary>
	public List<LoginbonusData> LoginbonusMonthlyData = new List<LoginbonusData>();
	public List<LoginbonusData> LoginbonusAchievementDataList = new List<LoginbonusData>();
	public List<LoginbonusData> LoginbonusSpecialDataList = new List<LoginbonusData>();
}
