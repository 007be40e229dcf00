/*
 * Adds a one-shot "got" animation to the login bonus window. ReserveStartGotAnimation swaps in a
 * starter and invalidates, and the next CommitProperties runs it after the base has applied data
 * to the tiles. Fading out also switches off animation on every tile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 獲得アニメーションが含まれたログインボーナス表示ウィンドウの基底クラスです。
/// </summary>
public abstract class CommonLoginBonusWindowBaseWithGotAnimation : CommonLoginBonusWindowBase
{
    /// <summary>
    /// 獲得アニメーションを開始する処理を取得・設定します。
    /// </summary>
    private Action startGotAnimation = DelegateHelper.Empty;

    /// <summary>
    /// 獲得アニメーション可能かどうかに関係なく、獲得アニメーションを開始するように予約します。
    /// </summary>
    public void ReserveStartGotAnimation()
    {
        // The reservation fires at the next commit. InnerStartGotAnimationForcely resets it to
        // Empty, so each reservation starts the animation once.
        startGotAnimation = this.InnerStartGotAnimationForcely;

        InvalidateProperties();
    }

    public override void StartFadeoutAnimation()
    {
        base.StartFadeoutAnimation();

        foreach (var tile in Tiles.Select(t => t.GetComponent<LoginBonusTile>()))
        {
            // Every tile must carry a LoginBonusTile. Each one is invalidated so that the disabled
            // animation is applied on its next commit.
            tile.EnableAnimation = false;
            tile.InvalidateProperties();
        }
    }

    /// <summary>
    /// 指定された表示項目をボーナスデータを用いて適用します。
    /// </summary>
    /// <param name="tile">表示項目が含まれた3DGUI。</param>
    /// <param name="data">表示に用いるボーナスデータ。</param>
    /// <param name="sequence">表示要素の順序。</param>
    protected override void ApplyData(GameObject tile, LoginBonusData data, IEnumerable<LoginBonusData> sequence)
    {
        data.Deploy(tile.GetComponent<LoginBonusTile>());
    }

    /// <summary>
    /// 変更点を表示項目に反映します。
    /// </summary>
    protected override void CommitProperties()
    {
        base.CommitProperties();

        // Runs after base.CommitProperties so the tiles already hold their data when the animation
        // starts.
        startGotAnimation();
    }

    /// <summary>
    /// 獲得アニメーションを指定された設定や条件に関係なく開始します。
    /// </summary>
    private void InnerStartGotAnimationForcely()
    {
        startGotAnimation = DelegateHelper.Empty;

        foreach (GameObject tile in this.Tiles)
        {
            tile.GetComponent<LoginBonusTile>().StartAnimationForcely();
        }
    }
}
