/*
 * Displays another player's costume and weapon side by side. OtherUserEquipData takes each item's
 * base battle parameters and passes them to SetDetailWindow. SetDetailWindow returns the previous
 * icons to the pool, spawns one icon per item under its parent and fills seven labels for each
 * item. Every icon spawned is tracked in icon_list_, so the next call can despawn it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentInformationData : MonoBehaviour
{
    const int icon_depth = 12;


    [SerializeField]
    private GameObject costume_icon_;
    [SerializeField]
    private Transform costume_icon_parent_;
    [SerializeField]
    private GameObject weapon_icon_;
    [SerializeField]
    private Transform weapon_icon_parent_;
    [SerializeField]
    protected List<UILabel> costume_status_list_;
    [SerializeField]
    protected List<UILabel> weapon_status_list_;


    /// <summary>
    /// Holds the two icons from the last SetDetailWindow call. ResetIcon empties it before new
    /// icons are spawned, so repeated calls don't pile up icons.
    /// </summary>
    private List<Transform> icon_list_ = new List<Transform>();

    public void OtherUserEquipData(UserEquipParam weapon_param, UserEquipParam costume_param)
    {
        BattleParam.EquipmentParam ep_weapon = weapon_param.GetBaseParam();

        BattleParam.EquipmentParam ep_costume = costume_param.GetBaseParam();

        SetDetailWindow(costume_param.id, ep_costume, weapon_param.id, ep_weapon);
    }

    private void SetDetailWindow(int costume_icon_id, BattleParam.EquipmentParam costume_param, int weapon_icon_id, BattleParam.EquipmentParam weapon_param)
    {
        ResetIcon();

        PoolSystem pool = GameSystem.instance.pool_system;
        Transform t = pool.Spawn("Menu", costume_icon_.transform, Vector3.zero, Quaternion.identity);

        // The pooled icon is parented after spawning, then reset to zero position and unit scale
        // so it sits at its slot's origin.
        t.parent = costume_icon_parent_;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;

        MenuCommonIcon c = t.GetComponent<MenuCommonIcon>();
        c.SetIcon(costume_icon_id);

        // Each list's labels go in the order name, HP, attack, defense, speed, critical rate,
        // critical power, so each list needs at least seven entries.
        costume_status_list_[0].text = Utility.GetName(costume_icon_id);
        costume_status_list_[1].text = costume_param.max_hp_.ToString();
        costume_status_list_[2].text = costume_param.attack_.ToString();
        costume_status_list_[3].text = costume_param.defense_.ToString();
        costume_status_list_[4].text = costume_param.speed_.ToString();
        costume_status_list_[5].text = costume_param.critical_rate_.ToString();
        // Critical power is shown with 100 added, so a critical_power_ of 50 displays as 150.
        costume_status_list_[6].text = (costume_param.critical_power_ + 100).ToString();

        icon_list_.Add(t);

        Transform t2 = pool.Spawn("Menu", weapon_icon_.transform, Vector3.zero, Quaternion.identity);

        t2.parent = weapon_icon_parent_;
        t2.localPosition = Vector3.zero;
        t2.localScale = Vector3.one;

        MenuCommonIcon c2 = t2.GetComponent<MenuCommonIcon>();
        c2.SetIcon(weapon_icon_id);

        weapon_status_list_[0].text = Utility.GetName(weapon_icon_id);
        weapon_status_list_[1].text = weapon_param.max_hp_.ToString();
        weapon_status_list_[2].text = weapon_param.attack_.ToString();
        weapon_status_list_[3].text = weapon_param.defense_.ToString();
        weapon_status_list_[4].text = weapon_param.speed_.ToString();
        weapon_status_list_[5].text = weapon_param.critical_rate_.ToString();
        weapon_status_list_[6].text = (weapon_param.critical_power_ + 100).ToString();

        icon_list_.Add(t2);
    }

    private void ResetIcon()
    {
        foreach (Transform child in icon_list_)
        {
            GameSystem.instance.pool_system.Despawn("Menu", child);
        }

        icon_list_.Clear();
    }
}
