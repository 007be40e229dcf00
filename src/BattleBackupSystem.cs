/*
 * Keeps the battle snapshot, backup_battle_param, and saves it to disk as JSON through worker
 * threads under the save path's "save/" folder. It fills the snapshot from live battle state
 * (characters, buffs, battle results and quest wave) and writes it back into the battle
 * controllers and BattleDataSystem. Saving and loading are asynchronous: SaveParam and LoadParam
 * only start coroutines, and callers poll is_end, plus is_load after a read. The file name is
 * derived from backup_battle_param.ToString(), so saving, loading and clearing reach the same file
 * only while that string is unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleParam;
using System;
using tm;
using tm.Extensions;

public class BattleBackupSystem : MonoBehaviour
{
	/// <summary>
	/// Set to false when a save or load starts and to true when its coroutine finishes. Saves and
	/// loads share this one flag.
	/// </summary>
	private bool is_end_ = false;
	/// <summary>
	/// True only when the last read found text and parsed it into backup_battle_param.
	/// </summary>
	private bool is_load_ = false;

	/// <summary>
	/// Empty until Start runs, so file operations called earlier use a path without the "save/"
	/// folder.
	/// </summary>
	private string path_ = string.Empty;

	// 戦闘開始時点での退避データ
	public BackupBattleParam backup_battle_param;

	// プレイヤーが選択した戦闘開始時のデータ
	public BattleBackupParamObj backup_battle_obj_;

	// ファイル書き込み管理クラス
	[SerializeField]
	ThreadFileCtrl thread_file_ctrl_;

	// JSON書き込み管理クラス
	[SerializeField]
	ThreadJsonCtrl thread_json_ctrl_;

	// セーブデータシステム
	[SerializeField]
	SaveDataSystem save_data_system_;

	/// <summary>
	/// 処理が終了したかどうか
	/// </summary>
	public bool is_end
	{
		// Poll this after SaveParam or LoadParam; it turns true once the worker thread and the
		// coroutine are done.
		get { return is_end_; }
	}

	/// <summary>
	/// Checked after is_end turns true: false means the read found no text and the snapshot was
	/// left as it was.
	/// </summary>
	public bool is_load
	{
		get { return is_load_; }
	}

	/// <summary>
	/// セーブデータシステム
	/// </summary>
	public SaveDataSystem save_data_system
	{
		get { return save_data_system_; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		// データ保存先を設定
		path_ = UtilityIO.getSavePath() + "save/";
	}

	/// <summary>
	/// データ削除
	/// </summary>
	public void ClearParam()
	{
		// Deletes the saved file, then resets the snapshot from backup_battle_obj_.param. The file
		// name is built before the reset, so the delete targets the name of the current snapshot.
		Debug.Log("DataSystem.ClearParam()".Red());

		string file_path = path_;
		string file_name = "Seven_Data_" + backup_battle_param.ToString();
		// The delete is started but not waited for, and is_end is not changed by it.
		thread_file_ctrl_.FileDelete(file_path, file_name);

		this.backup_battle_param = backup_battle_obj_.param.Clone();
	}

	/// <summary>
	/// データ保存
	/// </summary>
	public void SaveParam()
	{
		Debug.Log("DataSystem.SaveParam()".Red());

		string file_path = path_;
		string file_name = "Seven_Data_" + backup_battle_param.ToString();

		// Cleared before the coroutine starts, so callers polling is_end see false until the write
		// has finished.
		is_end_ = false;
		// StartCoroutine runs FileWriteWait up to its first yield, so serialization of
		// backup_battle_param is requested during this call. Set every field before calling
		// SaveParam.
		StartCoroutine(FileWriteWait(file_path, file_name));

	}

	/// <summary>
	/// データ読み込み
	/// </summary>
	public bool LoadParam()
	{
		Debug.Log("DataSystem.LoadParam()".Red());

		bool isEnable = true;

		string file_path = path_;
		string file_name = "Seven_Data_" + backup_battle_param.ToString();
		// Both flags are reset so callers can tell a fresh read apart from an earlier one.
		is_end_ = false;
		is_load_ = false;

		StartCoroutine(FileReadWait(file_path, file_name));

		// Always returns true; the read's real outcome is reported later through is_end and
		// is_load.
		return isEnable;
	}

	/// <summary>
	/// ファイル書き込み待機処理
	/// </summary>
	/// <param name="in_file_path">ファイルパス</param>
	/// <param name="in_file_name">ファイル名</param>
	/// <returns></returns>
	IEnumerator FileWriteWait(string in_file_path, string in_file_name)
	{
		// JSONテキスト取得
		ThreadJson<BackupBattleParam> thread_json = thread_json_ctrl_.ToJsonParse<BackupBattleParam>(backup_battle_param);
		// Waits frame by frame for the JSON worker; thread_json.text is only read after is_end
		// turns true.
		while (true)
		{
			if (thread_json.is_end)
			{
				break;
			}
			yield return null;
		}
		string data_text = thread_json.text;

		// 書き込み
		ThreadFile thread_file = thread_file_ctrl_.FileWriteText(in_file_path, in_file_name, data_text);
		// Waits until the file worker has finished writing before reporting completion.
		while (true)
		{
			if (thread_file.is_end)
			{
				break;
			}
			yield return null;
		}
		// 処理終了
		is_end_ = true;
		// is_end has already been set above; this final yield only ends the coroutine one frame
		// later.
		yield return null;
	}

	/// <summary>
	/// ファイル読み込み待機処理
	/// </summary>
	/// <param name="in_file_path">ファイルパス</param>
	/// <param name="in_file_name">ファイル名</param>
	/// <returns></returns>
	IEnumerator FileReadWait(string in_file_path, string in_file_name)
	{
		// ファイル読み込み
		ThreadFile thread_file = thread_file_ctrl_.FileReadText(in_file_path, in_file_name);
		// Waits until the text read has finished before inspecting it.
		while (true)
		{
			if (thread_file.is_end)
			{
				break;
			}
			yield return null;
		}
		// Empty text skips parsing. is_end still becomes true, is_load stays false and
		// backup_battle_param keeps its previous contents.
		if (thread_file.text != string.Empty)
		{
			// JSONデータ解析
			ThreadJson<BackupBattleParam> thread_json = thread_json_ctrl_.JsonParse<BackupBattleParam>(thread_file.text);
			// Waits for the JSON parse to finish before its data is used.
			while (true)
			{
				if (thread_json.is_end)
				{
					break;
				}
				yield return null;
			}
			// 各種データベースにセット
			backup_battle_param = thread_json.data.Clone();
			// Set only after the parsed data has replaced the snapshot.
			this.is_load_ = true;
		}
		// 処理終了
		is_end_ = true;
		yield return null;
	}

	/// <summary>
	/// 戦闘退避のバックアップデータ
	/// </summary>
	public void SetQuestBackup()
	{
		// Marks the snapshot as a quest-scene backup, copies the three wave counters from
		// QuestDataSystem, and saves.
		this.SetInTheBattleFlag(BACKUP_SCENE.QUEST);
		this.backup_battle_param.backup_quest_.quest_wave_id = GameSystem.instance.data_system.quest_data_system.quest_wave_id;
		this.backup_battle_param.backup_quest_.quest_wave_max = GameSystem.instance.data_system.quest_data_system.quest_wave_max;
		this.backup_battle_param.backup_quest_.quest_battle_wave_max = GameSystem.instance.data_system.quest_data_system.quest_battle_wave_max;
		SaveParam();
	}
	/// <summary>
	/// 戦闘退避のバックアップデータ
	/// </summary>
	public void SetBattleBackup(BattleStateManager context)
	{
		// Order matters: players, enemies, results, scene flag and party id are all written before
		// SaveParam, because serialization starts inside that call.
		SetCharacterBackup(context,CharacterSimpleKind.kPlayer);
		SetCharacterBackup(context,CharacterSimpleKind.kEnemy);
		SetResultBackup(context);
		SetInTheBattleFlag(BACKUP_SCENE.BATTLE);
		SetIsSpeedrunSelectParty(GameSystem.instance.data_system.user_param.select_party_id);

		// Only speed runs set the revenge flag. Other battle types leave whatever value the
		// snapshot already held.
		if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			// The flag is set on the instance reached through GameSystem.instance.backup_system,
			// not through this.
			GameSystem.instance.backup_system.battle_backup_system_.SetIsSpeedrunRevenge(true);
		}

		this.SaveParam();//保存実行
	}

	public BackupCharaParam GetPlayerBackup(int player_num)
	{
		// Linear search by character_number that returns the first match, or null when no entry
		// matches.
		for (int player_no = 0; player_no < backup_battle_param.backup_player_party_list_.Count; player_no++)
		{
			if (backup_battle_param.backup_player_party_list_[player_no].character_number==player_num)
			{
				return backup_battle_param.backup_player_party_list_[player_no];
			}
		}

		return null;
	}

	public BackupCharaParam GetEnemyBackup(int enemy_num)
	{
		// Same search as GetPlayerBackup, over the enemy list.
		for (int enemy_no = 0; enemy_no < backup_battle_param.backup_enemy_party_list_.Count; enemy_no++)
		{
			if (backup_battle_param.backup_enemy_party_list_[enemy_no].character_number == enemy_num)
			{
				return backup_battle_param.backup_enemy_party_list_[enemy_no];
			}
		}

		return null;
	}

	/// <summary>
	/// キャラクターのバックアップを保存
	/// </summary>
	/// <param name="kind">プレイヤーか敵か</param>
	private void SetCharacterBackup(BattleStateManager context, CharacterSimpleKind kind)
	{
		// Starts as an empty list. A kind other than kPlayer or kEnemy leaves it empty, so nothing
		// is cleared or added.
		List<CharacterControl> character_list = new List<CharacterControl>();

		switch (kind)
		{
			case CharacterSimpleKind.kPlayer:
				// The list is cleared before it is refilled, so a repeated backup replaces the
				// party instead of appending duplicates.
				backup_battle_param.backup_player_party_list_.Clear();
				character_list = context.GetAllPlayerList;
				break;
			case CharacterSimpleKind.kEnemy:
				backup_battle_param.backup_enemy_party_list_.Clear();
				character_list = context.GetAllEnemyList;
				break;
		}

		for (int i = 0; i < character_list.Count; i++)
		{
			BackupCharaParam new_chara = new BackupCharaParam();

			new_chara.character_number = character_list[i].player_number;
			new_chara.pos_number = character_list[i].pos_number;
			// The wait time comes from each character's order control.
			new_chara.wait_time = character_list[i].order_control.wait_time;
			// hp and the death flags below are read from CharaParam as they stand at the moment of
			// backup.
			new_chara.hp = character_list[i].CharaParam.hp_;

			//死亡フラグを格納
			new_chara.is_dead = character_list[i].CharaParam.is_dead;
			new_chara.kizuna_dead = character_list[i].CharaParam.kizuna_drive_dead;
			new_chara.suicide_dead = character_list[i].CharaParam.suicide_dead;

			//GUTSフラグを格納
			new_chara.guts_flags = (character_list[i]).GutsFlags;

			//バフデバフを格納
			List<BuffParameter> param = (character_list[i]).GetConditionList;
			int cnt = param.Count;
			// Five parallel arrays are sized to the buff count, and index j describes the same
			// buff in all of them. For example, three buffs give arrays of length 3; index 1 holds
			// the second buff's mark id, remaining turns, power, employer kind and employer
			// number.
			Array.Resize(ref new_chara.condition_id_list, cnt);
			Array.Resize(ref new_chara.condition_turn_list, cnt);
			Array.Resize(ref new_chara.condition_power_list, cnt);
			Array.Resize(ref new_chara.addcondition_player_simple_kind, cnt);
			Array.Resize(ref new_chara.addcondition_player_number, cnt);
			for (int j = 0; j < cnt; j++)
			{
				new_chara.condition_id_list[j]=(int)param[j].Condition_Mark;
				new_chara.condition_turn_list[j]=(int)param[j].BuffTurn;
				new_chara.condition_power_list[j] = (int)param[j].Condition_Power;

				BuffParameter bp = param[j];
				// Buffs without an employer are recorded as kNone with player number -1.
				if (bp.Employer != null) {//バフを付与した味方id
					new_chara.addcondition_player_simple_kind[j] = param[j].Employer.SimpleKind();
					new_chara.addcondition_player_number[j] = param[j].Employer.player_number;
				} else {
					new_chara.addcondition_player_simple_kind[j] = CharacterSimpleKind.kNone;
					new_chara.addcondition_player_number[j] = -1;
				}
			}

			// Same switch as above, so each new entry goes into the list that was cleared for this
			// kind.
			switch (kind)
			{
				case CharacterSimpleKind.kPlayer:
					backup_battle_param.backup_player_party_list_.Add(new_chara);
					break;
				case CharacterSimpleKind.kEnemy:
					backup_battle_param.backup_enemy_party_list_.Add(new_chara);
					break;
			}
		}
	}

	/// <summary>
	/// 戦績のバックアップを保存
	/// </summary>
	private void SetResultBackup(BattleStateManager context)
	{
		// Copies two groups of data. The first group is counters from battle_system_control and
		// battle_result_controller, stored in backup_battle_result_. The second is the
		// BattleDataSystem.battle_result totals, stored in its nested result.
		BattleDataSystem battle_data = GameSystem.instance.data_system.battle_data_system;

		//バックアップデータの戦績へ保存
		BattleResult result = backup_battle_param.backup_battle_result_;
		result.battle_count = battle_data.battle_result.total_battle_count;
		// Only the PLAYER_FORCE1 kizuna gauge is saved, as chain_point.
		result.chain_point = battle_data.kizuna_gauge[(int)PLAYER_PARTY_NUM.PLAYER_FORCE1].kizuna_gauge_num;
		// limited_turn and chain_count come from the system and timeline controllers; the rest of
		// this group comes from battle_result_controller.
		result.limited_turn = context.battle_main.battle_system_control.limited_turn;
		result.chain_count = context.battle_main.battle_system_control.time_line_controller.chain_count_;
		result.drop_stone = context.battle_main.battle_system_control.battle_result_controller.total_drop_strength_stone;
		result.drop_item_list = context.battle_main.battle_system_control.battle_result_controller.get_item;
		result.total_player_attack_damage = context.battle_main.battle_system_control.battle_result_controller.total_player_attack_damage;
		result.max_player_attack_damage = context.battle_main.battle_system_control.battle_result_controller.max_player_attack_damage;
		result.total_overkill_damage = context.battle_main.battle_system_control.battle_result_controller.total_overkill_damage;
		result.total_player_attack_hit = context.battle_main.battle_system_control.battle_result_controller.total_player_attack_hit;
		result.max_player_attack_hit = context.battle_main.battle_system_control.battle_result_controller.max_player_attack_hit;
		result.kizunadrive_count = context.battle_main.battle_system_control.battle_result_controller.kizunadrive_count;
		result.total_chain_count = context.battle_main.battle_system_control.battle_result_controller.total_chain_count;
		result.total_player_action_count = context.battle_main.battle_system_control.battle_result_controller.total_player_action_count;
		result.total_wait_time = context.battle_main.battle_system_control.battle_result_controller.total_wait_time;
		result.total_dead_player_count = context.battle_main.battle_system_control.battle_result_controller.total_dead_player_count;
		result.total_roulette_count = context.battle_main.battle_system_control.battle_result_controller.total_roulette_count;
		result.total_roulette_bonus_strength_stone = context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_strength_stone;
		result.total_roulette_bonus_friend_point = context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_friend_point;
		result.total_roulette_bonus_speedrun_point = context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_speedrun_point;

		//リザルト画面用の戦績を保存
		BattleDataSystem.BattleResult result2 = backup_battle_param.backup_battle_result_.result;

		result2.total_player_attack_damage = battle_data.battle_result.total_player_attack_damage;                       // 総プレイヤー攻撃ダメージ数
		result2.max_player_attack_damage = battle_data.battle_result.max_player_attack_damage;                          // 最大プレイヤー攻撃ダメージ数
		result2.total_player_attack_overkill_damage = battle_data.battle_result.total_player_attack_overkill_damage;     // 総プレイヤー攻撃オーバーキルダメージ数
		result2.total_player_attack_hit_count = battle_data.battle_result.total_player_attack_hit_count;                 // 総プレイヤー攻撃命中回数
		result2.max_player_attack_hit_count = battle_data.battle_result.max_player_attack_hit_count;                     // 最大プレイヤー攻撃命中回数
		result2.total_kizuna_drive_count = battle_data.battle_result.total_kizuna_drive_count;                           // 総絆ドライブ発動回数
		result2.total_chain_count = battle_data.battle_result.total_chain_count;                                         // 総チェイン回数
		result2.total_player_turn_count = battle_data.battle_result.total_player_turn_count;                             // プレイヤーの総アクション回数(2/8)
		result2.total_wait_time = battle_data.battle_result.total_wait_time;                                             // 総待ち時間
		result2.total_dead_player_count = battle_data.battle_result.total_dead_player_count;                             // 総プレイヤー戦闘不能回数
		result2.total_roulette_start = battle_data.battle_result.total_roulette_start;                                   // 総ルーレット作り貯め開始回数
		result2.total_chain_strength_stone = battle_data.battle_result.total_chain_strength_stone;                       // 総チェインで入手したきずな魂数
		result2.total_chain_friend_point = battle_data.battle_result.total_chain_friend_point;                           // 総チェインで入手した希望の力数
		result2.total_chain_speedrun_point = battle_data.battle_result.total_chain_speedrun_point;                       // 総チェインで入手したスピ力数
		result2.enemy_knock_down_list = battle_data.battle_result.enemy_knock_down_list;                                 // 敵の撃破数のリスト

		result2.total_drop_strength_stone = battle_data.battle_result.total_drop_strength_stone;                         // 総撃破(報酬)で入手したきずな魂数
		result2.drop_item_list = battle_data.battle_result.drop_item_list;                                               // 撃破(宝箱)で入手したアイテム数
	}

	/// <summary>
	/// 戦闘退避のバックアップデータを各ステートに反映
	/// </summary>
	public void LoadBattleMainBackup(BattleStateManager context)
	{
		// Restores the first group written by SetResultBackup into the live controllers.
		// battle_count and chain_point are not restored here but in LoadBattleDataSystemBackup.
		BattleResult result = this.backup_battle_param.backup_battle_result_;
		context.battle_main.battle_system_control.limited_turn = result.limited_turn;
		// drop_stone goes back to total_drop_strength_stone, and drop_item_list goes back to
		// get_item, mirroring SetResultBackup.
		context.battle_main.battle_system_control.battle_result_controller.total_drop_strength_stone = result.drop_stone;
		context.battle_main.battle_system_control.battle_result_controller.get_item = result.drop_item_list;
		context.battle_main.battle_system_control.time_line_controller.chain_count_ = result.chain_count;

		context.battle_main.battle_system_control.battle_result_controller.total_player_attack_damage = result.total_player_attack_damage;
		context.battle_main.battle_system_control.battle_result_controller.max_player_attack_damage = result.max_player_attack_damage;
		context.battle_main.battle_system_control.battle_result_controller.total_overkill_damage = result.total_overkill_damage;
		context.battle_main.battle_system_control.battle_result_controller.total_player_attack_hit = result.total_player_attack_hit;
		context.battle_main.battle_system_control.battle_result_controller.max_player_attack_hit = result.max_player_attack_hit;
		context.battle_main.battle_system_control.battle_result_controller.kizunadrive_count = result.kizunadrive_count;
		context.battle_main.battle_system_control.battle_result_controller.total_chain_count = result.total_chain_count;
		context.battle_main.battle_system_control.battle_result_controller.total_player_action_count = result.total_player_action_count;
		context.battle_main.battle_system_control.battle_result_controller.total_wait_time = result.total_wait_time;
		context.battle_main.battle_system_control.battle_result_controller.total_dead_player_count = result.total_dead_player_count;
		context.battle_main.battle_system_control.battle_result_controller.total_roulette_count = result.total_roulette_count;
		context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_strength_stone = result.total_roulette_bonus_strength_stone;
		context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_friend_point = result.total_roulette_bonus_friend_point;
		context.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_speedrun_point = result.total_roulette_bonus_speedrun_point;
	}

	/// <summary>
	/// リザルト用戦闘退避のバックアップデータを各ステートに反映
	/// </summary>
	public void LoadBattleDataSystemBackup()
	{
		// Restores the quest wave counters, battle_count and chain_point, and the result-screen
		// totals held in backup_battle_result_.result.
		BattleDataSystem battle_result = GameSystem.instance.data_system.battle_data_system;
		QuestDataSystem quest_data_system = GameSystem.instance.data_system.quest_data_system;

		BattleResult result = this.backup_battle_param.backup_battle_result_;
		BattleDataSystem.BattleResult result2 = this.backup_battle_param.backup_battle_result_.result;

		// These three wave values mirror what SetQuestBackup copied out.
		quest_data_system.quest_wave_id = this.backup_battle_param.backup_quest_.quest_wave_id;
		quest_data_system.quest_wave_max = this.backup_battle_param.backup_quest_.quest_wave_max;
		quest_data_system.quest_battle_wave_max = this.backup_battle_param.backup_quest_.quest_battle_wave_max;

		//戦績
		battle_result.battle_result.total_battle_count                    = result.battle_count;// 戦闘回数
		battle_result.kizuna_gauge[(int)PLAYER_PARTY_NUM.PLAYER_FORCE1].kizuna_gauge_num = result.chain_point;// 絆ツモ用ポイント数

		battle_result.battle_result.total_player_attack_damage            = result2.total_player_attack_damage;// 総プレイヤー攻撃ダメージ数
		battle_result.battle_result.max_player_attack_damage              = result2.max_player_attack_damage;// 最大プレイヤー攻撃ダメージ数
		battle_result.battle_result.total_player_attack_overkill_damage   = result2.total_player_attack_overkill_damage;// 総プレイヤー攻撃オーバーキルダメージ数
		battle_result.battle_result.total_player_attack_hit_count         = result2.total_player_attack_hit_count;// 総プレイヤー攻撃命中回数
		battle_result.battle_result.max_player_attack_hit_count           = result2.max_player_attack_hit_count;// 最大プレイヤー攻撃命中回数
		battle_result.battle_result.total_kizuna_drive_count              = result2.total_kizuna_drive_count;// 総絆ドライブ発動回数
		battle_result.battle_result.total_chain_count                     = result2.total_chain_count;// 総チェイン回数
		battle_result.battle_result.total_player_turn_count               = result2.total_player_turn_count;// プレイヤーの総アクション回数(2/8)
		battle_result.battle_result.total_wait_time                       = result2.total_wait_time;// 総待ち時間
		battle_result.battle_result.total_dead_player_count               = result2.total_dead_player_count;// 総プレイヤー戦闘不能回数
		battle_result.battle_result.total_roulette_start                  = result2.total_roulette_start;// 総ルーレット作り貯め開始回数
		battle_result.battle_result.total_chain_strength_stone            = result2.total_chain_strength_stone;// 総チェインで入手したきずな魂数
		battle_result.battle_result.total_chain_friend_point              = result2.total_chain_friend_point;// 総チェインで入手した希望の力数
		battle_result.battle_result.total_chain_speedrun_point            = result2.total_chain_speedrun_point;// 総チェインで入手したスピ力数
		battle_result.battle_result.enemy_knock_down_list                 = result2.enemy_knock_down_list; // 敵の撃破数のリスト

		battle_result.battle_result.total_drop_strength_stone             = result2.total_drop_strength_stone;// 総撃破(報酬)で入手したきずな魂数
		battle_result.battle_result.drop_item_list                        = result2.drop_item_list;// 撃破(宝箱)で入手したアイテム数
	}

	/// <summary>
	/// 戦闘画面にいることをバックアップに記録
	/// </summary>
	/// <param name="scene"></param>
	public void SetInTheBattleFlag(BACKUP_SCENE scene)
	{
		// Changes only the in-memory snapshot; it reaches disk on the next SaveParam.
		this.backup_battle_param.backup_scene_ = scene;
	}

	/// <summary>
	/// スピードランのリベンジフラグをセット
	/// </summary>
	/// <param name="flag"></param>
	public void SetIsSpeedrunRevenge(bool flag)
	{
		// Changes only the in-memory snapshot, like SetInTheBattleFlag.
		this.backup_battle_param.is_speedrun_revenge_ = flag;
	}

	/// <summary>
	/// スピードランのパーティＩＤをセット
	/// </summary>
	/// <param name="select_party"></param>
	public void SetIsSpeedrunSelectParty(int select_party)
	{
		// SetBattleBackup passes user_param.select_party_id here.
		this.backup_battle_param.is_speedrun_select_party_ = select_party;
	}

	/// <summary>
	/// This and the properties below read straight from backup_battle_param, so they reflect the
	/// last set, load or ClearParam.
	/// </summary>
	public QuestBackup quest_backup { get { return this.backup_battle_param.backup_quest_; } }

	public BACKUP_SCENE backup_type { get { return this.backup_battle_param.backup_scene_; } }

	public bool is_speedrun_revenge { get { return this.backup_battle_param.is_speedrun_revenge_; } }

	public int is_speedrun_select_party { get { return this.backup_battle_param.is_speedrun_select_party_; } }
}
