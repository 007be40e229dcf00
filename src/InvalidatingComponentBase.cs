using UnityEngine;

/// <summary>
/// 変更点の反映を描画前まで遅延させるコンポーネントです。
/// </summary>
public abstract class InvalidatingComponentBase : MonoBehaviour
{
    /// <summary>
    /// Holds either InnerCommitProperties or a no-op, so any number of invalidations between frames
    /// gives one commit.
    /// </summary>
    private System.Action commitProperties;

    protected abstract void CommitProperties();

    /// <summary>
    /// <see cref="InvalidatingComponentBase"/>クラスの新しいインスタンスを作成します。
    /// </summary>
    protected InvalidatingComponentBase()
    {
        // Invalidated on construction so the first Update always commits.
        InvalidateProperties();        
    }

    /// <summary>
    /// 表示を形作る変更点を適用させるように予約します。
    /// </summary>
    public void InvalidateProperties()
    {
        this.commitProperties = this.InnerCommitProperties;
    }

    /// <summary>
    /// 描画するタイミングを通知します。
    /// </summary>
    /// <remarks>
    /// 本処理はUnity側が強制的に通知するものです。
    /// 実行するタイミングは描画の前です。
    /// </remarks>
    protected virtual void Update()
    {
        commitProperties();
    }

    /// <summary>
    /// 予約された変更点を表示項目に反映させます。
    /// </summary>
    private void InnerCommitProperties()
    {
        // Cleared before committing, so an invalidation made inside CommitProperties schedules
        // another commit for the next frame and is not lost.
        this.commitProperties = DelegateHelper.Empty;

        CommitProperties();
    }
}
