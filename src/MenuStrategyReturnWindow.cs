/*
 * Confirmation popup with a grid of item icons and owner-assigned OK and No callbacks. Start
 * spawns the window frame at 880×400, and OnSpawned opens the popup each time it comes from the
 * pool. SetItemIcon sets the texts, then spawns one pooled StrategyItemIcon per remaining entry.
 * With type 1 it switches to the result button set, and if the run ended as a Retire it empties
 * the list so no icons appear. Yes closes and then runs ok_call_back_; the back key closes and
 * then runs no_call_back_.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuStrategyReturnWindow : PopupBase
{
    public WindowCallBack ok_call_back_;
    public WindowCallBack no_call_back_;

    //ウィンドウのTransform
    [SerializeField]
    private Transform window_;

    //表示用Grid
    [SerializeField]
    private UIGrid grid_;
    [SerializeField]
    private Transform icon_;

    private PoolSystem system_;

    [SerializeField]
    private GameObject no_item_label_;

    [SerializeField]
    private GameObject normal_button_obj_;
    [SerializeField]
    private GameObject result_button_obj_;

    [SerializeField]
    private UILabel title_label_;
    [SerializeField]
    private UILabel detail_label_;

    /// <summary>
    /// Icons are appended on every SetItemIcon call and nothing in this class removes or despawns
    /// them.
    /// </summary>
    List<Transform> icon_trans_list_ = new List<Transform>();

    void Start()
    {
        system_ = GameSystem.instance.pool_system; 

        Transform trans = null;
        trans = system_.Spawn("Menu", window_, Vector3.zero, Quaternion.identity,
            transform);

        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;

        trans.GetComponent<MenuWindowBase>().SetSize(880, 400);
     }

    /// <summary>
    /// scaleが0～1fにアニメーションして生成
    /// </summary>
    protected override void OnSpawned()
    {
        base.OnSpawned();

        Open();
    }

    /// <summary>
    /// 1fで終了
    /// </summary>
    protected override void OnDespawned()
    {
        base.OnDespawned();
    }

    protected override void OnBackKey()
    {
        base.OnBackKey();
        Close(no_call_back_);
    }


    //設定メソッド
    /// <summary>
    /// アイテムアイコンの設置
    /// </summary>
    public void SetItemIcon(List<WebClient.Struct.GetItemData> drop_list,int type =0)
    {
        PoolSystem system = GameSystem.instance.pool_system;
        Transform trans = null;
        StrategyItemIcon icon = null;

        // Shown by default and hidden again only when the list has entries.
        no_item_label_.SetActive(true);

        if (drop_list.Count > 0)
        {
            no_item_label_.SetActive(false); 
        }
        if(type == 1)
        {
            normal_button_obj_.SetActive(false);
            result_button_obj_.SetActive(true);
            // The type 1 titles are fixed strings; only the default type reads its texts from the
            // text manager.
            title_label_.text = "獲得報酬";
            detail_label_.text = "報酬を獲得しました";
            if(GameSystem.instance.data_system.speedrun_system.result_type_==SpeedrunResultType.Retire)
            {
                title_label_.text = "確認";
                detail_label_.text = "全ての報酬を失いました";
                no_item_label_.SetActive(true);
                // Clear empties the caller's own list object, so the loop below spawns nothing and
                // the caller sees an empty list afterwards.
                drop_list.Clear();
            }
        }
        else
        {
            title_label_.text = GameSystem.instance.text_manager.GetTextData("return_window").text;
            detail_label_.text = GameSystem.instance.text_manager.GetTextData("confirm_reward").text;
        }

        foreach (WebClient.Struct.GetItemData data in drop_list)
        {
            trans = system.Spawn("Menu", icon_, Vector3.zero, Quaternion.identity, grid_.transform);
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            icon = trans.GetComponent<StrategyItemIcon>();
            icon.SetIcon(data);
            icon_trans_list_.Add(trans);
        }

        grid_.Reposition();
    }

    //Yesボタンが押された際のコールバック
    // NOボタンはマネージャー側で完結
    public void PushYesButton()
    {
        Close(ok_call_back_);
    }
}
