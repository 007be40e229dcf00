/*
 * Shows a one-message popup over a mask. init sets the message text. open activates body and mask
 * and plays the scale and alpha animations together. close reverses both animations and then hides
 * body and mask. is_enter is set by push_enter, and because it has a public setter, only the
 * caller clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultEmblemMessageCtrl : MonoBehaviour
{
    //エフェクト系
    private bool is_enter_;         //画面が押されたか

    //オブジェクト
    [SerializeField]
    private ScaleAnimation scale_anime_;
    [SerializeField]
    private AlphaAnimation alpha_anime_;
    [SerializeField]
    private GameObject body_;
    [SerializeField]
    private GameObject mask_;

    [SerializeField]
    private UILabel message_;

    /// <summary>
    /// Both flags start true, so polling them before any open or close reports the stage as already
    /// done.
    /// </summary>
    private bool is_open_ = true;   //開く終了チェック：True開き終わった
    private bool is_close_ = true;  //閉じる終了チェック：True閉じ終わった


    //**************************************************
    //**************************************************
    //
    // プロパティ
    //
    //**************************************************
    //**************************************************
    public bool is_enter { get{return is_enter_;} set{is_enter_ = value;} }
    public bool is_open { get { return is_open_; } }
    public bool is_close { get { return is_close_; } }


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
    public void init( string in_message )
    {
        // Only the text changes here. The popup stays hidden until open is called.
        message_.text = in_message;
    }    

    /// <summary>
    /// カーテンのOpen処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator openCoroutine()
    {
        is_open_ = false;
        body_.SetActive(true);
        mask_.SetActive(true);

        // The scale and alpha animations run at the same time, and is_open_ turns true only after
        // both have finished.
        scale_anime_.play();
        alpha_anime_.play();
        while (true)
        {
            if (scale_anime_.isEnd() && alpha_anime_.isEnd()) 
            {
                break;
            }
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
        // Both animations run backwards together, and the loop waits for the slower of the two.
        scale_anime_.reverse();
        alpha_anime_.reverse();
        while (true)
        {
            if (scale_anime_.isEnd() && alpha_anime_.isEnd())
            {
                break;
            }
            yield return null;
        }

        // Body and mask are hidden only after both reverse animations have ended, so the fade-out
        // stays visible.
        body_.SetActive(false);
        mask_.SetActive(false);
        is_close_ = true;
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
    /// 決定ボタン押下
    /// </summary>
    public void push_enter()
    {
        // This sets the flag that the caller polls to learn the popup was confirmed.
        is_enter_ = true;
    }

}
