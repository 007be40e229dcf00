/*
 * Enemy-specific data on top of AttackParamBase: an enemy ID setting and a boss-entry sound name.
 */
using UnityEngine;

public class EnemyKindParam : AttackParamBase
{
    [Header("エネミーID の基準桁数")]
    public int enemy_id_;

    [Header("エネミーボス登場SE")]
    public string enemy_startboss_se_name_ = string.Empty;
	
    /// <summary>
    /// 解放処理（Unloadを呼ぶ）
    /// </summary>
    public override void Release()
    {
        // Release does nothing beyond calling Unload.
        Unload();
    }
}
