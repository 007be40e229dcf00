/*
 * Popup that lists items in a grid. Start spawns the window frame (1350×500, depth 500) and opens,
 * and OnSpawned opens again and repositions the grid when the pooled window is reused. SetItemIcon
 * picks the title and description by window type, then spawns one pooled StrategyItemIcon per
 * entry under the grid and records it. The back key closes the popup, and DeSpawnWindow then
 * returns the recorded icons and the window itself to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using WebClient.Enum;

/// <summary>
/// 戦略終了ウィンドウ
/// </summary>
public class MenuStrategyItemListWindow : PopupBase
{
    //ウィンドウ大元
    [SerializeField]
    private Transform window_trans_;

    //ウィンドウタイトル
    [SerializeField]
    private UILabel title_label_;

    //ウィンドウ説明
    [SerializeField]
    private UILabel popup_label_;

    [SerializeField]
    private Transform icon_;
    [SerializeField]
    private UIGrid grid_;

    GameSystem system_;

    /// <summary>
    /// Holds the icons from the latest SetItemIcon call; the list is cleared there without
    /// despawning, so DeSpawnWindow only returns the icons of that last call.
    /// </summary>
    List<Transform> icon_list_ = new List<Transform>();

    [SerializeField]
    private GameObject no_item_label_;

    void Start()
    {
        system_ = GameSystem.instance;

        Transform trans = null;
        MenuWindowBase window;

        trans = system_.pool_system.Spawn("Menu", window_trans_, Vector3.zero, Quaternion.identity, transform);
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;

        window = trans.GetComponent<MenuWindowBase>();
        window.SetSize(1350, 500);
        window.Depth(500);

        Open();
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        Open();
        grid_.Reposition();
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
    }

    protected override void OnBackKey()
    {
        base.OnBackKey();
        Close(DeSpawnWindow);
    }

    /// <summary>
    /// アイテム欄を設定
    /// </summary>
    /// <param name="drop_list">ドロップアイテムリスト</param>
    public void SetItemIcon(ItemListWindowType type, List<WebClient.Struct.GetItemData> drop_list)
    {
        icon_list_.Clear();

        // SetItemIcon can run before Start has set system_, so it is fetched here when missing.
        if(system_ == null)
        {
            system_ = GameSystem.instance;
        }

        //テキスト設定
        if(type == ItemListWindowType.NowGet)
        {
            title_label_.text = system_.text_manager.GetTextData("menu_speedrun", "get_list").text;

            // An empty NowGet list leaves the description blank; the reward-list type always shows
            // its text.
            if (drop_list.Count != 0)
            {
                popup_label_.text = system_.text_manager.GetTextData("menu_speedrun", "get_list_text").text;
            }
            else
            {
                popup_label_.text = string.Empty;
            }
        }
        else
        {
            title_label_.text = system_.text_manager.GetTextData("menu_speedrun", "reward_list").text;
            popup_label_.text = system_.text_manager.GetTextData("menu_speedrun", "reward_list_text").text;
        }


        PoolSystem system = GameSystem.instance.pool_system;
        Transform trans = null;
        StrategyItemIcon icon = null;

        // The no-item label is only ever deactivated here; for an empty list it keeps whatever
        // state it already had.
        if (drop_list.Count > 0)
        {
            no_item_label_.SetActive(false);
        }

        foreach (WebClient.Struct.GetItemData data in drop_list)
        {
            trans = system.Spawn("Menu", icon_, Vector3.zero, Quaternion.identity, grid_.transform);
            
            
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            icon = trans.GetComponent<StrategyItemIcon>();

            icon.SetIcon(data);
            icon_list_.Add(trans);
        }

        // Repositioning once after all icons are parented lays them out in the grid.
        grid_.Reposition();
    }

    void DeSpawnWindow()
    {
        foreach (Transform icon_trans in icon_list_)
        {
            // Icons go back to the pool first, then the window transform itself.
            system_.pool_system.Despawn("Menu", icon_trans);
        }

        GameSystem.instance.pool_system.Despawn("Menu", transform);
    }

}
