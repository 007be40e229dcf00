/*
 * One gift row in the mail list. Awake makes sure an icon exists under icon_parent_, reusing one
 * already in the prefab or instantiating the prefab. UpdateInformation then fills subject, expiry
 * countdown, item name and icon from a GiftData. It also stores the gift id, so a click reports
 * that id through on_click.
 */
using UnityEngine;
using WebClient.Struct;

public class GiftMail : MonoBehaviour, MailListWindow.IMailPrefabComponent
{
    // プレハブ内参照類

    [Header("プレハブ内参照.")]
    [SerializeField]
    MenuDragScrollView  dragger_;

    [SerializeField]
    UIWidget            size_reference_;

    [SerializeField]
    UILabel             subject_label_;
    [SerializeField]
    UILabel             expiration_label_;
    [SerializeField]
    UILabel             item_name_label_;

    [SerializeField]
    MenuCountDown       count_down_;

    [SerializeField]
    GameObject          icon_parent_;

    // リソース参照類
    [Header("以下, リソース参照.")]
    [SerializeField]
    MenuCommonIcon      common_icon_prefab_;
    MenuCommonIcon      common_icon_instance_;

    public Vector2 prefab_size { get { return size_reference_.localSize; } }
    public System.Action<int> on_click { get; set; }
    public MenuDragScrollView drag_scroll_view { get { return dragger_; } }

    // 表示中メールid
    int showing_mail_id_ = -1;

    void Awake()
    {
        // 起動中のプレハブに組み込まれている場合のみ参照をとる。
        common_icon_instance_   = icon_parent_.GetComponentInChildren<MenuCommonIcon>();

        // An icon is created only when none was found among icon_parent_'s children, so a prefab
        // that already contains one never gets a second.
        if (common_icon_instance_ == null)
        {
            var xform = Instantiate(common_icon_prefab_.gameObject).transform;
            // 親の子に再登録
            xform.localPosition = Vector3.zero;
            xform.localScale    = Vector3.one;
            // With worldPositionStays false, the zero position and unit scale set above stay as
            // the local values under the new parent.
            xform.SetParent( icon_parent_.transform, false );

            common_icon_instance_ = xform.GetComponent<MenuCommonIcon>();
        }
    }

    // 表示している内容を更新する。
    public void UpdateInformation(GiftData source, float response_recieved_time)
    {
        showing_mail_id_ = source.gift_id;

        subject_label_.text = source.title;
        UpdateExpiration( source.is_expirable, source.receipt_period, response_recieved_time);
        // Only the first item_info entry is shown, so the source must carry at least one item.
        UpdateItemLabels( source.item_info[0].id, source.item_info[0].cnt );

        // アイコン
        common_icon_instance_.SetIcon( source.item_info[0].id );
    }

    // 受信箱期限表示,設定
    private void UpdateExpiration(bool expirable, int seconds_expire_in, float response_recieved_time)
    {
        // The label is hidden for non-expiring mail and the countdown is left untouched; for
        // expiring mail receipt_period is passed as the seconds left, counted from when the list
        // response arrived.
        expiration_label_.enabled  = expirable;
        if ( expirable )
        {
            count_down_.SetStartCountDown( seconds_expire_in, response_recieved_time );
        }
    }

    // アイテム名ラベル表示,設定
    private void UpdateItemLabels(int item_id, int amount)
    {
        item_name_label_.text = Utility.GetName( item_id );
        var is_stackable = Utility.IsStackable( item_id );
        if( is_stackable  )
        {
            // N0 adds group separators, so 1500 under a comma-grouping culture reads ×1,500個.
            item_name_label_.text
                += string.Format("×{0:N0}{1}", amount, "個");
        }
    }

    private void OnClickMail()
    {
        if (on_click != null)
        {
            // Reports -1 if UpdateInformation has not yet run.
            on_click(showing_mail_id_);
        }
    }

    PoolSystem pool_system{ get { return GameSystem.instance.pool_system; } }
}
