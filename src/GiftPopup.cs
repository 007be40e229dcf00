/*
 * Detail popup for a gift mail, built on MailPopup. OnSpawned takes an icon from the "Menu" pool
 * and raises its widget depths. Initialize needs that icon, so it must come after spawning.
 * OnDespawned undoes the depth change and returns the icon to the pool.
 */
using UnityEngine;
using WebClient.Struct;
using System.Linq;

public class GiftPopup : MailPopup
{
    // プレハブ内参照類

    [Header("プレハブ内参照.")]
    [SerializeField]
    UILabel     item_name_label_;

    [SerializeField]
    GameObject  icon_parent_;
    
    // リソース参照類

    [Header("リソース参照.")]
    [SerializeField]
    MenuCommonIcon      icon_prefab_;
    MenuCommonIcon icon_instance_;

    public override void Initialize(GiftData gift, MailData mail)
    {
        base.Initialize(gift, mail);

        // A mail with any memoria shows its first memoria with an amount of 1; otherwise the first
        // item_info entry and its count are used.
        var is_memoria  = mail.memoria_info.Any();
        var item_id     = !is_memoria ? mail.item_info[0].id : mail.memoria_info[0].master_id;
        var amount      = !is_memoria ? mail.item_info[0].cnt : 1;

        icon_instance_.SetIcon(item_id);
        item_name_label_.text = Utility.GetName( item_id );
        var is_stackable = Utility.IsStackable( item_id );
        if (is_stackable)
        {
            item_name_label_.text += string.Format("×{0:N0}{1}", amount, "個");
        }
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        var xform = pool_system.Spawn("Menu", icon_prefab_.transform, Vector3.zero, Quaternion.identity, icon_parent_.transform);

        xform.localPosition = Vector3.zero;
        xform.localScale    = Vector3.one;

        foreach (var widget in xform.GetComponentsInChildren<UIWidget>())
        {
            // Adding 15 to each depth draws the icon above the popup's own widgets; the same 15 is
            // removed on despawn, so a pooled icon does not climb higher with each reuse.
            widget.depth  += 15;
        }
        icon_instance_  = xform.GetComponent<MenuCommonIcon>();
        is_deletion_required = false;
    }

    protected override void OnDespawned()
    {
        foreach (var widget in icon_instance_.GetComponentsInChildren<UIWidget>())
        {
        	widget.depth    -= 15;
        }
        pool_system.Despawn("Menu", icon_instance_.transform);
        base.OnDespawned();
    }

    private void OnPushClose()
    {
        // Both the close action and the back key close the popup and clear is_mail_opening once
        // the close completes.
        base.Close(() => is_mail_opening = false );
    }

    // BackKeyが押されたので閉じる.
    protected override void OnBackKey()
    {
        OnPushClose();
    }

    PoolSystem pool_system{ get { return GameSystem.instance.pool_system; } }
}
