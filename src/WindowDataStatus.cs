/*
 * Fills a list of labels with status values, on Start or whenever SetStatus is called. The values
 * come from GetStatus, which subclasses override, and the base version returns a default
 * EquipmentParam.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleParam;

/// <summary>
/// ステータスを持つウィンドウを継承し、GetStatusをオーバーライドして使用
/// </summary>
public class WindowDataStatus : MonoBehaviour
{
    [SerializeField]
    protected List<UILabel> status_list_;

    public enum WindowKind
    {
        kCharacter = 0,
        kCostume,
        kWeapon
    }
    

    private void Start()
    {
        SetStatus();
    }

    public void SetStatus()
    {
        SetCharacterStatus(status_list_);
    }

    /// <summary>
    /// Label 0 gets the name and is the only one checked for null. Labels 1-3 use "#,0" grouping,
    /// so 12345 becomes "12,345". Label 4 is plain, and 5-6 get "%". An empty list returns before
    /// GetStatus, while a list of one to six labels throws on the first missing index.
    /// </summary>
    protected virtual void SetCharacterStatus(List<UILabel> label)
    {
        if ( label.Count == 0 )
        {
            return;
        }

        EquipmentParam status = GetStatus();

        if (label[0]!=null)
        {
            label[0].text = status.name_;
        }

        label[1].text = status.max_hp_.ToString("#,0");
        label[2].text = status.attack_.ToString("#,0");
        label[3].text = status.defense_.ToString("#,0");
        label[4].text = status.speed_.ToString();
        label[5].text = status.critical_rate_.ToString() + "%";
        label[6].text = status.critical_power_.ToString() + "%";
    }

    /// <summary>
    /// 必ずオーバーライドして、UILabel List インデックス 0～6 までゲームシステムから参照して、
    /// ステータスHPならば [1] 、攻撃力ならば [2] 、防御力ならば [3] 、速度ならば [4] にセットする
    /// </summary>
    protected virtual EquipmentParam GetStatus()
    {
        return new BattleParam.EquipmentParam();
    }

}
