/*
 * Shows a gift item. Awake creates an icon instance from a prefab and parents it under
 * icon_parent_. Initialize fills the icon and a name label from the item id, and appends the
 * amount only when the caller says the item is stackable.
 */
using UnityEngine;

public class GiftItemIcon : MonoBehaviour
{
    // プレハブ内参照類

    [Header("プレハブ内参照.")]
    [SerializeField]
    GameObject      icon_parent_;

    [SerializeField]
    UILabel         item_name_label_;

    // リソース参照類

    [Header("以下,リソース参照.")]
    [SerializeField]
    MenuCommonIcon  common_icon_prefab_;
    MenuCommonIcon  common_icon_instance_;

    void Awake()
    {
        common_icon_instance_ = Instantiate(common_icon_prefab_);
        var xform = common_icon_instance_.transform;
        // 親の子に再登録
        xform.SetParent( icon_parent_.transform, false );
    }

    public void Initialize(int item_id, int amount, bool is_stackable)
    {
        common_icon_instance_.SetIcon( item_id );
        item_name_label_.text = Utility.GetName( item_id );
        if (is_stackable)
        {
            item_name_label_.text += string.Format("×{0:N0}{1}", amount, "個");
        }
    }
}
