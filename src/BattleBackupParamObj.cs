/*
 * Wraps a BackupBattleParam in a ScriptableObject so the snapshot can be viewed as an asset.
 */
using UnityEngine;

/// <summary>
/// バトル画面に渡されるパラメータのバックアップ保持用
/// コンポーネントで確認用
/// </summary>
[System.Serializable]
public class BattleBackupParamObj : ScriptableObject
{
    public BackupBattleParam param = new BackupBattleParam();
}
