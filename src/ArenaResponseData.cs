//============================================================
// 闘技場ランキングAPIデータ置き場です。
//============================================================

//------------------------------
// レスポンスデータ基底クラスです。
//------------------------------

public class ArenaResponseData
{ 
}

//------------------------------
// 闘技場TOPAPIデータ構造体です。
//------------------------------

public class ArenaTopResponseData : ArenaResponseData
{
    /// <summary>
    /// These response classes use public fields with no initializers, so ints start at 0 and
    /// references start as null until filled.
    /// </summary>
    public int banner_info;
    public int campaign_info;
    /// <summary>
    /// The array is null until assigned, so readers need a null check before using it.
    /// </summary>
    public int[] unlock_state;
    public int be_attack_num;
    public int battle_score;
    public int rank;
    public int battle_medal;

   
}

//------------------------------
// 敵情報構造
//------------------------------
public class ArenaPvpEnemyData
{
    /// <summary>
    /// In this class, both id and name are ints.
    /// </summary>
    public int id;             // 相手のユニークID
    public int name;            // 表示用ユーザー名
    public int rank;
    public int score;   
    public int get_medal;
	public ArenaEnemyData defence_list;

	/// <summary>
	/// The constructor gives non-zero defaults: a score of 1000 and 3 medals, with ids and rank at
	/// 0.
	/// </summary>
	public ArenaPvpEnemyData()
	{
		id = 0;
		name = 0;
		rank = 0;
		score = 1000;
		get_medal = 3;
		// defence_list is created here, so a newly constructed enemy never has a null defence
		// list.
		defence_list = new ArenaEnemyData();
	}
}

//----------------------------------
// PvP敵情報取得APIのデータ構造体です。
//----------------------------------

public class ArenaSearchEnemyResponseData : ArenaResponseData
{
	/// <summary>
	/// Unlike ArenaPvpEnemyData, this list has no initializer and stays null until assigned.
	/// </summary>
	public System.Collections.Generic.List<ArenaPvpEnemyData> enemy_list;
}

//----------------------------------------------------
// PVP戦闘開始APIのデータ構造体です。
//----------------------------------------------------

public class ArenaBattleEnemyResponseData : ArenaResponseData
{
    /// <summary>
    /// Only a battle point value is carried by this response.
    /// </summary>
    public int battle_point;
}

//----------------------------------
// Boss敵情報取得APIのデータ構造体です。
//----------------------------------
public class ArenaBossListResponseData : ArenaResponseData
{
    /// <summary>
    /// Describes a single boss entry; the unlock and defeat booleans default to false.
    /// </summary>
    public int id;
    public string name;
    public int cg_id;
    public int lv;
    public bool unlock;
    public bool defeat;
    public int time;
    public int get_gem;
    public int get_medal;
}

//----------------------------------------------------
// Boss戦闘開始APIのデータ構造体です。
//----------------------------------------------------

public class ArenaBattleBossResponseData : ArenaResponseData
{
    /// <summary>
    /// This has the same shape as the PvP battle start response, but it is a separate type.
    /// </summary>
    public int battle_point;
}

//------------------------------
// 戦績数情報構造体です。
//------------------------------
public class ArenaResultWeekData
{
    /// <summary>
    /// Used three times in ArenaResultResponseData, for the now, before and best periods.
    /// </summary>
    public int rank;
    public int score;   // 記録のスコア
    public int battle_num;
}


//----------------------------------------------------
// PVP結果APIのデータ構造体です。
//----------------------------------------------------

public class ArenaResultResponseData : ArenaResponseData
{
    /// <summary>
    /// All three period records are null until assigned.
    /// </summary>
    public ArenaResultWeekData now;
    public ArenaResultWeekData before;
    public ArenaResultWeekData best;
}


//------------------------------
// 戦績構造
//------------------------------
public class ArenaRecordBattleData
{
    /// <summary>
    /// Unlike ArenaPvpEnemyData, defence_list here has no constructor to create it, so it starts
    /// null.
    /// </summary>
    public int result;
    public int user_id;
    public string name;     // 表示用ユーザー名
    public int lv;          
	public int score;
	public int get_medal;
	public ArenaEnemyData defence_list;
}

//----------------------------------------------------
// PVP戦績リストAPIのデータ構造体です。
//----------------------------------------------------

public class ArenaRecordResponseData : ArenaResponseData
{
	/// <summary>
	/// The battle list is null until assigned.
	/// </summary>
	public System.Collections.Generic.List<ArenaRecordBattleData> battle_list;
}




//------------------------------
// ランキング構造
//------------------------------
public class ArenaRankingUserData
{
    /// <summary>
    /// Holds one ranking row; its fields default to 0 and null.
    /// </summary>
    public int rank;
    public string name;
    public int lv;
    public int score;
}

//----------------------------------------------------
// ランキングAPIのデータ構造体です。
//----------------------------------------------------

public class ArenaRankingResponseData : ArenaResponseData
{
    /// <summary>
    /// The ranking list is null until assigned.
    /// </summary>
    public System.Collections.Generic.List<ArenaRankingUserData> ranking_list;
}

//------------------------------
// 報酬構造
//------------------------------
public class ArenaRewardLevel
{
    /// <summary>
    /// Holds one reward tier with three int fields that default to 0.
    /// </summary>
    public int border;
    public int item;
    public int number;
}

//----------------------------------------------------
// 報酬APIのデータ構造体です。
//----------------------------------------------------

public class ArenaRewardResponseData : ArenaResponseData
{
    /// <summary>
    /// The reward list is null until assigned.
    /// </summary>
    public System.Collections.Generic.List<ArenaRewardLevel> reward_list;
}




//----------------------------------------------------
// PVP結果APIのデータ構造体です。
//----------------------------------------------------

public class ArenaPvpResultResponseData : ArenaResponseData
{
    /// <summary>
    /// The medal, rank and score fields default to 0.
    /// </summary>
    public int medal;
    public int rank;
    public int score;
}

//----------------------------------------------------
// BOSS結果APIのデータ構造体です。
//----------------------------------------------------

public class ArenaBossResultResponseData : ArenaResponseData
{
    /// <summary>
    /// The medal and gem fields default to 0.
    /// </summary>
    public int medal;
    public int gem;
}
