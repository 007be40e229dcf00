/*
 * Controls the mission result panel and forwards reward playback to the embedded ResultGetReward.
 * Init resets ResultGetReward, hides body and frame, and rewinds the scale animation. open shows
 * body and frame and plays the animation forward. play starts ResultGetReward and runs until it
 * stops playing. wait polls that same condition, and close reverses the animation and hides body_.
 * openCoroutine does not reset the animation itself, so Init should run before open for the panel
 * to scale in from the start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MissionResultCtrl : MonoBehaviour
{
    /// <summary>
    /// Pairs an icon object with an item id and equip parameters. SetIcon chooses the icon
    /// component by the id's dictionary kind: weapon and costume use MenuEquipIcon filled from
    /// equip, and every other kind uses MenuCommonIcon with the id.
    /// </summary>
    public class IconData
    {
        public GameObject obj;
        public int id;
        public UserEquipParam equip = new UserEquipParam();

        /// <summary>
        /// 見た目の反映
        /// </summary>
        public void SetIcon()
        {
            int kind = Utility.GetDictionaryKind(id);
            switch (kind)
            {
                case (int)CommonConst.DATA_KIND.EQUIP_WEAPON:
                    // GetComponent here assumes the object carries a MenuEquipIcon; obj must be
                    // assigned before SetIcon is called.
                    MenuEquipIcon equip_icon_w = obj.GetComponent<MenuEquipIcon>();
                    equip_icon_w.InitIcon(equip);
                    break;

                case (int)CommonConst.DATA_KIND.EQUIP_COSTUME:
                    MenuEquipIcon equip_icon_c = obj.GetComponent<MenuEquipIcon>();
                    equip_icon_c.InitIcon(equip);
                    break;

                default:
                    MenuCommonIcon icon = obj.GetComponent<MenuCommonIcon>();
                    icon.SetIcon(id, false);
                    break;
            }
        }
    };


    //エフェクト系
    private bool is_open_;
    /// <summary>
    /// There is no is_play_ field; the play state comes from result_get_reward_.
    /// </summary>
    private bool is_close_;
    private bool is_wait_;
    private bool is_stop_;
    private bool is_end_;

    //オブジェクト
    [SerializeField]
    private GameObject body_;
    [SerializeField]
    private ScaleAnimation scale_anime_;

    //フレーム
    [SerializeField]
    private GameObject frame_body_;



    [SerializeField]
    private ResultGetReward result_get_reward_;


    //**************************************************
    //**************************************************
    //
    // プロパティ
    //
    //**************************************************
    //**************************************************
    public bool is_open { get { return is_open_; } }
    public bool is_close { get { return is_close_; } }
    /// <summary>
    /// This reads ResultGetReward's own flag live, so it reflects that component's playback rather
    /// than any state kept here.
    /// </summary>
    public bool is_play { get { return result_get_reward_.is_play; } }
    public bool is_wait { get { return is_wait_; } }
    public bool is_stop { get { return is_stop_; } }
    public bool is_end { get { return is_end_; } }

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

        // frame_body_ is shown on open, but closeCoroutine leaves it active; only Init hides it
        // again.
        frame_body_.SetActive(true);

        // The animation is played without reset, and it starts from whatever state Init or the
        // last close left.
        scale_anime_.play();
        while (true)
        {
            if (scale_anime_.isEnd())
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

        scale_anime_.reverse();
        while (true)
        {
            if (scale_anime_.isEnd())
            {
                break;
            }
            yield return null;
        }

        // The body is hidden only after the reverse animation has finished, so the shrink stays
        // visible.
        body_.SetActive(false);

        is_close_ = true;
        yield return null;
    }


    /// <summary>
    /// クエスト報酬
    /// </summary>
    /// <returns></returns>
    private IEnumerator playCoroutine()
    {
        // The coroutine keeps no flag of its own; callers watch is_play, which goes false when
        // ResultGetReward finishes.
        result_get_reward_.play();
        while( true ){
            if( !result_get_reward_.is_play ) { break; }
            yield return null;
        }

        yield return null;
    }


    /// <summary>
    /// 報酬表示の終了を待つ
    /// </summary>
    /// <param name="in_wait"></param>
    /// <returns></returns>
    private IEnumerator waitCoroutine(float in_wait)
    {
        is_wait_ = false;

        while (true)
        {
            // If the reward display has already stopped, the loop breaks at once and is_wait_
            // becomes true in the same frame that wait was called.
            if (!result_get_reward_.is_play)
            {
                break; 
            }
            yield return null;
        }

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
        // ResultGetReward is initialised first, then both containers are hidden and the animation
        // is rewound, ready for the next open.
        result_get_reward_.Init();
        body_.SetActive(false);
        frame_body_.SetActive(false);
        scale_anime_.reset();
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
}
