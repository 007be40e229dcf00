/*
 * A mail row that shows only the subject. UpdateInformation shows the title, tints the background
 * white for new mail and gray otherwise, and remembers the gift id. A click on the background
 * passes that id to on_click, or -1 before any update.
 */
using UnityEngine;
using WebClient.Struct;

public class JustMail : MenuPrefabBase ,MailListWindow.IMailPrefabComponent
{
    // プレハブ内参照類.

    [SerializeField]
    MenuDragScrollView  dragger_;

    // 座標サイズ参照類.

    [SerializeField]
    UIWidget            size_reference_;

    // 件名表示や座標計算に使われる表示内容参照類.

    [SerializeField]
    UILabel             subject_label_;
    [SerializeField]
    UISprite            base_sprite_;

    // 外部操作される値.

    public Vector2 prefab_size { get { return size_reference_.localSize; } }
    public System.Action<int> on_click { get; set; }

    // 表示中メールid.
    int showing_mail_id_ = -1;

    public MenuDragScrollView drag_scroll_view { get { return dragger_; } }

    public void UpdateInformation(GiftData source, float response_recieved_time)
    {
        showing_mail_id_    = source.gift_id;
        subject_label_.text = source.title;
        base_sprite_.color  = source.is_new ? Color.white : Color.gray;
    }

    // メールボタン背景がクリックされた.
    void OnClickMail()
    {
        if (on_click != null)
        {
            on_click( showing_mail_id_ );
        }
    }
}
