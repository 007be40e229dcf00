/*
 * Pairs one choice from each of two groups of units. A tap in either group makes that unit the
 * only active one in its group. Once both groups have an active unit, the first such pair is
 * passed to call_back_. Init must run, as Start does, before taps arrive, because it installs the
 * group handlers on every unit.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void MenuSelectCallBack(GameObject left, GameObject right);

public class MenuSelectUnitManager : MonoBehaviour
{
    [SerializeField]
    protected List<MenuSelectUnit> primary_unit_list_ = new List<MenuSelectUnit>();

    [SerializeField]
    protected List<MenuSelectUnit> secondary_unit_list_ = new List<MenuSelectUnit>();

    public MenuSelectCallBack call_back_;

    public virtual void Init()
    {
        foreach (MenuSelectUnit select in primary_unit_list_)
        {
            select.SetCallBack(PrimaryPushUnit);
        }

        foreach (MenuSelectUnit select in secondary_unit_list_)
        {
            select.SetCallBack(SecondaryPushUnit);
        }
    }

    public void ReleasePrimaryUnitActive()
    {
        foreach (MenuSelectUnit select in primary_unit_list_)
        {
            select.SetActive(false);
        }
    }

    public void ReleaseSecondaryUnitActive()
    {
        foreach (MenuSelectUnit select in secondary_unit_list_)
        {
            select.SetActive(false);
        }
    }

    //primary_unit_を押された時の処理
    public virtual void PrimaryPushUnit(MenuSelectUnit tap_unit)
    {
        // Exactly one primary unit stays active: the tapped one. Tapping it again keeps it active.
        foreach (MenuSelectUnit select in primary_unit_list_)
        {
            if (select == tap_unit)
            {
                select.SetActive(true);
            }
            else
            {
                select.SetActive(false);
            }
        }

        CheckUnit();
    }

    //secondary_unit_を押された時の処理
    public virtual void SecondaryPushUnit(MenuSelectUnit tap_unit)
    {
        foreach (MenuSelectUnit select in secondary_unit_list_)
        {
            if (select == tap_unit)
            {
                select.SetActive(true);
            }
            else
            {
                select.SetActive(false);
            }
        }

        CheckUnit();
    }

    //ユニットが両方押された時に呼ばれる
    protected void CheckUnit()
    {
        // Primary units are scanned first, so when several are active the earliest in list order
        // wins. Nothing is reported until each group has an active unit. Active states are not
        // cleared here, so a later tap in either group reports a pair again.
        foreach (MenuSelectUnit p_select in primary_unit_list_)
        {
            if (p_select.active)
            {
                foreach (MenuSelectUnit s_select in secondary_unit_list_)
                {
                    if (s_select.active)
                    {
                        SelectUnit(p_select.gameObject, s_select.gameObject);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Virtual, so subclasses can adjust the units before the pair is reported. A null call_back_
    /// drops the pair.
    /// </summary>
    protected virtual void SelectUnit(GameObject primary, GameObject secondary)
    {
        if (call_back_ != null)
        {
            call_back_(primary, secondary);
        }
    }

    protected virtual void Start()
    {
        Init();
    }
}
