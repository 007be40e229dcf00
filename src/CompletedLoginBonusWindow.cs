/*
 * Window reporting a finished login bonus. It shows up to seven tiles and a day counter, and has a
 * fixed four-second auto-interaction timeout.
 */
using UnityEngine;

/// <summary>
/// ログインボーナスの受け取りが終了したことを報告する窓口を制御するためのクラスです。
/// </summary>
public sealed class CompletedLoginBonusWindow : CommonLoginBonusWindowBaseWithGotAnimation
{
    private const float INTERACTION_EXPIRES = 4.0f;

    private const int DAYS_MAX = 99;

    private const int TILE_MAX_QUANTITY = 7;

    /// <summary>
    /// 経過日数を描画するためのコンポーネントを取得・設定します。
    /// </summary>
    [SerializeField]
    private UILabel daysComponent;

    /// <summary>
    /// <see cref="CompletedLoginBonusWindow"/>クラスの新しいインスタンスを作成します。
    /// </summary>
    public CompletedLoginBonusWindow()
    {
        // Days defaults to 1 until CompletedLoginBonusData.Deploy sets it.
        this.Days = 1;
    }

    /// <summary>
    /// ログインボーナスの経過日数を取得・設定します。
    /// </summary>
    public int Days { get; set; }

    /// <summary>
    /// 指定された時間以上操作がなかったときに強制的に保管を終了する機能を有効にします。
    /// </summary>
    public void StartInteractionTimeout()
    {
        StartInteractionTimeout(INTERACTION_EXPIRES);
    }

    /// <summary>
    /// 実際に表示できるボーナスの最大数値を取得します。
    /// </summary>
    protected override int MaxQuantity
    {
        get { return TILE_MAX_QUANTITY; }
    }

    /// <summary>
    /// 変更点を各表示項目に反映します。
    /// </summary>
    protected override void CommitProperties()
    {
        // Days is passed through MathHelper.Clamp with bounds 0 and DAYS_MAX before formatting.
        // daysComponent has no null check, unlike the base's title label.
        this.daysComponent.text = string.Format("{0}日目", MathHelper.Clamp(Days, 0, DAYS_MAX));

        base.CommitProperties();
    }
}
