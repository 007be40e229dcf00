/// <summary>
/// アチーブメントによって受け取れるログインボーナスを表示する機能を制御するためのコンポーネントです。
/// </summary>
public sealed class LoginBonusAchievementWindow : LoginBonusWindowChainBase
{
    /// <summary>
    /// <see cref="LoginBonusAchievementWindow"/>クラスの新しいインスタンスを作成します。
    /// </summary>
    public LoginBonusAchievementWindow()
    {
    }

    /// <summary>
    /// すべてのアクションが終了したイベントを処理します。
    /// </summary>
    protected override sealed void CompletedAllInteraction()
    {
        // When every interaction is done, control passes to the controller on the same GameObject,
        // which must be present for NextBonus to be reached.
        this
            .GetComponent<LoginBonusAchievementWindowController>()
            .NextBonus();
    }
}
