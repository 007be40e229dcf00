/*
 * Spawns a MenuSelectWindow from the "Menu" pool and fills it with the user's weapon or costume
 * list. It remembers the mode so that ResetWindowItem can rebuild the same list. CreateWindow must
 * run before the other members, because they go through window_ and data_system_, which only it
 * assigns. Tabs are spawned under the window and placed left to right from tab_pos_, according to
 * how many tabs tub_list_ already holds; SetTabActive highlights one of them by position.
 * SetIconEquip flags the spawned icons whose equipment appears in the given party memoria data.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSelectWindowController : MonoBehaviour
{
    protected MenuSelectWindow window_;
    protected DataSystem data_system_;
    protected SelectWindowMode window_mode_;

    [SerializeField]
    protected Transform weapon_icon_prefab_;

    [SerializeField]
    protected Transform costume_icon_prefab_;

    [SerializeField]
    protected Transform window_prefab_;

    [SerializeField]
    protected Transform tab_prefab_;

    [SerializeField]
    protected float tab_space_ = 0;

    [SerializeField]
    protected Vector2 tab_pos_ = new Vector2();

    protected List<MenuSelectTabButton> tub_list_ = new List<MenuSelectTabButton>();

    /// <summary>
    /// ウィンドウ基盤
    /// </summary>
    public virtual void CreateWindow(SelectUnitCallBack icon_call_back = null)
    {
        data_system_ = GameSystem.instance.data_system;

        var tr = GameSystem.instance.pool_system.Spawn("Menu", window_prefab_, Vector3.zero, Quaternion.identity, this.transform);
        tr.localScale = Vector3.one;
        // The window is placed 430 units below the controller's origin.
        tr.localPosition = new Vector3(0,-430f,0f);

        //選択ウィンドウ本体
        ClearFilter();

        window_ = tr.GetComponent<MenuSelectWindow>();
        // The window passes this callback to each icon in OnInitializeItem, so a null here leaves
        // the icons with a null callback.
        window_.icon_call_back_ = icon_call_back;
    }
    /// <summary>
    /// 作成したWindowのアイテム取得を再度行う
    /// </summary>
    public void ResetWindowItem()
    {
        // Both handled modes play the same sound; any other mode plays nothing but still goes on
        // to rebuild.
        switch (window_mode_)
        {
            case SelectWindowMode.Weapon:
                GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
                break;
            case SelectWindowMode.Costume:
                GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
                break;
        }
        SetWindowItem(window_mode_);
    }

    /// <summary>
    /// windowにアイテムをセットする（モードによって）
    /// </summary>
    /// <param name="mode"></param>
    public virtual void SetWindowItem(SelectWindowMode mode)
    {
        // The mode is stored even when it matches no case, and in that case the window's contents
        // are left as they were.
        window_mode_ = mode;

        switch (mode)
        {
            case SelectWindowMode.Weapon:
                // Weapon and costume lists differ only in the prefab used and the UserEquipParam
                // list passed to the window.
                window_.Init(weapon_icon_prefab_, data_system_.user_param.weapon_list);
                break;
            case SelectWindowMode.Costume:
                window_.Init(costume_icon_prefab_, data_system_.user_param.costume_list);
                break;
        }
    }

    /// <summary>
    /// windowの位置をセットする
    /// </summary>
    /// <param name="pos"></param>
    public void SetIconPos(Vector2 pos)
    {
        window_.SetIconPos(pos);
    }

    /// <summary>
    /// アイコンリストを返します
    /// </summary>
    /// <returns></returns>
    public List<MenuIconBase> GetIconList()
    {
        return window_.GetIconList();
    }

    /// <summary>
    /// タブを作ります
    /// </summary>
    /// <param name="call_back"></param>
    /// <param name="text_key"></param>
    /// <param name="sprite_name"></param>
    /// <returns></returns>
    public MenuSelectTabButton CreateTab(System.Action call_back, string text_key, string sprite_name)
    {
        // Tabs are parented under window_, so CreateWindow must have run first.
        var tr = GameSystem.instance.pool_system.Spawn("Menu", tab_prefab_, Vector3.zero, Quaternion.identity, window_.transform);
        var tab = tr.GetComponent<MenuSelectTabButton>();

        //タブぼたんの設定を行う
        tab.Init(call_back, text_key);

        // For a 20-character name whose last underscore is at index 16, the black variant is the
        // first 14 characters, then "black", then characters 16 to 19. The name needs at least 14
        // characters and an underscore, or Substring throws.
        int n = sprite_name.LastIndexOf("_");
        string sprite_name_bl = sprite_name.Substring(0, 14) + "black" + sprite_name.Substring(n, sprite_name.Length - n);

        //タブぼたんのアイコン画像を変更する
        tab.SetSprite(sprite_name, sprite_name_bl);
        
        UISprite spr = tab.GetComponent<UISprite>();
        // Width and collider size are set to fixed values after SetSprite, whatever the prefab
        // held.
        spr.width = 131;
        
        BoxCollider collider = tab.GetComponent<BoxCollider>();
        collider.size = new Vector3(130f, 100f, 0);

        tr.localScale = Vector3.one;
        // Uses the count before this tab is added, so the first tab sits at tab_pos_. With x -200,
        // tab_space_ 140 and two tabs already made, the new tab's x is -200 + 2*140 = 80.
        tr.localPosition = new Vector3(tab_pos_.x + tub_list_.Count * tab_space_, tab_pos_.y, 0);

        tub_list_.Add(tab);

        return tab;
    }

    /// <summary>
    /// 押されたタブのみactiveにする
    /// </summary>
    /// <param name="index"></param>
    public void SetTabActive(int index)
    {
        // The index follows the order of CreateTab calls; an index outside the list switches every
        // tab off.
        int i = 0;
        foreach (var tub in tub_list_)
        {
            if (i == index)
            {
                tub.SetTabActive(true);
            }
            else 
            {
                tub.SetTabActive(false);
            }
            i++;
        }
    }

    public void ResetIcon()
    {
        window_.ResetIcon();
    }

    public void ReloadIcon()
    {
        window_.ReloadIcon();
    }

    public void PushSort()
    {
    }

    //フィルタ
    public void PushFilter()
    {
        switch (window_mode_)
        {
            case SelectWindowMode.Weapon:
                GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
                break;
            case SelectWindowMode.Costume:
                GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
                break;
        }
    }

    //フィルタをクリアする
    public void ClearFilter()
    {
    }

    //メモリアアイコンに装備されてる画像を表示
    public void SetIconEquip(List<PartyMemoriaData> in_data)
    {
        // Each element is cast to MenuEquipIconBase by the foreach, so an icon of another type
        // throws InvalidCastException.
        foreach (MenuEquipIconBase icon in window_.GetIconList())
        {
            // The flag is cleared first and set again only if some party entry matches.
            icon.SetEquip(false);

            foreach (PartyMemoriaData data in in_data)
            {

                // A weapon id counts only for an icon whose kind is Weapon, and a costume id only
                // for a Costume icon; break stops at the first matching party entry.
                if ( (icon.GetEquipData().instance_id == data.weapon_.instance_id) && (icon.GetEquipData().kind_ == MemoriaKind.Weapon) )
                {
                    icon.SetEquip(true);
                    break;
                }
                if ( (icon.GetEquipData().instance_id == data.costume_.instance_id) && (icon.GetEquipData().kind_ == MemoriaKind.Costume) )
                {
                    icon.SetEquip(true);
                    break;
                }
            }
        }
    }
    public void MakeList(List<UserEquipParam> item_list)
    {
        window_.MakeList(item_list);
    }

    public void SetWindowParent(Transform parent)
    {
        window_.transform.parent = parent;
        // This moves the new parent itself to y = -510, not the window under it.
        parent.localPosition = new Vector3(0, -510, 0);
    }
}
