using System.Collections.Generic;
using System.Linq;
using System;
using WebClient.Struct;

/// <summary>
/// 完了したログインボーナスのデータを表す構造体です。
/// </summary>
public sealed class CompletedLoginBonusData
{
    /// <summary>
    /// ボーナスデータを構成する要素を取得・設定します。
    /// </summary>
    public IEnumerable<LoginBonusData> Source { get; set; }

    /// <summary>
    /// ログインボーナスのタイトルを取得・設定します。
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 何日目かを取得・設定します。
    /// </summary>
    public int Days { get; set; }

    /// <summary>
    /// 指定されたWeb API構造体をアプリ内でのデータ構造に変換して、ボーナスデータを抽出します。
    /// </summary>
    /// <param name="data">ボーナスデータ。</param>
    /// <returns>抽出されたボーナスデータ。</returns>
    public static CompletedLoginBonusData Import(LoginbonusData data)
    {
        // Fixes the current day as get_day and leaves a function of item alone for the Select
        // below.
        var retrieveData =
            DelegateHelper.Curry<int, LoginbonusItem, LoginBonusData>(LoginBonusData.Import)(data.get_day);

        var converted = new CompletedLoginBonusData
        {
            Days = data.get_day,
            Title = data.loginbonus_name,
            Source = data.items.Select(retrieveData)
        };

        return converted;
    }

    /// <summary>
    /// データ構造体から完了したログインボーナスのウィンドウに変換後、フィールドの内容を指定されたウィンドウに反映します。
    /// </summary>
    /// <param name="window">適用先となるログインボーナスの完了通知ウィンドウ。</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="window"/> が null です。
    /// </exception>
    public void Deploy(CompletedLoginBonusWindow window)
    {
        if(window == null)
        {
            throw new ArgumentNullException("window");
        }

        window.Days = this.Days;
        window.Title = this.Title;
        // Materialises the items here so the window does not re-run the conversion each time it
        // reads Source.
        window.Source = this.Source.ToArray();
        window.InvalidateProperties();
    }
}
