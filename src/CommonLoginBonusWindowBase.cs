/*
 * Base for login bonus windows: it records whether the window has been interacted with, raises
 * Fadeouted either at once or when a TweenAlpha finishes playing in reverse, and can trigger an
 * interaction on its own after a delay. Interaction raises Interacted, whose first handler (set in
 * the constructor) marks AlreadyInteracted. StartInteractionTimeout adds a handler that cancels
 * its pending coroutine on the first interaction, whatever its source. CommitProperties writes
 * Title into the optional label before handing on to the base tiling component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログインボーナス表示ウィンドウの基底クラスです。
/// </summary>
public abstract class CommonLoginBonusWindowBase : TilingComponentBase<LoginBonusData>
{
    /// <summary>
    /// <see cref="CommonLoginBonusWindowBase"/>クラスの新しいインスタンスを作成します。
    /// </summary>
    protected CommonLoginBonusWindowBase()
    {
        // Starting the event with this handler keeps Interacted non-null for Interaction, and
        // ensures AlreadyInteracted is set before any handler added later runs.
        Interacted = (_, __) => AlreadyInteracted = true;
    }

    /// <summary>
    /// ウィンドウを操作したときに発生するイベントです。
    /// </summary>
    public event EventHandler Interacted;

    /// <summary>
    /// ウィンドウをフェードアウトし終えたときに発生するイベントです。
    /// </summary>
    public event EventHandler Fadeouted = DelegateHelper.EmptyHandler;

    /// <summary>
    /// ウィンドウに表示するタイトルを取得・設定します。
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// このウィンドウに対してすでに操作が行われているかどうかを表す値を取得します。
    /// </summary>
    public bool AlreadyInteracted { get; private set; }
    
    /// <summary>
    /// タイトルを描画するためのコンポーネントを取得・設定します。
    /// </summary>
    [SerializeField]
    private UILabel titleComponent;

    /// <summary>
    /// ウィンドウをフェードアウトする際にアニメーションさせるコンポーネントを取得・設定します。
    /// </summary>
    [SerializeField]
    private TweenAlpha fadeComponent;

    /// <summary>
    /// Lets subclasses swap the tween used for fading out, as the 3D-ADV window does with its
    /// tile's TweenAlpha.
    /// </summary>
    protected TweenAlpha FadeComponent
    {
        get { return fadeComponent; }
        set { fadeComponent = value; }
    }

    /// <summary>
    /// ウィンドウを操作します。
    /// </summary>
    public void Interaction()
    {
        Interacted(this, EventArgs.Empty);
    }

    /// <summary>
    /// ウィンドウのフェードアウトアニメーションを開始します。
    /// </summary>
    public virtual void StartFadeoutAnimation()
    {
        if(FadeComponent == null)
        {
            Fadeouted(this, EventArgs.Empty);
        }
        else
        {
            // The callback is registered before PlayReverse so that Fadeouted is raised when the
            // alpha tween reaches its start value.
            FadeComponent.AddOnFinished(() => Fadeouted(this, EventArgs.Empty));

            FadeComponent.PlayReverse();
        }
    }

    /// <summary>
    /// ウィンドウのフェードアウトアニメーションが終了したことを通知します。
    /// </summary>
    public virtual void CallFadeouted()
    {
        Fadeouted(this, EventArgs.Empty);
    }

    /// <summary>
    /// ウィンドウに指定した時間操作がなかったときに自動で保管確定するようにします。
    /// </summary>
    /// <param name="expires">何秒後に自動で保管確定するか。</param>
    public void StartInteractionTimeout(float expires)
    {
        var timeout = StartCoroutine(InteractionTimeoutCoroutine(expires));

        // Declared as null first so the lambda can refer to itself and unsubscribe.
        EventHandler interruptTimeout = null;
        interruptTimeout = (_, __) =>
        {
            this.Interacted -= interruptTimeout;

            // Runs on the first interaction, including the one the coroutine itself raises after
            // expires seconds, so the handler is removed either way.
            StopCoroutine(timeout);
        };

        this.Interacted += interruptTimeout;
    }

    /// <summary>
    /// 変更された表示項目を適用します。
    /// </summary>
    protected override void CommitProperties()
    {
        if (titleComponent != null)
        {
            // A null Title is shown as an empty label.
            titleComponent.text = Title ?? string.Empty;
        }

        base.CommitProperties();
    }

    /// <summary>
    /// ウィンドウに指定した時間操作がなかったときに自動で保管確定するようにするための特殊なコルーチンです。
    /// </summary>
    /// <param name="expires">何秒後に自動で保管確定するか。</param>
    private IEnumerator InteractionTimeoutCoroutine(float expires)
    {
        yield return new WaitForSeconds(expires);

        // With CompletedLoginBonusWindow this runs after 4 seconds unless an interaction has
        // already stopped the coroutine.
        Interaction();
    }
}
