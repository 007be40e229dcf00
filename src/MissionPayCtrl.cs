/*
 * Shows a mission reward panel with a single reward icon and its count, and waits for a button
 * press before it can be closed. Init writes the count into label_num_. open spawns the icon from
 * the pool and plays the scale animation. wait enables the button collider and polls until push
 * sets is_push_. close reverses the animation and hides body_. Each public verb starts a
 * coroutine, and the caller polls the matching is_ property until it turns true. Init and
 * openCoroutine both read the first no-death reward entry only when the third character of the
 * mission id parses to a non-zero digit, so both depend on the same quest result data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// ミッション報酬表示
/// </summary>
public class MissionPayCtrl : MonoBehaviour
{
    //エフェクト系
    private bool is_open_;
    /// <summary>
    /// Each stage flag is cleared when its coroutine starts and set when it finishes, so a caller
    /// that polls it knows when that stage is done.
    /// </summary>
    private bool is_close_;
    private bool is_play_;
    private bool is_wait_;
    private bool is_stop_;
    private bool is_end_;
    /// <summary>
    /// Only push sets this, and nothing in this class resets it, so it stays true for the lifetime
    /// of this component once pressed.
    /// </summary>
    private bool is_push_;

    //オブジェクト
    [SerializeField]
    private GameObject body_;
    [SerializeField]
    private ScaleAnimation scale_anime_;
    [SerializeField]
    private GameObject icon_body_;
    [SerializeField]
    private UILabel label_num_;
    [SerializeField]
    private BoxCollider button_colider_;

    [SerializeField]
    private List<GameObject> icon_prefab_list_;



    //データ系
    private List<GameObject> icon_list_ = new List<GameObject>();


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


    //**************************************************
    //**************************************************
    //
    // Privateメソッド
    //
    //**************************************************
    //**************************************************
    /// <summary>
    /// 報酬アイコン作成
    /// </summary>
    /// <param name="in_icon_id"></param>
    /// <param name="in_pos"></param>
    private void CreateIcon( int in_icon_id, Vector3 in_pos )
    {
        // The icon is spawned under the "QuestResult" pool key, then parented under icon_body_ at
        // the given local position.
        GameObject obj = GameSystem.instance.pool_system.Spawn("QuestResult",
            icon_prefab_list_[0].transform, Vector3.zero, Quaternion.identity, null).gameObject;
        obj.transform.parent = icon_body_.transform;
        obj.transform.localPosition = in_pos;
        // The icon is shrunk to 80 percent of its prefab size inside the panel.
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f );
        // The layer is set on the whole hierarchy, so every child of the icon is drawn on the same
        // UIMain layer as the panel.
        Utility.SetLayerAll(obj.transform, LayerMask.NameToLayer("UIMain"));
        // Texture, sprite and label depths are each raised by 110, so the icon's widgets sort in
        // front of lower-depth widgets in the panel.
        Utility.AddWidgetDepth<UITexture>(obj.transform, 110);
        Utility.AddWidgetDepth<UISprite>(obj.transform, 110);
        Utility.AddWidgetDepth<UILabel>(obj.transform, 110);
        icon_list_.Add(obj);

        MenuCommonIcon icon = obj.GetComponent<MenuCommonIcon>();
        // When openCoroutine found no reward, the id passed here is 0.
        icon.SetIcon(in_icon_id, false);
	}


    /// <summary>
    /// カーテンのOpen処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator openCoroutine()
    {
        is_open_ = false;
        body_.SetActive(true);
        // The button stays unresponsive during the opening animation and is enabled only by
        // waitCoroutine.
        button_colider_.enabled = false;

        GameSystem game_system = GameSystem.instance;

        int icon_type = 0;
        int type = 0;
        {
            // The third character of the mission id's decimal string is parsed as a digit; for
            // example, id 12345 gives "3" and so 3. A value of 0 skips the reward lookup. An id
            // shorter than three characters makes Substring throw.
            type = int.Parse(game_system.data_system.quest_data_system.mission_id.ToString().Substring(2, 1));
            if (type != 0 )
            {
                // With an empty reward list, icon_type stays 0 and the icon is still created.
                if( game_system.data_system.quest_data_system.result_data.nodeath_reward.Count != 0 )
                {
                    icon_type = game_system.data_system.quest_data_system.result_data.nodeath_reward[0].id;
                }
            }
        }

        //アイコンの初期配置を決める
        int icon_num = 1;
        float rate_pos = 120;
        // This centres a row of icons on x = 0 with a 120-unit step. With 1 icon the start is 0.
        // With 2 icons it is -(120*1 - 1*60) = -60, giving -60 and 60. With 3 icons it is -(120*1
        // - 0) = -120, giving -120, 0 and 120.
        float start_pos = -(rate_pos * (icon_num / 2) - ((icon_num + 1) % 2 * (rate_pos / 2)));
        for (int i = 0; i < icon_num; i++)
        {
            float pos_x = start_pos + (rate_pos * i);
            Vector3 pos = new Vector3(pos_x, 0, 0);
            CreateIcon(icon_type, pos);
        }

        // The animation is reset before it plays, so a second open starts from the beginning
        // rather than from where the last close left it.
        scale_anime_.reset();
        scale_anime_.play();
        // The loop checks once per frame, and is_open_ stays false until isEnd reports the
        // animation finished.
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

        // Nothing happens between clearing and setting the flag, so play completes during the call
        // to play itself.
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

        // The pressed state is reset before the collider is enabled, and this happens on the same
        // frame the wait starts.
        GameSystem.instance.button_manager.ResetPressed();
        button_colider_.enabled = true;
        while (true)
        {
            // Only push ends this loop. If is_push_ was already true from an earlier press, the
            // wait ends on its first check.
            if (is_push_) break;
            yield return null;
        }
        // The collider is disabled again, so further presses cannot reach this panel after the
        // wait ends.
        button_colider_.enabled = false;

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


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        GameSystem game_system = GameSystem.instance;

        int num = 0;
        int type = 0;
        {
            // This uses the same mission id test as openCoroutine. When the digit is 0 or the list
            // is empty, num stays 0 and the label shows "0".
            type = int.Parse(game_system.data_system.quest_data_system.mission_id.ToString().Substring(2, 1));
            if (type != 0)
            {
                if (game_system.data_system.quest_data_system.result_data.nodeath_reward.Count != 0)
                {
                    num = game_system.data_system.quest_data_system.result_data.nodeath_reward[0].cnt;
                }
            }
        }

        label_num_.text = num.ToString();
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
    /// ボタン押下
    /// </summary>
    public void push()
    {
        // This is the only writer of is_push_, and it is what ends waitCoroutine.
        is_push_ = true;
    }
}
