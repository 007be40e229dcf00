/*
 * Shows one shop tab. SetTab names it from text key "shop_name_" plus the shop id, gives its type
 * index and tap action to the TabController, and clears the badge. SetBadge merges the NEW and
 * SALE flags into status_, and SetBadgeStatus shows a matching label or hides it. When both flags
 * hold, each Update steps a frame-counted cycle: the label fades out, switches between "NEW" and
 * "SALE" while hidden, and fades back in. PushTab recolours the tab as selected or not.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WebClient;
using WebClient.Struct;

public class ShopTabButton : MonoBehaviour {
    public enum Status {
        None,
        Sale,
        New,
        Sale_New
    }

    private enum FadeState {
        Visible,
        FadeOut,
        Invisible,
        FadeIn,
    }

    [SerializeField] private UISprite sprite_;
    [SerializeField] private UILabel label_;
    [SerializeField] private TabController controller;

    [SerializeField] private GameObject status_obj_;
    [SerializeField] private Transform status_tr_;
    [SerializeField] private UILabel status_label_;
    [SerializeField] private AlphaAnimation status_fade_anim_;
    /// <summary>
    /// Counts of Update calls, not seconds, that the alternating badge spends fully shown and fully
    /// hidden.
    /// </summary>
    [SerializeField] private int status_fade_visible_wait_;
    [SerializeField] private int status_fade_invisible_wait_;

    /// <summary>
    /// Filled in Awake: index 0 is "NEW" and index 1 is "SALE".
    /// </summary>
    private string[] status_message_list_ = new string[2];

    public Status status_;
    private int status_fade_wait_;
    private int status_message_index_;
    private FadeState status_fade_state_;

    private int wait_reposition_;

    private int manage_shop_id_;
    public int manage_shop_id { get { return manage_shop_id_; } }
    public int index;

    private bool flg_sale_;
    private bool flg_new_;

    void Awake() {
        status_message_list_[0] = "NEW";
        status_message_list_[1] = "SALE";
    }

    public void SetTab(int manage_shop_type, Action<int> action, int manage_shop_id) {
        TextManager text = GameSystem.instance.text_manager;

        string str = "shop_name_";

        str += manage_shop_id.ToString();

        label_.text = text.GetTextData(str).text;
        controller.tab_index_ = manage_shop_type;
        // index holds the shop type, which ShopTabManager compares with a tapped button index.
        index = manage_shop_type;
        controller.callback_tap = action;

        manage_shop_id_ = manage_shop_id;

        flg_sale_ = false;
        flg_new_ = false;
        SetBadge(0, 0);
    }

    /// <summary>
    /// Flags only ever turn on here; a 0 argument never clears an earlier NEW or SALE. SetTab
    /// clears the flags before its call with zeros.
    /// </summary>
    public void SetBadge(int is_new, int is_sale) {
        if (is_sale > 0) {
            flg_sale_ = true;
        }

        if (is_new > 0) {
            flg_new_ = true;
        }

        // SALE and NEW together give Sale_New, either alone gives its own status, and neither
        // hides the badge.
        if (flg_sale_) {
            if (flg_new_) {
                status_ = Status.Sale_New;
            } else {
                status_ = Status.Sale;
            }
        } else if (flg_new_) {
            status_ = Status.New;
        } else {
            status_ = Status.None;
        }

        SetBadgeStatus();
    }

    private void SetBadgeStatus() {
        if (status_ == Status.None) {
            status_obj_.SetActive(false);
        } else {
            string str = string.Empty;

            status_obj_.SetActive(true);

            switch (status_) {
                case Status.Sale:
                    str = "SALE";
                    break;
                case Status.New:
                    str = "NEW";
                    break;
                case Status.Sale_New:
                    // Shows whichever message the cycle is on, starting at "NEW" because
                    // status_message_index_ starts at 0.
                    str = status_message_list_[status_message_index_];
                    break;
            }

            status_label_.text = str;
        }
    }

    void Update() {
        // Pins the badge to local y 0 and z 0 on the first two Update calls only. Nothing resets
        // the counter, so a reused object skips this.
        if (wait_reposition_ < 2) {
            status_tr_.localPosition = new Vector3(status_tr_.localPosition.x, 0f, 0f);

            wait_reposition_++;
        }

        if (status_ == Status.Sale_New) {
            UpdateStatus();
        }
    }

    private void UpdateStatus() {
        // The counter rises before each check, so a wait of 120 moves on during the 120th call.
        status_fade_wait_++;

        switch (status_fade_state_) {
            case FadeState.Visible:
                if (status_fade_wait_ >= status_fade_visible_wait_) {
                    status_fade_wait_ = 0;

                    status_fade_state_ = FadeState.FadeOut;
                    status_fade_anim_.play();
                }
                break;

            case FadeState.FadeOut:
                if (status_fade_anim_.isEnd()) {
                    status_fade_wait_ = 0;

                    status_fade_state_ = FadeState.Invisible;

                    // The index wraps through 0 and 1, and the label changes while it is faded
                    // out.
                    status_message_index_++;
                    if (status_message_index_ >= status_message_list_.Length) {
                        status_message_index_ = 0;
                    }
                    SetBadgeStatus();
                }
                break;

            case FadeState.Invisible:
                if (status_fade_wait_ >= status_fade_invisible_wait_) {
                    status_fade_wait_ = 0;

                    status_fade_state_ = FadeState.FadeIn;
                    // reverse plays the same fade backwards to bring the label back.
                    status_fade_anim_.reverse();
                }
                break;

            case FadeState.FadeIn:
                if (status_fade_anim_.isEnd()) {
                    status_fade_wait_ = 0;

                    status_fade_state_ = FadeState.Visible;
                }
                break;
        }
    }

    /// <summary>
    /// The active tab gets the dark sprite with white text; the others get the normal sprite with
    /// black text.
    /// </summary>
    public void PushTab(bool active) {
        if (active) {
            sprite_.spriteName = "common_button_03_black";
            label_.color = Color.white;
        } else {
            sprite_.spriteName = "common_button_03_normal";
            label_.color = Color.black;
        }
    }
}
