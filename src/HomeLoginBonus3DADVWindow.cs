/*
 * Single-tile login bonus window used by HomeLoginBonus3DADV. An interaction raises Fadeouted at
 * once, without playing a tween, and that calls the sibling component's NextBonus. Skip detaches
 * this path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ログインボーナスの3D-ADV演出担当する窓口を制御するためのクラスです。
/// </summary>
public sealed class HomeLoginBonus3DADVWindow : CommonLoginBonusWindowBase
{
    private const int TILE_MAX_QUANTITY = 1;

    public HomeLoginBonus3DADVWindow()
    {
    }

    /// <summary>
    /// 初期設定を適用します。
    /// </summary>
    public void Awake()
    {
        this.Interacted += InteractedHandler;
        // Awake runs after the base constructor, so AlreadyInteracted is set before these handlers
        // run.
        this.Fadeouted += (_, __) => { this.GetComponent<HomeLoginBonus3DADV>().NextBonus(); };
    }

    /// <summary>
    /// 実際に表示できるボーナスの最大数値を取得します。
    /// </summary>
    protected override int MaxQuantity
    {
        get { return TILE_MAX_QUANTITY; }
    }

    /// <summary>
    /// ボーナスを表示する3DGUIを取得します。
    /// </summary>
    private LoginBonusTileBase Tile
    {
        // Null when no tile exists yet.
        get { return Tiles.Any() ? Tiles.First().GetComponent<LoginBonusTileBase>() : null; }
    }

    protected override void CommitProperties()
    {
        base.CommitProperties();

        if (Tile)
        {
            // After each commit the fade tween is taken from the current tile.
            this.FadeComponent = Tile.GetComponent<TweenAlpha>();
        }
    }

    protected override void ApplyData(GameObject tile, LoginBonusData data, IEnumerable<LoginBonusData> sequence)
    {
        data.Deploy(tile.GetComponent<LoginBonusTileBase>());

        foreach (var renderer in this.gameObject.GetComponentsInChildren<Renderer>())
        {
            if (data.Days == 7)
            {
                // Day-7 items draw at queue 3003 and all others at 3004, on every renderer under
                // this window. Accessing renderer.material gives each renderer its own material
                // instance.
                renderer.material.renderQueue = 3003;
            }
            else
            {
                renderer.material.renderQueue = 3004;
            }
        }

        var quantityMarkLabel = tile.GetComponentInChildren<UILabel>();

        // Uses the first UILabel under the tile, so a Quantity of 5 reads ×5.
        quantityMarkLabel.text = "×" + data.Quantity;
    }

    private void InteractedHandler(object sender, EventArgs e)
    {
        this.CallFadeouted();
        this.Tile.InvalidateProperties();
    }

    public void Skip()
    {
        Interacted -= InteractedHandler;
    }
}
