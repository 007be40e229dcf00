/*
 * Holds a backup load-progress flag and the serialized battle backup component whose scene the
 * speedrun result states reset and save.
 */
using UnityEngine;
using Ionic.Zlib;
using Ionic.Zip;

public class BackupSystem : MonoBehaviour
{
	public enum BACKUP_SYSTEM_LOAD
	{
		// 何もロードされていません
		kNONE_LOAD = 0,

		// 全部ロード終了
		kALL_LOAD,

		// バトル再開用ロード
		kENMEY_LOAD,
		kQUEST_LOAD,
	}

	// データ読み込みフラグ
	public BACKUP_SYSTEM_LOAD backup_load_flags;

	// 各バックアップシステム
	[SerializeField]
	public BattleBackupSystem battle_backup_system_;
}
