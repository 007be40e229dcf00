using System;
using WebClient.Struct;

/// <summary>
/// ログインボーナスウィンドウのデータを指定して、初期化するクラスです。
/// </summary>
public sealed class LoginBonusData
{
    /// <summary>
    /// 報酬の受け取り状態を定義します。
    /// </summary>
    public enum ClearState
    {
        /// <summary>
        /// None means not yet reached, Clear means today's reward, and AlreadyCleared means a past
        /// day.
        /// </summary>
        None,

        Clear,

        AlreadyCleared,
    }

    public LoginBonusData()
    {
        this.Days = 1;
        this.Quantity = 1;
        this.Cleared = ClearState.None;
    }

    /// <summary>
    /// 何日目かを取得・設定します。
    /// </summary>
    public int Days { get; set; }

    /// <summary>
    /// 報酬の数量を取得・設定します。
    /// </summary>
    public int Quantity { get; set; }

    /// <summary>
    /// 報酬の受け取り状態を取得・設定します。
    /// </summary>
    public ClearState Cleared { get; set; }

    /// <summary>
    /// アイコンのマスターIDを取得・設定します。
    /// </summary>
    public int IconMasterId { get; set; }

    /// <summary>
    /// 指定された条件に基づいて、ログインボーナスのデータを抽出します。
    /// </summary>
    /// <param name="item">変換元となる構造体。</param>
    /// <param name="enableAnimation">アニメーションを有効化するかどうか。</param>
    /// <returns>作成されたデータ。</returns>
    public static LoginBonusData Import(LoginbonusItem item, bool enableAnimation = true)
    {
        if(item == null)
        {
            throw new ArgumentNullException("item");
        }

        // Disabling animation passes int.MinValue as the current day, which never matches a day,
        // so the item always comes out as None.
        return Import(!enableAnimation ? int.MinValue : item.day, item);
    }

    /// <summary>
    /// 指定された条件に基づいて、ログインボーナスのデータを抽出します。
    /// </summary>
    /// <param name="currentDay">現在の経過日数。</param>
    /// <param name="item">変換元となる構造体。</param>
    /// <returns>作成されたデータ。</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="item"/> が null です。
    /// </exception>
    public static LoginBonusData Import(int currentDay, LoginbonusItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }

        // Days up to and including currentDay get None from this line; only today is overridden to
        // Clear below. With currentDay 3, day 2 is AlreadyCleared, day 3 is Clear and day 4 is
        // None.
        var status = currentDay <= item.day ? ClearState.None : ClearState.AlreadyCleared;

        LoginBonusData converted;
        {
            LoginbonusItem item_value = item;
            converted = new LoginBonusData
            {
                Days = item_value.day,
                IconMasterId = item_value.item_id,
                Quantity = item_value.cnt,
                Cleared = currentDay == item_value.day ? ClearState.Clear : status,
            };
        }

        return converted;
    }

    /// <summary>
    /// 指定されたログインボーナスの表示項目にデータを反映します。
    /// </summary>
    /// <param name="tile">適用先となるログインボーナスの表示項目。</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="tile"/> が null です。
    /// </exception>
    public void Deploy(LoginBonusTileBase tile)
    {
        if(tile == null)
        {
            throw new ArgumentNullException("item");
        }

        // Days, quantity and state go only to LoginBonusTile; any other tile gets just the icon.
        var self = tile as LoginBonusTile;

        if(self != null)
        {
            self.Days = Days;
            self.Quantity = Quantity;
            self.Cleared = Cleared;
        }

        tile.IconMasterId = IconMasterId;
        tile.InvalidateProperties();
    }
}
