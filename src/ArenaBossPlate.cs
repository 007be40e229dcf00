/*
 * Represents one row of the boss list. SetPlate stores the two callbacks, the list index and the
 * boss data, spawns the boss icon, and fills in the name, level, remaining time and rewards. It
 * then applies the lock and defeat state, which together choose which button object is shown and
 * whether the plate's collider accepts presses.
 */
using UnityEngine;

public class ArenaBossPlate : MenuPrefabBase
{
    private ArenaBossPlateCallBack call_back_;
    private ArenaBossPlateCallBack detail_call_back_;
    private int list_id_;                                          // リスト番号
    private bool lock_;
    private bool win_;
    private ArenaBossData data_;
    private PoolSystem pool_;

    [SerializeField]
    private UISprite window_;
    [SerializeField]
    private Transform boss_parent_;
    [SerializeField]
    private UILabel name_;
    [SerializeField]
    private UILabel time_;
    [SerializeField]
    private UILabel gem_;
    [SerializeField]
    private UILabel medal_;
    [SerializeField]
    private Transform common_icon_prefab_;
    [SerializeField]
    private BoxCollider button_col_;
    [SerializeField]
    private GameObject button_obj_;
    [SerializeField]
    private GameObject button_clear_obj_;
    [SerializeField]
    private GameObject lock_obj_;
    [SerializeField]
    private ExternalizedUILabel unlock_text_;

    //------------------------------------------------------------
    // プロパティ.
    //------------------------------------------------------------

    public ArenaBossData gacha_data_
    {
        get { return data_; }
    }

    //------------------------------------------------------------
    // 初期化.
    //------------------------------------------------------------

    // 初期化
    public void SetPlate(int list_id, ArenaBossData data, ArenaBossPlateCallBack call_back, ArenaBossPlateCallBack detail_call_back)
    {
        pool_ = GameSystem.instance.pool_system;
        call_back_ = call_back;
        detail_call_back_ = detail_call_back;
        list_id_ = list_id;
        data_ = data;

        Transform boss_icon = null;
        // The icon is spawned under boss_parent_, and its scale and position are reset because
        // pooled instances can carry old values.
        boss_icon = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, boss_parent_);
        boss_icon.localScale = Vector3.one;
        boss_icon.localPosition = Vector3.zero;
        MenuCommonIcon menu_common_icon = boss_icon.GetComponent<MenuCommonIcon>();
        menu_common_icon.SetIcon(data_.boss_id_, false);

        TextManager text_manager = GameSystem.instance.text_manager;
        // For example, name "A", level label text "Lv" and level 12 produce "A Lv.12".
        name_.text = data_.name_ + " " + text_manager.GetTextData("lv").text + "." + data_.level_;
        // A positive wait is shown as remaining time; zero or a negative value shows "-".
        if (data_.wait_ > 0)
        {
            time_.text = Utility.ConvertUnixTimeToTime(data.wait_, Utility.TextPattern.Remained);
        }
        else
        {
            time_.text = "-";
        }
        // Rewards are shown with a leading plus sign, for example prize_gem_ 5 displays as "+5".
        gem_.text = "+" + data_.prize_gem_;
        medal_.text = "+" + data_.prize_medal_;
        // The order matters here: SetButton reads lock_ and win_, so SetLock and SetWin must run
        // first.
        SetLock(data_.lock_, data_.unlock_story_);
        SetWin(data_.defeat_);
        SetButton();
    }

    //------------------------------------------------------------
    // コールバック.
    //------------------------------------------------------------
    // プレートを選んだとき
    public void PushButton()
    {
        if (call_back_ != null)
        {
            // The callback receives this plate's list index, which the list uses to pick the boss.
            call_back_(this, list_id_);
        }
    }

    // 詳細を選んだとき
    public void PushDetail()
    {
        if (detail_call_back_ != null)
        {
            // The detail callback always receives 0, not list_id_.
            detail_call_back_(this, 0);
        }
    }

    //------------------------------------------------------------
    // プライベート.
    //------------------------------------------------------------

    void SetLock(bool in_lock,int unlock_story)
    {
        lock_ = in_lock;
        Color obj_color;

        if (in_lock == true)
        {
            // Locked plates are tinted to half brightness; unlocked plates use full white.
            obj_color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            obj_color = new Color(1f, 1f, 1f);
        }

        window_.color = obj_color;
        lock_obj_.SetActive(in_lock);
        TextManager text_manager = GameSystem.instance.text_manager;

        string tex = text_manager.GetTextData("arena_boss_unlock_help").text;
        // The story number is padded to two digits (3 becomes "03") and inserted into the
        // localized help text. This text is set even when the plate is unlocked, in which case the
        // lock object is hidden.
        tex = string.Format(tex, unlock_story.ToString("D2"));
        unlock_text_.text = tex;
    }
    void SetWin(bool in_win)
    {
        win_ = in_win;
    }
    void SetButton()
    {
        // The lock state takes precedence: a plate that is both locked and defeated shows neither
        // button.
        if (lock_ == true)
        {
            button_clear_obj_.SetActive(false);
            button_obj_.SetActive(false);
        }
        else if (win_ == true)
        {
            button_clear_obj_.SetActive(true);
            button_obj_.SetActive(false);
        }
        else
        {
            button_clear_obj_.SetActive(false);
            button_obj_.SetActive(true);
        }
        // Presses are accepted only when the plate is neither defeated nor locked.
        if(win_ || lock_)
        {
            button_col_.enabled = false;
        }
        else
        {
            button_col_.enabled = true;
        }
    }
}
