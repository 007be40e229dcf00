/*
 * Shows a dialog that asks whether to retry the mission or go back to mission select, and records
 * which button was pressed. open sets fixed label texts, keeps both colliders off and plays the
 * scale animation. wait clears both choice flags, enables the colliders and polls until push_retry
 * or push_mission sets one. close reverses the animation and hides the body. Callers read is_retry
 * or is_mission once is_wait is true to pick the next step. Init shows one of two object lists and
 * hides the other, depending on whether the newbie tutorial is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// もう一度挑戦するか
/// ミッションセレクトにもどるか
/// </summary>
public class MissionRetryCtrl : MonoBehaviour
{
    //エフェクト系
    private bool is_open_;
    private bool is_close_;
    private bool is_play_;
    private bool is_wait_;
    private bool is_stop_;
    private bool is_end_;

    //ボタンの結果
    private bool is_retry_;
    private bool is_mission_;

    //オブジェクト
    [SerializeField]
    private GameObject body_;
    [SerializeField]
    private ScaleAnimation scale_anime_;
    [SerializeField]
    private UILabel label_title_;
    [SerializeField]
    private UILabel label_retry_;
    [SerializeField]
    private UILabel label_mission_;
    [SerializeField]
    private BoxCollider retry_colider_;
    [SerializeField]
    private BoxCollider mission_colider_;

	/// <summary>
	/// Init activates these objects only outside the newbie tutorial, and activates
	/// actives_tutorial only during it.
	/// </summary>
	[SerializeField]
	private List<GameObject> actives_usually;
	[SerializeField]
	private List<GameObject> actives_tutorial;

    //**************************************************
    //**************************************************
    //
    // プロパティ
    //
    //**************************************************
    //**************************************************
    public bool is_open { get { return is_open_; } }
    public bool is_close { get { return is_close_; } }
    public bool is_play { get { return is_play_; } }
    public bool is_wait { get { return is_wait_; } }
    public bool is_stop { get { return is_stop_; } }
    public bool is_end { get { return is_end_; } }
    public bool is_retry { get { return is_retry_; } }
    public bool is_mission { get { return is_mission_; } }


    //**************************************************
    //**************************************************
    //
    // Privateメソッド
    //
    //**************************************************
    //**************************************************
    /// <summary>
    /// カーテンのOpen処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator openCoroutine()
    {
        is_open_ = false;
        body_.SetActive(true);
        // The labels are overwritten on every open, so any text set on them in the scene is
        // replaced.
        label_title_.text = "続行確認";
        label_retry_.text = "もう一度挑戦";
        label_mission_.text = "ミッションセレクトへ";
        // Both buttons stay disabled while the dialog scales in, and waitCoroutine is the only
        // place that enables them.
        retry_colider_.enabled = false;
        mission_colider_.enabled = false;

        // The animation is reset before playing, so each open starts the animation from the
        // beginning.
        scale_anime_.reset();
        scale_anime_.play();
        while (true)
        {
            if( scale_anime_.isEnd() ) break;
            yield return null;
        }

        is_open_ = true;
        yield return null;
    }


    /// <summary>
    /// カーテンのClose処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator closeCoroutine()
    {
        is_close_ = false;

        scale_anime_.reverse();
        while (true)
        {
            if( scale_anime_.isEnd() ) break;
            yield return null;
        }
        body_.SetActive(false);

        is_close_ = true;
        yield return null;
    }


    /// <summary>
    /// 再生処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator playCoroutine()
    {
        is_play_ = false;

        is_play_ = true;
        yield return null;
    }


    /// <summary>
    /// ボタンが押されるまで待つ
    /// </summary>
    /// <param name="in_wait"></param>
    /// <returns></returns>
    private IEnumerator waitCoroutine(float in_wait)
    {
        is_wait_ = false;
        is_retry_ = false;
        is_mission_ = false;

        // Both colliders are enabled at the same time, so either button can end the wait.
        retry_colider_.enabled = true;
        mission_colider_.enabled = true;
        while (true)
        {
            // is_retry_ and is_mission_ are cleared on entry, so only a new press ends the
            // wait.
            if (is_mission_ || is_retry_) break;
            yield return null;
        }
        // Both buttons are disabled as soon as a choice is made, so a later press cannot change
        // the recorded result.
        retry_colider_.enabled = false;
        mission_colider_.enabled = false;

        is_wait_ = true;
        yield return null;
    }


    /// <summary>
    /// 停止処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator stopCoroutine()
    {
        is_stop_ = false;

        is_stop_ = true;
        yield return null;
    }


    /// <summary>
    /// 終了処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator endCoroutine()
    {
        is_end_ = false;

        is_end_ = true;
        yield return null;
    }


    //**************************************************
    //**************************************************
    //
    // Publicメソッド
    //
    //**************************************************
    //**************************************************
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
		// The tutorial flag is read once per listed object, and each object in the two lists ends
		// up in the opposite active state to its counterpart list.
		actives_usually.ForEach( go => go.SetActive(!GameSystem.instance.tutorial_system.is_newbie_tutorial));
		actives_tutorial.ForEach( go => go.SetActive(GameSystem.instance.tutorial_system.is_newbie_tutorial));
    }


    /// <summary>
    /// カーテン開く
    /// </summary>
    public void open()
    {
        StartCoroutine(openCoroutine());
    }


    /// <summary>
    /// カーテン閉じる
    /// </summary>
    public void close()
    {
        StartCoroutine(closeCoroutine());
    }


    /// <summary>
    /// 再生
    /// </summary>
    public void play()
    {
        StartCoroutine(playCoroutine());
    }


    /// <summary>
    /// 待機
    /// </summary>
    public void wait(float in_wait)
    {
        StartCoroutine(waitCoroutine(in_wait));
    }


    /// <summary>
    /// 停止
    /// </summary>
    public void stop()
    {
        StartCoroutine(stopCoroutine());
    }


    /// <summary>
    /// 終了
    /// </summary>
    public void end()
    {
        StartCoroutine(endCoroutine());
    }


    /// <summary>
    /// もう一度挑戦ボタン押下
    /// </summary>
    public void push_retry()
    {
        // Sets only the retry flag; waitCoroutine picks it up on its next frame check.
        is_retry_ = true;
    }


    /// <summary>
    /// ミッションセレクトボタン押下
    /// </summary>
    public void push_mission()
    {
        // Sets only the mission-select flag; waitCoroutine picks it up on its next frame check.
        is_mission_ = true;
    }
}
