/*
 * Runs a popup that lists the player's weapons or costumes as a scrolling grid of icons and lets
 * the player pick one or several of them. Init caches the lists to show, hooks the filter and sort
 * popups to ResetWindow and sizes both scroll grids. Open then sets the mode and selection rules
 * and calls SetWindowItem, which filters and sorts the current list into instance ids that the
 * grid feeds back, one cell at a time, through InitializeIconItem. Taps arrive in
 * PushIconCallBack, which updates select_item_ and the numbered labels and reports through
 * on_selection_changed_, call_back_ or item_call_back_. Init must run before Open, because
 * SetWindowItem reads sort_popup_.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Decides whether an entry may be picked. When it returns false, the icon is drawn gray and a tap
/// goes to PushUnSelectableCallBack instead of selecting it.
/// </summary>
public delegate bool IsSelectableCallBack(UserEquipParam in_param);
public delegate void PushUnSelectableCallBack(UserEquipParam in_param);

public class MenuIconWindow : PopupBase
{
    /// <summary>
    /// Instance ids shown in the weapon grid and the costume grid, in display order. MakeList
    /// rebuilds them and InitializeIconItem reads them by real_index.
    /// </summary>
    protected List<int> weapon_icon_id_list_ = new List<int>();
    protected List<int> costume_icon_id_list_ = new List<int>();

    //何にiconをリストアップするか
    public SelectWindowMode window_mode_ = SelectWindowMode.Costume;

    /// <summary>
    /// List type last applied by SetWindowItem. A different type on the next call forces the list
    /// to be rebuilt.
    /// </summary>
    private IconWindowType window_type_;

    public IsSelectableCallBack is_selectable_callback_;
    public PushUnSelectableCallBack push_unselectable_callback_;

    //呼び出し元のコールバック
    public IconWindowCallBack call_back_;

    public System.Action<int> item_call_back_;
    public System.Action friend_call_back_;

    /// <summary>
    /// Lists set by Init. When null is passed, they fall back to the user's full weapon and costume
    /// lists. Every filter and sort starts from these.
    /// </summary>
    private List<UserEquipParam> show_weapon_list_;
    private List<UserEquipParam> show_costume_list_;

    public System.Action<List<UserEquipParam>> on_selection_changed_;

    protected PoolSystem pool_;

    //現在選択されているオブジェクト
    public List<UserEquipParam> select_item_ = new List<UserEquipParam>();

    //現在使用しているオブジェクト
    public List<UserEquipParam> using_item_ = new List<UserEquipParam>();

    /// <summary>
    /// When false, a tap on an icon whose kind is not MemoriaKind.Other ends the pick through
    /// call_back_, and cells are highlighted from using_item_ rather than select_item_.
    /// </summary>
    private bool is_multiple_select_ = true;

    public SelectUnitCallBack icon_call_back_;

    public System.Action back_key_;

    //メニューに配置されたオブジェクト(エディター用)
    [SerializeField]
    private List<MenuIconMatrixScroll> items_root_ = new List<MenuIconMatrixScroll>();

    //アイコンのリストオブジェクト(エディター用)
    [SerializeField]
    protected Transform icon_parent_;

    [SerializeField]
    private GameObject costume_list_object_;

    public GameObject friend_button_;               // 外部からアクティブをいじる

    [SerializeField]
    private GameObject weapon_list_object_;

    /// <summary>
    /// Cap on the size of select_item_ in multiple select. Once the cap is reached, a tap can only
    /// deselect.
    /// </summary>
    [SerializeField]
    private int select_count_ = 10;

    [SerializeField]
    private GameObject ok_button_;

    [SerializeField]
    private GameObject weapon_button_;
    [SerializeField]
    private UISprite weapon_sprite_;

    [SerializeField]
    private GameObject costume_button_;
    [SerializeField]
    private UISprite costume_sprite_;

    [SerializeField]
    protected MenuWeaponFilterPopup filter_popup_;
    [SerializeField]
    protected MenuCostumeFilterPopup costume_popup_;

    protected MenuSortPopup sort_popup_;             // ソートのポップアップウィンドウ

    [SerializeField]
    protected Transform sort_popup_prefab_;
    
    /// <summary>
    /// Read by Open to show or hide the weapon and costume tab buttons.
    /// </summary>
    public bool is_select_list_ = false;

    // ソートをかけたかどうか、状態が変わったら、リストをソート用に作り替える
    private SortType weapon_sort_type_ = SortType.None;
    private SortType costume_sort_type_ = SortType.None;

    public MenuSelectUnit select_unit_;

    //防具の所持数
    [SerializeField]
    private UILabel now_item_text_;

    //防具の最大所持数
    [SerializeField]
    private UILabel max_item_text_;

    //武器アイコン
    [SerializeField]
    private UISprite item_icon_;

    /// <summary>
    /// Icons set up by InitializeIconItem since the last MakeList. ResetSelectLabel renumbers only
    /// these.
    /// </summary>
    public List<MenuIconBase> icon_list_ = new List<MenuIconBase>();

    public void Init(List<UserEquipParam> show_weapon_list = null, List<UserEquipParam> show_costume_list = null)
    {
        // items_root_[0] holds the weapon grid and items_root_[1] the costume grid. SetWindowItem
        // relies on the same layout.
        UserParam user_info = GameSystem.instance.data_system.user_param;

        show_weapon_list_ = show_weapon_list ?? user_info.weapon_list;
        show_costume_list_ = show_costume_list ?? user_info.costume_list;

        fade_.GetComponent<UIPanel>().depth = 10;

        filter_popup_.Init();
        filter_popup_.push_call_back_ = ResetWindow;

        costume_popup_.Init();
        costume_popup_.push_call_back_ = ResetWindow;

        // The sort popup is spawned from the pool under this window with zero Y scale, so it
        // starts flattened. Closing it calls ResetWindow, which applies the chosen order.
        Transform popup_object = game_system.pool_system.Spawn("Menu", sort_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
        popup_object.localScale = new Vector3(1.0f, 0.0f, 1.0f);
        popup_object.localPosition = Vector3.zero;

        sort_popup_ = popup_object.GetComponent<MenuSortPopup>();
        sort_popup_.close_callback += new WindowCallBack(ResetWindow);

        // A grid is sized to its full source list only while no sort has been recorded for it.
        // ResetWindow sets both sort types back to None, and only SetWindowItem changes them.
        if (weapon_sort_type_ == SortType.None)
        {
            items_root_[0].Initialize(show_weapon_list_.Count, InitializeIconItem);
        }

        if (costume_sort_type_ == SortType.None)
        {
            items_root_[1].Initialize(show_costume_list_.Count, InitializeIconItem);
        }

        // Bound through the virtual method, so a subclass override is what each icon's tap reaches
        // once InitializeIconItem hands this to the icon.
        icon_call_back_ = PushIconCallBack;
    }

    public void Open(bool multiple_select, SelectWindowMode window_mode, IconWindowType window_type = IconWindowType.Normal, bool equip_count_might_change = false, WindowCallBack one_shot_on_opened = null)
    {
        // Switching mode with set_window false only updates the tab sprites and counters. The list
        // itself is built once, by SetWindowItem further down.
        is_multiple_select_ = multiple_select;
        if (window_mode == SelectWindowMode.Weapon)
        {
            SetWeaponMode(false);
        }
        else if (window_mode == SelectWindowMode.Costume)
        {
            SetCostumeMode(false);
        }
        // The Y scale is zeroed before base.Open, so the window starts flattened.
        transform.localScale = new Vector3(1.0f, 0.0f);

        base.Open(one_shot_on_opened);
        

        ok_button_.SetActive(is_multiple_select_);

        weapon_button_.SetActive(is_select_list_);
        costume_button_.SetActive(is_select_list_);

        // Each Open starts with an empty selection. using_item_ is left as it was.
        select_item_.Clear();

        // Pass equip_count_might_change as true when owned items may have been added or removed.
        // It makes SetWindowItem filter again even when the type and sort are unchanged.
        SetWindowItem(window_type, equip_count_might_change);

        items_root_[(int)window_mode_].ForceUpdateItem();
    }

    //武器やバイオなどのアイコンが押された時
    public virtual void PushIconCallBack(MenuSelectUnit tap_unit)
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);

        MenuIconBase icon_base = tap_unit.GetComponent<MenuIconBase>();

        // Selectability is checked only when both callbacks are set. Item-kind ids skip the check,
        // which matches the white colour InitializeIconItem gives them.
        if(is_selectable_callback_ != null && push_unselectable_callback_ != null)
        {
            var item_data = tap_unit.GetEquipData();

            if(Utility.GetDictionaryKind_Enum(item_data.id) != GameDefine.TYPE.ITEM_TYPE_ITEM && !is_selectable_callback_(item_data))
            {
                push_unselectable_callback_(item_data);
                return;
            }
        }

        //複数選択可能な場合
        if (is_multiple_select_)
        {
            // Example with select_count_ at 10. With 9 picks, tapping a new icon adds it as number
            // 10. With 10 picks, the else branch runs: tapping a picked icon removes it, and
            // tapping an unpicked one only clears its highlight.
            if (select_item_.Count < select_count_)
            {
                if (!select_item_.Contains(icon_base.GetEquipData()))
                {
                    // SetActive on the unit stores the state and shows or hides its highlight
                    // sprite.
                    tap_unit.SetActive(true);
                    select_item_.Add(icon_base.GetEquipData());

                    SetSelectLabel(icon_base);
                }
                else
                {
                    tap_unit.SetActive(false);
                    select_item_.Remove(icon_base.GetEquipData());
                    RemoveSelectLabel(icon_base);
                    // Removing an entry shifts the later indices in select_item_, so every listed
                    // icon is renumbered. For example, removing the 2nd of 3 makes the old 3rd
                    // show 2.
                    ResetSelectLabel();
                }
            }
            else
            {
                //上限に達している場合は選択解除のみ
                tap_unit.SetActive(false);
                select_item_.Remove(icon_base.GetEquipData());
                RemoveSelectLabel(icon_base);
                ResetSelectLabel();
            }

            // Reported after each multiple-select tap, including a tap at the cap that changed
            // nothing.
            if(this.on_selection_changed_ != null)
            {
                this.on_selection_changed_(this.select_item_);
            }
        }
        else
        {
            // Single select still toggles membership. Unless the entry's kind is
            // MemoriaKind.Other, the resulting list then goes to call_back_. Other entries send
            // only their id to item_call_back_ and leave the selection flow open.
            if (!select_item_.Contains(icon_base.GetEquipData()))
            {
                tap_unit.SetActive(true);
                select_item_.Add(icon_base.GetEquipData());
            }
            else
            {
                tap_unit.SetActive(false);
                select_item_.Remove(icon_base.GetEquipData());
            }

            if (icon_base.GetEquipData().kind_ != MemoriaKind.Other)
            {
                CloseCallBack();
            }
            else
            {
                if (item_call_back_ != null)
                {
                    item_call_back_(icon_base.GetEquipData().id);
                }
            }
        }
    }

    private void CloseCallBack()
    {
        // Only invokes call_back_ with select_item_ as it stands. A null call_back_ drops the
        // result.
        if (call_back_ != null)
        {
            call_back_(select_item_);
        }
    }

    //選択されているアイコンに選択ラベルを表示
    public void SetSelectLabel(MenuIconBase icon_base)
    {
        // Integer division drops the lowest seven digits. An id from 20000000 to 29999999 hits
        // case 2, and one from 30000000 to 39999999 hits case 3; any other id gets no label. The
        // label shows the 1-based position in select_item_, so the first pick shows 1.
        switch (icon_base.GetEquipData().id / 10000000)
        {
            case 2:    //「武器」系アイコン
                {
                    var item   = icon_base.GetComponent<MenuEquipIcon>();
                    item.SetSelectLabel(true, select_item_.IndexOf(icon_base.GetEquipData()) + 1);
                }
                break;

            case 3:    //「パーツ」系アイコン
                {
                    var item = icon_base.GetComponent<MenuEquipIcon>();
                    item.SetSelectLabel(true, select_item_.IndexOf(icon_base.GetEquipData()) + 1);
                }
                break;
        }
    }

    //アイテムの所持数の更新(エディター用)
    public void UpdateEquipNum()
    {
        // Counts come from the user's whole weapon or costume list, not from the filtered or
        // passed-in lists.
        if (window_mode_ == SelectWindowMode.Costume)                    //アバター表示時
        {
            //防具所持数反映(表示)
            now_item_text_.text = GameSystem.instance.data_system.user_param.costume_list.Count.ToString();
            max_item_text_.text = GameSystem.instance.data_system.user_param.max_costume.ToString();
        }
        else if (window_mode_ == SelectWindowMode.Weapon)            //武器表示時
        {
            //武器所持数反映(表示)
            now_item_text_.text = GameSystem.instance.data_system.user_param.weapon_list.Count.ToString();
            max_item_text_.text = GameSystem.instance.data_system.user_param.max_weapon.ToString();
        }
    }

    //選択されているアイコンに選択ラベルを非表示
    public void RemoveSelectLabel(MenuIconBase icon_base)
    {
        MenuEquipIconBase equip = icon_base.GetComponent<MenuEquipIconBase>();
        equip.SetSelectLabel(false,0);
    }

    //選択されているアイコンに選択ラベルを非表示
    private void ResetSelectLabel()
    {
        // Redraws every tracked icon from select_item_: positions for selected icons, no label for
        // the rest.
        foreach (MenuIconBase icon in icon_list_)
        {
            if (select_item_.Contains(icon.GetEquipData()))
            {
                SetSelectLabel(icon);
            }
            else
            {
                RemoveSelectLabel(icon);
            }
        }
    }

    //武器ボタンが押された時
    protected virtual void WeaponButton()
    {
        // Tapping the tab that is already active plays a different sound and changes nothing.
        if (window_mode_ != SelectWindowMode.Weapon)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
            SetWeaponMode(true);
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005", false);
        }
    }

    protected void SetWeaponMode(bool set_window)
    {
        // Callers must set the mode before SetWindowItem, because SetWindowItem and
        // InitializeIconItem both read window_mode_.
        window_mode_ = SelectWindowMode.Weapon;

        if (set_window)
        {
            SetWindowItem(window_type_);
        }

        item_icon_.spriteName = "common_item_icon_weapon";

        UpdateEquipNum();

        // Refreshes the grid indexed by the new mode, so its cells are redrawn from the current
        // ids.
        items_root_[(int)window_mode_].ForceUpdateItem();

        weapon_sprite_.spriteName = "common_tab_03_black_right";
        costume_sprite_.spriteName = "common_tab_03_normal_right";
    }

    //防具ボタンが押された時
    protected virtual void CostumeButton()
    {
        // Mirrors WeaponButton for the costume tab.
        if (window_mode_ != SelectWindowMode.Costume)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
            SetCostumeMode(true);
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005", false);
        }
    }

    protected void SetCostumeMode(bool set_window)
    {
        window_mode_ = SelectWindowMode.Costume;

        if (set_window)
        {
            SetWindowItem(window_type_);
        }

        item_icon_.spriteName = "common_item_icon_costume";

        UpdateEquipNum();

        items_root_[(int)window_mode_].ForceUpdateItem();
        
        weapon_sprite_.spriteName = "common_tab_03_normal_right";
        costume_sprite_.spriteName = "common_tab_03_black_right";
    }

    protected virtual void FriendButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
        if(friend_call_back_ != null)
        {
            friend_call_back_();
        }
    }

    //ポップアップ閉じた時かコンテンツ変更時にリセット
    public void ResetWindow()
    {
        // Forgetting both sort types makes SetWindowItem compare against the popup's current sort
        // and rebuild the list when they differ.
        weapon_sort_type_ = SortType.None;
        costume_sort_type_ = SortType.None;
        
        // Returns button_system to the Popup state, which is the state InitializeIconItem gives
        // the icons.
        button_system.state = ButtonState.Popup;

        SetWindowItem(window_type_);
    }

    //現在選択されている武器アイコンのクリア
    public void ClearSelection()
    {
        // Only empties the list. Icons keep their highlight until their cells are initialized
        // again.
        select_item_.Clear();
    }

    public void Reflesh()
    {
        items_root_[(int)window_mode_].ForceUpdateItem();
    }

    public void SetWindowItem(IconWindowType window_type = IconWindowType.Normal, bool equip_count_might_change = false)
    {
        // The list is rebuilt only when something changed: the list type, the visible list's
        // remembered sort compared with the sort popup's type, or the filtered and sorted count
        // plus any extra entry compared with the grid's item count. Example: in Skill mode with 5
        // filtered costumes and the extra entry held, the target is 6. If the grid already holds 6
        // and nothing else changed, the old list stays.
        bool reset = (window_type_ != window_type);
        window_type_ = window_type;

        bool is_costume = window_mode_ == SelectWindowMode.Costume;

        // The visible list follows window_mode_ on every call, even when no rebuild happens.
        costume_list_object_.gameObject.SetActive(is_costume);
        weapon_list_object_.gameObject.SetActive(!is_costume);

        reset = reset || ((is_costume ? costume_sort_type_ : weapon_sort_type_) != sort_popup_.get_type_);
        
        if (reset || equip_count_might_change)
        {
            // Counts the extra entry that MakeList puts first in Skill mode, so the count
            // comparison matches the grid.
            int equip_item_skill_none = 0;
            if(window_type == IconWindowType.Skill && game_system.data_system.user_param.get_item_count(70400001) > 0)
            {
                equip_item_skill_none = 1;
            }

            var base_list    = is_costume ? this.show_costume_list_ : this.show_weapon_list_;
            var filter_popup = is_costume ? (MenuFilterPopup)this.costume_popup_ : this.filter_popup_;
            var scroll_root  = is_costume ? this.items_root_[1] : this.items_root_[0];

            var base_list_buf      = filter_popup.RunFilter(base_list);
            var now_show_item_list = sort_popup_.RunSort(base_list_buf);
            
            reset |= now_show_item_list.Count + equip_item_skill_none != scroll_root.item_count;

            if(reset)
            {
                List<int> show_list;
                
                if (is_costume)
                {
                    // Remembers the sort that was applied, so a later call with the same sort can
                    // skip the rebuild.
                    this.costume_sort_type_ = sort_popup_.get_type_;
                    show_list = this.costume_icon_id_list_;
                }
                else
                {
                    this.weapon_sort_type_ = sort_popup_.get_type_;
                    show_list = this.weapon_icon_id_list_;
                }

                MakeList(show_list, now_show_item_list);

                // The grid is reset with the new id list, and it then asks InitializeIconItem to
                // fill each cell.
                scroll_root.Reset(show_list);
            }
        }
    }
    
    private void MakeList(List<int> icon_id_list, List<UserEquipParam> item_list)
    {
        // icon_list_ is cleared too, because the cells will be set up again for the new ids.
        // window_type_ has already been updated by SetWindowItem when this runs.
        icon_id_list.Clear();
        icon_list_.Clear();

        // The extra id is added first, so when present it always sits at index 0 of the grid.
        if (window_type_ == IconWindowType.Skill && game_system.data_system.user_param.get_item_count(70400001) > 0)
        {
            icon_id_list.Add(70400001);
        }

        foreach (UserEquipParam item in item_list)
        {
            icon_id_list.Add(item.instance_id);
        }
    }

    //アイコンリストの初期化
    protected virtual void InitializeIconItem(MenuIconBase icon_data, int real_index)
    {
        // The grid calls this for each cell. A real_index past the end of the list hides the cell;
        // for example, with 7 ids, index 7 is hidden. Which list is read depends on window_mode_
        // at the time of the call.
        if (window_mode_ == SelectWindowMode.Weapon)
        {
            if(weapon_icon_id_list_.Count <= real_index)
            {
                icon_data.gameObject.SetActive(false);
                return;
            }

            icon_data.InitIcon(weapon_icon_id_list_[real_index], 0);
        }
        else
        {
            if(costume_icon_id_list_.Count <= real_index)
            {
                icon_data.gameObject.SetActive(false);
                return;
            }

            icon_data.InitIcon(costume_icon_id_list_[real_index], 0);
        }

        icon_data.SetEquip();
        icon_data.SetOKIcon();
        icon_data.SetNewIcon();

        icon_data.SetButtonState(ButtonState.Popup);

        icon_data.select_unit_.SetCallBack(icon_call_back_);

        icon_data.SetBoxColliderEnabled(true);

        icon_data.detail_call_back_ = DetailEndCallBack;

        if (icon_data.GetEquipData() != null)
        {
            icon_data.name = icon_data.GetEquipData().kind_.ToString() + "Icon_" + real_index.ToString();
        }
        else
        {
            icon_data.name = "Item_Icon_" + real_index.ToString();
        }

        // Entries rejected by the callback are drawn gray. Item-kind ids are always white.
        bool selectable = this.is_selectable_callback_ == null || this.is_selectable_callback_(icon_data.GetEquipData());

        //アイテムは常に選択可能
        if(Utility.GetDictionaryKind_Enum(icon_data.GetEquipData().id) == GameDefine.TYPE.ITEM_TYPE_ITEM)
        {
            selectable = true;
        }

        icon_data.SetColor(!selectable ? Color.gray : Color.white);

        icon_data.select_unit_.SetActive(select_item_.Contains(icon_data.GetEquipData()));

        // In single select, the highlight shows using_item_ instead and overrides the line above.
        if (!is_multiple_select_)
        {
            icon_data.select_unit_.SetActive(using_item_.Contains(icon_data.GetEquipData()));
        }

        // Cells are reused, so each icon is added only once and ResetSelectLabel can reach it.
        if (!icon_list_.Contains(icon_data))
        {
            icon_list_.Add(icon_data);
        }

        if (select_item_.Contains(icon_data.GetEquipData()))
        {
            SetSelectLabel(icon_data);
        }
        else
        {
            RemoveSelectLabel(icon_data);
        }
    }

    //詳細欄を閲覧した後に相手の持ち物が減っているならば、選択済みでなくす
    private void DetailEndCallBack(MenuCommonIcon in_icon)
    {
        UserEquipParam equip = in_icon.GetEquipData();

        // Entries are matched by instance_id. If the matching selected entry can no longer be
        // material, equip is removed from select_item_, its highlight is cleared and listeners are
        // told. The break ends the loop straight after, so the changed list is not enumerated
        // again.
        foreach(UserEquipParam select in select_item_ )
        {
            if(equip.instance_id == select.instance_id )
            {
                if(!select.can_be_material)
                {
                    select_item_.Remove(equip);
                    in_icon.select_unit_.SetActive(false);
                    if (on_selection_changed_ != null)
                    {
                        on_selection_changed_(select_item_);
                    }
                }
                break;
            }
        }

        // Redraws the current grid, so the colour and selection state reflect the data after the
        // detail view.
        items_root_[(int)window_mode_].ForceUpdateItem();
    }

    //アイコンリストの位置情報を格納(汎用)
    public void SetIconPos(Vector2 pos)
    {
        // Z is always set to 0, and only X and Y come from pos.
        icon_parent_.localPosition = new Vector3(pos.x, pos.y, 0);
    }

    //ソートボタン用
    public void PushSort()
    {
        if (sort_popup_ != null)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
            sort_popup_.Open();
        }
    }

    protected override void OnBackKey()
    {
        // The back key does nothing unless back_key_ is set.
        if(this.back_key_ != null)
        {
            this.back_key_();
        }
    }
}
