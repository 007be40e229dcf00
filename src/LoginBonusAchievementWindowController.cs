/*
 * Supplies achievement login bonus data to the chained windows, advancing through the NextBonus
 * state given to the base.
 */
using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// アチーブメントによって受け取れるログインボーナスを表示する機能を制御するコンポーネントです。
/// </summary>
public sealed class LoginBonusAchievementWindowController : LoginBonusWindowChainControllerBase<LoginBonusAchievementWindow>
{
    /// <summary>
    /// <see cref="LoginBonusAchievementWindowController"/>クラスの新しいインスタンスを作成します。
    /// </summary>
    public LoginBonusAchievementWindowController()
        : base("NextBonus")
    {
    }

    /// <summary>
    /// アチーブメントによって受け取れるログインボーナスの情報が含まれたコレクションを取得します。
    /// </summary>
    protected override sealed IEnumerable<LoginbonusData> Source
    {
        // The list is read from data_param on each access.
        get { return GameSystem.instance.data_system.data_param.LoginbonusAchievementDataList; }
    }
}
