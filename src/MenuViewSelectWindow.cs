/*
 * Selection window whose icons are initialised with a character id. Items are ids, not equip
 * params.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuViewSelectWindow : MenuSelectWindow
{
    public int chara_id_;
    public override void Init(UnityEngine.Transform prefab, List<UserEquipParam> item_list)
    {
        base.Init(prefab, item_list);
    }

    protected override void OnInitializeItem(GameObject go, int wrap_index, int real_index)
    {
        // Each icon object is named after the prefab plus its real index. It is initialised from
        // the first id list at that index with chara_id_. The tap callback is attached only when
        // one is set.
        real_index_ = real_index;
        MenuIconBase icon = go.GetComponent<MenuIconBase>();
        go.name = icon_prefab_.name + "_" + real_index.ToString();
        go.transform.localScale = new Vector3(1f, 1f, 1f);

        go.transform.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        icon.InitIcon(icon_id_list_[0][real_index],chara_id_);
        
        icon.SetEquip();
        icon.SetOKIcon();
        icon.SetNewIcon();
        if (icon_call_back_ != null)
        {
            icon.select_unit_.SetCallBack(icon_call_back_);
        }
        icon.SetBoxColliderEnabled(true);
    }
}
