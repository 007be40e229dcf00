/*
 * Holds a serializable snapshot of battle state: the scene to return to, speedrun flags,
 * per-character state for both parties, running result totals and quest wave progress.
 * BackupCharaParam, BattleResult and QuestBackup are plain field holders nested inside
 * BackupBattleParam, and Clone produces a second BackupBattleParam that shares those nested
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトル画面に渡されるパラメータのバックアップ保持用
/// </summary>
[System.Serializable]
public class BackupBattleParam {
    /// <summary>
    /// バトルパラメータ
    /// </summary>
    public BACKUP_SCENE backup_scene_;
    public bool         is_speedrun_revenge_;                               // スピードランのリベンジ中か
    
    public int          is_speedrun_select_party_;                          // どのパーティを編成したか(命石)

    /// <summary>
    /// Both party lists start empty rather than null, so callers can add entries without a null
    /// check.
    /// </summary>
    public List<BackupCharaParam>   backup_player_party_list_ = new List<BackupCharaParam>();
    public List<BackupCharaParam>   backup_enemy_party_list_  = new List<BackupCharaParam>();

    public BattleResult             backup_battle_result_ = new BattleResult();
    
    public QuestBackup              backup_quest_ = new QuestBackup();
    
    /// <summary>
    /// Clone this instance.
    /// </summary>
    public BackupBattleParam Clone() {
        // Field-by-field copy into a new instance. The two lists, backup_battle_result_ and
        // backup_quest_ are reference types, so the clone holds the same objects as this one:
        // adding a character or changing a total through either instance is visible through both,
        // and the objects made by the new instance's own initializers are discarded.
        BackupBattleParam ret = new BackupBattleParam();
        ret.backup_enemy_party_list_ = backup_enemy_party_list_;
		ret.backup_player_party_list_ = backup_player_party_list_;
		ret.backup_battle_result_ = backup_battle_result_;
		ret.backup_quest_ = backup_quest_;
		ret.backup_scene_ = backup_scene_;
        ret.is_speedrun_revenge_ = is_speedrun_revenge_;
        ret.is_speedrun_select_party_ = is_speedrun_select_party_;
        return ret;
    }
}

/// <summary>
/// バトルキャラクタパラメータ保持用
/// </summary>
[System.Serializable]
public class BackupCharaParam {
    public int  character_number;   // キャラの番号
    public int  pos_number = -1;    // 戦闘中の立ち位置（プレイヤーのみ使用）
    public int  wait_time;          // 待機時間
    public int  hp;                 // HP
    public bool is_dead;            // 死んでいるか
	public bool kizuna_dead;		// 絆で殺されているか
	public bool suicide_dead;		// 自殺して死んでいるか
    public GutsFlagsKind guts_flags;// 設定している骨スキル

    // 表示用コンディション
    public int[] condition_id_list = new int[0];
    /// <summary>
    /// The three condition arrays and the two addcondition arrays start as zero-length arrays, not
    /// null, so loops over them run zero times on a fresh instance.
    /// </summary>
    public int[] condition_turn_list = new int[0];
    public int[] condition_power_list = new int[0];

    // 付与者の数値型単純化型（召喚者　その他で別れている…）
    public CharacterSimpleKind[] addcondition_player_simple_kind = new CharacterSimpleKind[0];
    public int[] addcondition_player_number = new int[0];
}

/// <summary>
/// バトルのリザルトバックアップ用
/// </summary>
[System.Serializable]
public class BattleResult {
	/// <summary>
	/// Every counter starts at 0 on a new BattleResult, while drop_item_list and result start as
	/// new empty objects.
	/// </summary>
	public int battle_count;	//バトル場面の回数
	public int chain_point;
	public int limited_turn;
	public int chain_count;
	public int total_player_attack_damage;



	public int max_player_attack_damage;
	public int total_overkill_damage;
	public int total_player_attack_hit;
	public int max_player_attack_hit;
	public int kizunadrive_count;
	public int total_chain_count;
	public int total_player_action_count;
	public int total_wait_time;
	public int total_dead_player_count;
	public int total_roulette_count;		//ルーレットの総回数
	public int total_roulette_bonus_strength_stone;	//ルーレット報酬の強化結晶の総量
	public int total_roulette_bonus_friend_point;
	public int total_roulette_bonus_speedrun_point;
	public int drop_stone;
	public List<BattleParam.DropItem>			drop_item_list = new List<BattleParam.DropItem>();
	public BattleDataSystem.BattleResult			result = new BattleDataSystem.BattleResult();
}

/// <summary>
/// クエストパラメータのバックアップ
/// </summary>
[System.Serializable]
public class QuestBackup {
    public int quest_wave_id;
    public int quest_wave_max;
    public int quest_battle_wave_max;
}
