/*
 * Data holders for the arena screens, plus a component that fills the character window once. The
 * plain classes carry the player's standing, opponents, bosses, ranking rows, records and reward
 * brackets; ArenaSystem fills them from server responses and keeps them. ArenaPlayerDetail polls
 * each frame until the "CharacterWindow" prefab exists. It then hands that window the player's
 * weapon and costume, looked up by the instance ids in ArenaSystem.player_data, and stops polling.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アリーナシステム自身のデータ構造
/// </summary>
public class ArenaSelfData {
	public int score = 0;
	public int rank = 0;
	public int medal = 0;
	public int boss_number = 0;
	public bool defense_flag = false;

	public int reward_result_code = 0;
	public string reward_result_message = string.Empty;

	// ランキング用変更箇所
	public string title_name = string.Empty;
	/// <summary>
	/// Rank picked from the arena rank dictionary for the current score;
	/// ArenaSystem.GetDecorationName turns values 1 to 14 into a symbol key.
	/// </summary>
	public int title_type = 0;
	public int reward_medal = 0;

	/// <summary>
	/// combo_time is counted in seconds: ArenaMain.Update subtracts one per elapsed second and
	/// zeroes combo when it runs out.
	/// </summary>
	public int combo = 0;
	public int combo_time = 0;

	//倍付けタイム
	public int ranking_time = 0;
}

/// <summary>
/// One party slot of an opponent; index_ is its position in the party, and costume and weapon start
/// as fresh objects, so they are not null right after construction.
/// </summary>
public class ArenaEnemySoloData {
	public int		index_ = 0;
	public UserEquipParam	costume_ = new UserEquipParam();
	public UserEquipParam	weapon_ = new UserEquipParam();
}

/// <summary>
/// バトル画面に渡すランダムPvPの相手情報
/// </summary>
[SerializeField]
public class BattlePvPEnemyData {
	public UserEquipParam	costume_ = new UserEquipParam();
	public UserEquipParam	weapon_ = new UserEquipParam();
}

/// <summary>
/// 相手基本情報のデータ構造
/// </summary>
public class ArenaEnemyBaseData{
	public string		name_ = string.Empty;		// プレイヤー名
	/// <summary>
	/// These defaults stay until a conversion in ArenaSystem overwrites them; the defense-record
	/// conversion sets rank_ to 0.
	/// </summary>
	public int			rank_ = 999;				// 順位
	public int			score_ = 999999999;			// スコア
	public int			medal_ = 3;
}

public class ArenaEnemyData : ArenaEnemyBaseData {
	public int			id_;						// プレイヤーID
	public string		friend_code_ = string.Empty;// フレンドコード
	public int			weapon_id_;					// 装備ID
	public int			armor_id_;					// 装備ID
	public bool			win_;						// 勝利したか

	/// <summary>
	/// Neither matching-list conversion in ArenaSystem adds to this list, so entries built there
	/// keep it empty.
	/// </summary>
	public List<ArenaEnemySoloData> param_ = new List<ArenaEnemySoloData>();

	/// <summary>
	/// Both matching-list conversions set this to false for each new entry.
	/// </summary>
	public bool			load_end;
}

public class ArenaBossData{
	public bool defeat_ = false;
	public bool lock_ = false;
	public string name_ = string.Empty;

	/// <summary>
	/// Defaults to 43200; ConvGetBossListData replaces it with the server's refresh_time and marks
	/// the boss defeated whenever it is nonzero.
	/// </summary>
	public int wait_ = 12*60*60;
	public int prize_medal_ = 3;
	public int prize_gem_ = 2;
	public int prize_bp_ = 3;

	public int mission_id_ = 0;
	public int boss_id_ = 0;
	public int unlock_story_ = 0;
	public int level_ = 1;
}
/// <summary>
/// ランキングの基本情報
/// </summary>
public class ArenaRankingData {
	/// <summary>
	/// Filled from the server's record number in ConvGetRankingListData.
	/// </summary>
	public int			index_;						// 数
	public string		name_ = string.Empty;		// プレイヤー名
	public int			rank_;						// 順位
	public int			lv_;						// レベル
	public int			score_;						// スコア

	// ランキング用変更
	public int			title_;

	public int			armor_id_;					// 装備ID
	public int			armor_lv_;					// 装備LV
	public int			armor_rare_;				// 装備レアリティ

	public int			weapon_id_;					// 装備ID
	public int			weapon_lv_;					// 装備LV
	public int			weapon_rare_;				// 装備レアリティ
}

/// <summary>
/// 戦績情報
/// </summary>
public class ArenaResultSoloData {
	public int			ranking_;					// 順位
	public int			score_;						// スコア

	public int			victory_;					// 勝利数
	public int			defeat_;					// 敗北数
	public int			def_victory_;				// 防衛勝利数
	public int			def_defeat_;				// 防衛敗北数
}

/// <summary>
/// 戦績情報
/// </summary>
public class ArenaResultData {
	public ArenaResultSoloData current_record_ = new ArenaResultSoloData();		// 今回の戦績
	public ArenaResultSoloData last_record_ = new ArenaResultSoloData();		// 前回の戦績
	public ArenaResultSoloData highest_record_ = new ArenaResultSoloData();		// 最高記録
}

/// <summary>
/// 報酬情報
/// </summary>
public class ArenaRewardSoloData {
	public int			master_id_;
	public int			number_;					// 数
}

/// <summary>
/// 報酬情報
/// </summary>
public class ArenaRewardData {
	public int			border_top_;				// 上位表示ボーダー数値
	public int			border_bottom_;				// 下位表示ボーダー数値

	public List<ArenaRewardSoloData> reward_ = new List<ArenaRewardSoloData>();
}

/// <summary>
/// 防衛戦績情報
/// </summary>
public class ArenaRecordData : ArenaEnemyBaseData {
	public int			defense_result_;			// リザルト勝利数
	public int			user_id_;					// プレイヤーID
	public long			battle_id_;					// バトルID
	public int			lv_;						// プレイヤーレベル
	/// <summary>
	/// Server revenge flag kept as an int; in DummyRecordData only the entry at i == 3 gets 1.
	/// </summary>
	public int			revenge_;

	//ランキング変更用
	public int			battle_title_;

	public int			armor_id_;					// 装備ID
	public int			armor_lv_;					// 装備LV
	public int			armor_rare_;				// 装備レアリティ

	public int			weapon_id_;					// 装備ID
	public int			weapon_lv_;					// 装備LV
	public int			weapon_rare_;				// 装備レアリティ
	
	//ポッケの中身
	public List<ArenaEnemySoloData> param_ = new List<ArenaEnemySoloData>();
}

/// <summary>
/// Opens the character window for the local player by pushing equipment into CharacterWindowManager
/// once the prefab is available.
/// </summary>
public class ArenaPlayerDetail : MonoBehaviour {
	private ArenaMain main_;
	private ArenaSystem arena_system_;

	private bool set_param_end_;

	/// <summary>
	/// Looked up by object name on first use and cached; a scene without an object named
	/// "ArenaMain" makes this lookup fail.
	/// </summary>
	private ArenaMain main {
		get {
			if(main_ == null) {
				main_ = GameObject.Find("ArenaMain").GetComponent<ArenaMain>();
			}
			
			return main_;
		}
	}

	private ArenaSystem arena_system {
		get {
			if(arena_system_ == null) {
				arena_system_ = GameSystem.instance.data_system.arena_system;
			}
			
			return arena_system_;
		}
	}
	
	// Use this for initialization
	public void Start () {
		// Resetting here makes Update fill the window again after a restart of the component.
		set_param_end_ = false;
	}

	void OnEnable () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The prefab may not exist on the first frames, so this retries every frame until
		// GetPrefab returns a window.
		if(!set_param_end_) {
			GameObject window = main.prefab_manager_.GetPrefab("CharacterWindow");
			if (window != null) {
				UserParam up = GameSystem.instance.data_system.user_param;
				// The arena player data stores instance ids; the actual equip parameters come from
				// the user's own inventory.
				UserEquipParam weapon = up.get_weapon_instance_data(arena_system.player_data.instance_weapon_id);
				UserEquipParam costume = up.get_costume_instance_data(arena_system.player_data.instance_costume_id);
				
				window.GetComponent<CharacterWindowManager>().SetWindowData(weapon, costume, CloseWindow);
				// Set only after a successful hand-off so the window data is pushed once.
				set_param_end_ = true;
			}
		}
	}
	
	private void CloseWindow(){

	}
}
