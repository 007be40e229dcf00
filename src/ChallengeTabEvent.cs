/*
 * Drives one category tab: its title, its new icon, its cleared-count badge and its on or off
 * look. SetTab works out the new flag and the cleared count from ChallengeMain's display data.
 * SetClearCount rewrites the badge later, and SetTabActive swaps the sprite and the label color.
 * PushTabButton reports the tab's category and active state to the callback given in SetTab.
 */
using UnityEngine;
using Common.UI;

public class ChallengeTabEvent : ButtonObj
{
    //---------------定数---------------
    private const int MAX_CLEAR_NUM = 99;
    /// <summary>
    /// Badge text used when the count exceeds MAX_CLEAR_NUM.
    /// </summary>
    const string OVER_CLEAR_MAX_STRING = "99+";
    //----------------------------------
    //-------参照-------
    private TabCallBack call_back_ = null;
    //-----------------

    //-------変数-------
    private int category_type_ = 0;
    /// <summary>
    /// Reset on each SetTab, as is clear_num_.
    /// </summary>
    private bool new_flag_ = false;
    /// <summary>
    /// Reported on each press; ChallengeTabManager ignores presses reported as active.
    /// </summary>
    private bool tab_active_ = false;
    private int clear_num_ = 0;
    //-----------------

    [Space(10.0f)]
    public GameObject new_icon_ = null;
    [SerializeField] UISprite clear_num_sprite_ = null;
    [SerializeField] UILabel clear_num_text_ = null;
    [SerializeField] UISprite button_sprite_ = null;
    [SerializeField] ExternalizedUILabel top_text_ = null;
    [SerializeField] string on_sprite_name_;
    [SerializeField] string off_sprite_name_;
    [SerializeField] UIParameter.LabelParamObjectType on_text_color_;
    [SerializeField] UIParameter.LabelParamObjectType off_text_color_;

    public void SetTab(int number, ChallengeMain main_, TabCallBack call_back)
    {
        new_flag_ = false;
        clear_num_ = 0;

        category_type_ = number;
        call_back_ = call_back;

        foreach (ChallengeDisplayData dis in main_.display_data_)
        {
            // newアイコンの表示を判定
            if (new_flag_ == false)
            {
                // Tab 2 also raises its new flag for new entries of category 4.
                if (number == 2)
                {
                    if ((dis.category_type_ == 2 && dis.is_new_ == 1) || (dis.category_type_ == 4 && dis.is_new_ == 1))
                    {
                        new_flag_ = true;
                    }
                }
                else
                {
                    if (number == dis.category_type_ && dis.is_new_ == 1)
                    {
                        new_flag_ = true;
                    }
                }
            }

            // Cleared entries are counted only on an exact category match, so tab 2 does not count
            // category 4 entries.
            if (number == dis.category_type_)
            {
                if (dis.status_ == 3 || dis.status_ == 4)
                {
                    clear_num_++;
                }
            }
        }

        clear_num_text_.text = clear_num_.ToString();

        // Both badge parts are shown first and hidden again when the count is zero or less.
        clear_num_sprite_.gameObject.SetActive(true);
        clear_num_text_.gameObject.SetActive(true);
        if (clear_num_ <= 0)
        {
            clear_num_sprite_.gameObject.SetActive(false);
            clear_num_text_.gameObject.SetActive(false);
        }
        else if (clear_num_ <= MAX_CLEAR_NUM)
        {
            // A count of 42 keeps the text "42" on an 82 by 70 badge; a count of 150 widens it to
            // 102 by 70 and shows "99+".
            clear_num_sprite_.SetDimensions(82, 70);
        }
        else
        {
            clear_num_sprite_.SetDimensions(102, 70);
            clear_num_text_.text = OVER_CLEAR_MAX_STRING;
        }

        //Tab文字
        if (category_type_ == 1)
        {
            // Only categories 1 to 3 get a title here; any other number leaves the label text
            // unchanged.
            top_text_.text = GetTextData("daily");
        }
        else if (category_type_ == 2)
        {
            top_text_.text = GetTextData("event");
        }
        else if (category_type_ == 3)
        {
            top_text_.text = GetTextData("main");
        }

        //Newアイコン
        new_icon_.SetActive(new_flag_);
    }

    /// <summary>
    /// Unlike SetTab, this resizes the sprite only when the count equals MAX_CLEAR_NUM; other
    /// counts keep the size set by earlier calls.
    /// </summary>
    public void SetClearCount(int count)
    {
        clear_num_ = count;

        // A count of 0 hides the badge; a positive count shows it again.
        clear_num_sprite_.gameObject.SetActive(true);
        clear_num_text_.gameObject.SetActive(true);
        if (clear_num_ <= 0)
        {
            clear_num_sprite_.gameObject.SetActive(false);
            clear_num_text_.gameObject.SetActive(false);
        }
        else if (clear_num_ == MAX_CLEAR_NUM)
        {
            clear_num_sprite_.SetDimensions(82, 70);
        }
        // The text follows the same cap as in SetTab: 99 shows "99" and 100 shows "99+".
        if (clear_num_ <= MAX_CLEAR_NUM)
        {
            clear_num_text_.text = clear_num_.ToString();
        }
        else
        {
            clear_num_text_.text = OVER_CLEAR_MAX_STRING;
        }
    }

    public void SetTabActive(bool active)
    {
        if (active)
        {
            button_sprite_.spriteName = on_sprite_name_;
            tab_active_ = true;
            // Only the first parameter entry is swapped, and ReflectParam then applies it to the
            // label.
            top_text_.param_objects_[0] = on_text_color_;
        }
        else
        {
            button_sprite_.spriteName = off_sprite_name_;
            tab_active_ = false;
            top_text_.param_objects_[0] = off_text_color_;
        }
        top_text_.ReflectParam();
    }

    //---------------テキストデータを取得　for status, category----------------------------
    private string GetTextData(string key)
    {
        // Looks the key up in the shared text manager and returns that entry's text.
        TextManager text_manager = GameSystem.instance.text_manager;
        TextManager.TextData data = null;
        data = text_manager.GetTextData(key);

        return (data.text);
    }
    //----------------------------------
    //タブ押された時の処理
    public void PushTabButton()
    {
        if (call_back_ != null)
        {
            // Passes this tab, its category number and whether it is already active.
            call_back_(this, category_type_, tab_active_);
        }
    }
}
