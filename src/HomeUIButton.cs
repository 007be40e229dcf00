/*
 * Drives one launcher button on the home screen. SetLauncherData picks the icon and label by
 * launcher type and locks type 3 while content_open_status[0] is 0. Otherwise it shows a badge
 * from the launcher info's new_badge value. PushButton calls the stored callback for an open
 * button, or shows a not-open popup for a locked type 3. is_open_ is 1 after SetLauncher runs and
 * 0 while the button is locked.
 */
using UnityEngine;

public class HomeUIButton : MonoBehaviour {

    WebClient.Struct.LauncherInfo info_;

    [SerializeField] UISprite icon_;
    [SerializeField] UILabel label_;
    [SerializeField] LocalizeUILabel localize_label;
    [SerializeField] BoxCollider collider_;
    /// <summary>
    /// Both arrays are indexed by launcher type, so each needs an entry for every type that is
    /// used.
    /// </summary>
    [SerializeField] string[] icon_path_;
    [SerializeField] string[] label_key_;
    [SerializeField] UISprite batch_sprite_;
    [SerializeField] UILabel batch_label_;

    public MenuMoveAnimation anim_;

    private int launcher_type_;
    private LauncherCallBack call_back_;
    /// <summary>
    /// Stays 0 until SetLauncher runs, so a button that was never set up does not call back.
    /// </summary>
    private int is_open_;

    //==========================================================================
    // ランチャー開始処理
    //==========================================================================
    public void SetLauncherData(WebClient.Struct.LauncherInfo info, int launcher_type, LauncherCallBack call_back)
    {
        info_ = info;
        launcher_type_ = launcher_type;
        call_back_ = call_back;

        // new Color() is all zeros, which is fully transparent, until the branch below sets gray
        // or white.
        icon_.color = new Color();
        label_.color = new Color();

        icon_.spriteName = icon_path_[launcher_type];
        localize_label.Key = label_key_[launcher_type];
        // Type 3 is the only gated type. With content_open_status[0] = 0, it is grayed out, its
        // badge is hidden and its collider is turned off.
        if (launcher_type_ == 3)
        {
            if (GameSystem.instance.data_system.user_param.content_open_status[0] != 0)
            {
                SetLauncher(info_.new_badge);
            }
            else 
            {
                icon_.color = Color.gray;
                label_.color = Color.gray;
                batch_sprite_.enabled = false;
                batch_label_.enabled = false;
                collider_.enabled = false;

                is_open_ = 0;
            }
        }
        else
        {
            SetLauncher(info_.new_badge);
        }
    }
    //==========================================================================
    // ボタン押下時の処理
    //==========================================================================
    public void PushButton()
    {
        // Only an open button with a callback invokes it. A locked type 3 opens the popup, and any
        // other case does nothing.
        if (call_back_ != null && is_open_ == 1)
        {
            call_back_(launcher_type_,is_open_);
        }
        else if (launcher_type_ == 3)
        {
            PopupSystem popup_system = GameSystem.instance.popup_system;
            PopupParam popup_param = new PopupParam();

            popup_param = new PopupParam();
            popup_param.popup_mode_ = PopupMode.Normal;
            popup_param.header_text_key_ = "not_open_window_title";
            popup_param.popup_text_key_ = "menu_arena_open_condition";
            popup_param.ok_call_back_ = () => { EndNotOpenWindow(); };
        
            popup_system.param_ = popup_param;

            popup_system.OpenWindow();
        }
    }

    // OKの代わりにやると中止した時止まる
    private void EndNotOpenWindow()
    {
        GameSystem.instance.popup_system.Close();
    }

    private void SetLauncher(int new_badge)
    {
        icon_.color = Color.white;
        label_.color = Color.white;
        collider_.enabled = true;

        // Positive counts show the number, -1 shows "！", -2 shows "New", and 0 hides the badge.
        // Other negative values enable the badge but leave its size and text as they were.
        if (new_badge != 0)
        {
            batch_sprite_.enabled = true;
            batch_label_.enabled = true;

            if (new_badge > 0)
            {
                string badge = new_badge.ToString();
                // Counts above 99 are capped. For example, 150 shows "99+" on a 66x40 sprite,
                // while 42 shows "42" at 42x40.
                if (new_badge > 99)
                {
                    badge = "99+";
                    batch_sprite_.SetDimensions(66, 40);
                }
                else
                {
                    batch_sprite_.SetDimensions(42, 40);
                }
                batch_label_.text = badge;
            }
            else if (new_badge == -1)
            {
                batch_sprite_.SetDimensions(42, 40);
                batch_label_.text = "！";
            }
            else if (new_badge == -2)
            {
                batch_sprite_.SetDimensions(66, 40);
                batch_label_.text = "New";
            }
        }
        else if (new_badge == 0)
            {
                batch_sprite_.enabled = false;
                batch_label_.enabled = false;
            }
        // Set last, so the button becomes usable whichever badge case ran.
        is_open_ = 1;
    }

}
