/*
 * Drives one chapter plate in a mission list. SetData picks the section list for the current
 * difficulty, opens the plate when any section appears in the release statuses, shows the clear
 * mark, and collects boosts whose target id is a prefix of a section's mission id. Those boosts
 * feed FlashBoost, a coroutine that rotates their texts on the plate; it is stopped on disable and
 * restarted on enable. SetPath chooses chapter or event sprite names by mission kind, and
 * ChangeSprite switches between them on press. OnPush reports the plate's ids through
 * callBack_tap, or -1s when the plate is closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.Struct;

public class ChapterPlate : MonoBehaviour
{
    /// <summary>
    /// Called with mission_type, mission_story and chapter_id on an accepted tap, or with -1, -1,
    /// -1 when the plate is closed.
    /// </summary>
    public System.Action<int, int, int> callBack_tap;
    /// ストーリータイプ
    public int mission_type;
    public int mission_story;
    /// チャプター番号
    [HideInInspector]
    public int chapter_id;
    [SerializeField]
    UISprite chapter_sprite_;
    //チャプターのパス名
    [SerializeField]
    List<string> chapter_sprite_path_;
    //イベントのパス名
    [SerializeField]
    List<string> event_sprite_path_;
    ///チャプターネーム
    [SerializeField]
    UILabel chapter_label_;
    ///ステータスマーク
    [SerializeField]
    List<GameObject> status_list_;
    [SerializeField]
    GameObject close_sprite_;
    /// <summary>
    /// Stays -1 until SetData finds a section with release status 0, and is 0 after that.
    /// </summary>
    int status_index_;

    /// <summary>
    /// Set by the first SetData only; SetPath reads its select_mission_kind, so the sprite names
    /// depend on it.
    /// </summary>
    MissionMain main_;
    /// <summary>
    /// True once any section of the chapter matches a release record; OnPush checks it.
    /// </summary>
    bool open_;

    /// <summary>ブースト表示ラベル</summary>
    [SerializeField]
    UILabel boost_label_;
    //ブーストテキストのアニメーション
    [SerializeField]
    MenuAlphaAnimationLabel alpha_animation_;
    //コルーチン
    ManagedCoroutine boost_coroutine_;

    [SerializeField]
    List<BoxCollider> all_collider_ = new List<BoxCollider>();
    [SerializeField]
    ButtonState button_state_ = ButtonState.Normal;

    #region パス名
    /// <summary>
    /// Sprite names in use, filled by SetPath: index 0 is the pressed look, index 1 the released
    /// one.
    /// </summary>
    List<string> sprite_path_ = new List<string>();
    #endregion
    #region 難易度ブースト
    /// <summary>ブーストデータリスト</summary>
    List<WebClient.Struct.BoostData> boost_list_ = new List<WebClient.Struct.BoostData>();
    #endregion

    /// <summary>ステータス番号</summary>
    public int status_index
    {
        get { return status_index_; }
    }

    /// <summary>
    /// Fills the names only if SetData or ChangeSprite has not already done so.
    /// </summary>
    void Start()
    {
        if (sprite_path_.Count == 0)
        {
            SetPath();
        }
    }
    void OnEnable()
    {
        // A non-null handle means SetData has run before; OnDisable keeps the reference so the
        // flash restarts here.
        if (boost_coroutine_ != null)
        {
            boost_coroutine_ = GameSystem.instance.coroutine_manager.Run(FlashBoost());
        }
    }
    void OnDisable()
    {
        if (boost_coroutine_ != null)
        {
            // Clears the label so a half-shown boost text does not stay while the plate is hidden.
            boost_label_.text = string.Empty;
            GameSystem.instance.coroutine_manager.Stop(boost_coroutine_);
        }
    }

    /// <summary>パスのセット</summary>
    void SetPath()
    {
        sprite_path_.Clear();
        // Kinds 1, 5 and 6 take the chapter sprite names; every other kind takes the event ones.
        switch (main_.select_mission_kind)
        {
            case 1:
            case 5:
            case 6:
                foreach (var path in chapter_sprite_path_)
                {
                    sprite_path_.Add(path);
                }
                break;

            default:
                foreach (var path in event_sprite_path_)
                {
                    sprite_path_.Add(path);
                }
                break;
        }
    }

    /// <summary>データのセット</summary>
    public void SetData(List<ReleaseStatus> mission_status, DictionaryChapterData chapter, int resource_id, MissionMain main)
    {
        // Keeps the first MissionMain; later calls with another instance do not replace it.
        if (main_ == null)
        {
            main_ = main;
        }
        SetPath();

        // Stops the running flash before boost_list_ is rebuilt; a new one is started at the end
        // of this method.
        if (boost_coroutine_ != null)
        {
            GameSystem.instance.coroutine_manager.Stop(boost_coroutine_);
        }

        List<WebClient.Struct.BoostData> boost_data = new List<WebClient.Struct.BoostData>();
        //clear,close,open,sss
        bool[] status_flags = { false, false, false, false };

        // Starts closed and unmarked; the loop below opens the plate again if any section is
        // released.
        close_sprite_.SetActive(true);
        open_ = false;

        foreach (GameObject obj in status_list_)
        {
            obj.SetActive(false);
        }

        chapter_label_.text = chapter.title;
        status_index_ = -1;

        // Takes the third digit of resource_id as the boost category, e.g. 12345 gives "3", so
        // resource_id needs at least three digits.
        string category_id = resource_id.ToString().Substring(2, 1);
        string boost_id = string.Empty;
        boost_data = GameSystem.instance.data_system.mission_system.GetKindBoost(category_id);
        boost_list_.Clear();

        DictionarySectionArray array = new DictionarySectionArray();
        // Kinds 1, 5 and 6 read difficulty slots 0, 1 and 2; any other kind keeps the freshly
        // built array.
        switch (main_.select_mission_kind)
        {
            case 1:
                array = chapter.difficulty[0];
                break;
            case 5:
                array = chapter.difficulty[1];
                break;
            case 6:
                array = chapter.difficulty[2];
                break;
        }

        foreach (var data in array.secsion_list)
        {
            //開放状態データ
            foreach (var status in mission_status)
            {
                // Any matching release record opens the plate, whatever its status value.
                if (data.mission_id == status.released_id)
                {
                    close_sprite_.SetActive(false);
                    open_ = true;

                    if (status.status == 0)
                    {
                        status_flags[0] = true;     //Clear
                        // Status is 0 in this branch, so status_index_ becomes 0.
                        status_index_ = status.status;
                    }
                    else if (status.status == 1)
                    {
                        status_flags[1] = true;     //Close
                    }
                    else if (status.status == 2)
                    {
                        status_flags[2] = true;     //Open
                    }
                    else if (status.status == 3)
                    {
                        status_flags[3] = true;     //SSS
                    }
                }
            }

            // A boost is kept when its target id equals the prefix of the section's mission id
            // with the same length; e.g. target 101 matches mission 1010203. Lengths other than 3,
            // 5 or 7 never match, and a boost is added once for each section it matches.
            foreach (var boost in boost_data)
            {
                boost_id = boost.target_id.ToString();
                switch (boost_id.Length)
                {
                    case 3:
                        if (boost_id == data.mission_id.ToString().Substring(0, 3))
                        {
                            boost_list_.Add(boost);
                        }
                        break;

                    case 5:
                        if (boost_id == data.mission_id.ToString().Substring(0, 5))
                        {
                            boost_list_.Add(boost);
                        }
                        break;

                    case 7:
                        if (boost_id == data.mission_id.ToString().Substring(0, 7))
                        {
                            boost_list_.Add(boost);
                        }
                        break;
                }
            }
        }

        // Only the clear mark is shown; all the marks were hidden earlier in this method.
        if (status_flags[0])
        {
            status_list_[0].SetActive(true);
        }

        boost_coroutine_ = GameSystem.instance.coroutine_manager.Run(FlashBoost());
    }

    /// <summary>
    /// スプライトの変更（押下中の色反転）
    /// </summary>
    /// <param name="status">Push or Release</param>
    public void ChangeSprite(string status)
    {
        // Fills the names on demand when pressed before Start; at least two names are needed.
        if (sprite_path_.Count == 0)
        {
            SetPath();
        }
        if (status == "Push")
        {
            chapter_sprite_.spriteName = sprite_path_[0];
        }
        else
        {
            chapter_sprite_.spriteName = sprite_path_[1];
        }
    }

    /// <summary>
    /// 押下時
    /// </summary>
    public void OnPush()
    {
        // An open plate responds only when the button system accepts button_state_. A closed plate
        // always reports -1s, and an open plate that the button system rejects does nothing.
        if (GameSystem.instance.button_system.isButtonState(button_state_) && open_)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
            callBack_tap(mission_type, mission_story, chapter_id);
        }
        else if (!open_)
        {
            callBack_tap(-1, -1, -1);
        }
    }

    /// <summary>
    /// プレートの当たり判定のOnOff
    /// </summary>
    /// <param name="flag">スイッチ</param>
    public void ChangeColliderEnabled(bool flag)
    {
        // Switches every collider in all_collider_ together.
        foreach (BoxCollider collider in all_collider_)
        {
            collider.enabled = flag;
        }
    }

    /// <summary>　エクステラシーンチェンジなどでチャプタープレートを初期化　</summary>
    public void InitPlate()
    {
        // Resets the label, ids and marks so a reused plate shows nothing until SetData runs
        // again.
        chapter_label_.text = string.Empty;

        status_index_ = -1;
        chapter_id = -1;
        mission_story = -1;

        if(status_list_.Count > 0)
        {
            foreach (GameObject obj in status_list_)
            {
                obj.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Rotates the boost texts: each one shows for 2 seconds, then the fade plays and the index
    /// advances, wrapping at the end; after 1 more second the fade reverses. With two boosts the
    /// order is 0, 1, 0, 1 and so on. An empty list clears the label and ends the coroutine.
    /// </summary>
    IEnumerator FlashBoost()
    {
        int count = 0;
        string text = string.Empty;
        TextManager manager = GameSystem.instance.text_manager;

        if(boost_list_.Count != 0)
        {
            boost_label_.alpha = 1f;
            //エディタ上でも再生できるように初期化処理時に再実行
            alpha_animation_.reset();

            while(true)
            {
                // Builds the key from the boost type, e.g. type 2 gives "boost_type_2", which is
                // looked up in the "menu_mission" table.
                text = "boost_type_";
                //処理対象テキスト取得
                text += boost_list_[count].type.ToString();
                boost_label_.text = manager.GetTextData("menu_mission", text).text;
                yield return new WaitForSeconds(2f);

                alpha_animation_.play();
                count++;

                if(boost_list_.Count <= count)
                {
                    count = 0;
                }

                yield return new WaitForSeconds(1f);

                alpha_animation_.reverse();

                while (true)
                {
                    if (!alpha_animation_.isEnd()) break;
                }

                yield return null;
            }
        }
        else
        {
            boost_label_.text = string.Empty;
        }
    }
    
}
