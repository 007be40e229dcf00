/*
 * Specializes the unit manager for an icon window with costume and weapon tabs. Start creates the
 * window with PrimaryPushUnit as the icon handler, shows the costume list and builds the tabs. It
 * then rebuilds primary_unit_list_ from the window's icons before base.Start binds them. Each tab
 * press swaps the list and rebuilds the units the same way.
 */
using UnityEngine;

public class MenuSelectIconUnitManager : MenuSelectUnitManager
{
    [SerializeField]
    protected MenuSelectWindowController window_;

    protected DataSystem data_system_;
    protected PoolSystem pool_system_;

    protected SelectWindowMode window_mode_ = SelectWindowMode.Costume;

    protected override void SelectUnit(GameObject primary, GameObject secondary)
    {
        // The primary highlight is cleared before the pair is reported, so the icon is unmarked
        // once the pick is handed on.
        primary.GetComponent<MenuSelectUnit>().SetActive(false);
        base.SelectUnit(primary, secondary);
    }

    //初期化
    protected override void Start()
    {
        pool_system_ = GameSystem.instance.pool_system;
        data_system_ = GameSystem.instance.data_system;

        window_.CreateWindow(PrimaryPushUnit);
        window_.SetWindowItem(window_mode_);

        ResetWindow();

        CreateTub();

        // Tab 0 is the costume tab, matching the order CreateTub adds them in.
        window_.SetTabActive(0);

        base.Start();
    }

    protected virtual void CreateTub()
    {
        window_.CreateTab(PushCostumeButton, "common_costume", "common_tab_01");
        window_.CreateTab(PushWeaponButton, "common_weapon", "common_tab_02");
    }

    protected void ResetWindow()
    {
        // The icons change with each list, so the primary units are collected again. Init then
        // gives each of them the primary callback.
        primary_unit_list_.Clear();

        foreach (MenuIconBase icon in window_.GetIconList())
        {
            primary_unit_list_.Add(icon.select_unit_);
            icon.SetBoxColliderEnabled(true);
        }

        Init();
    }

    //武器ボタンが押された時
    public virtual void PushWeaponButton()
    {
        window_mode_ = SelectWindowMode.Weapon;
        window_.SetWindowItem(window_mode_);
        window_.SetTabActive(1);
        ResetWindow();
    }

    //防具ボタンが押された時
    public virtual void PushCostumeButton()
    {
        window_mode_ = SelectWindowMode.Costume;
        window_.SetWindowItem(window_mode_);
        window_.SetTabActive(0);
        ResetWindow();
    }
}
