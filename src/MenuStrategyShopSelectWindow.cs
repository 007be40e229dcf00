/*
 * Party selection after a purchase, including the heal animation. Start finds StrategyMain, builds
 * the team display from main_.party_data_ and registers this component as
 * main_.shop_select_window_. OK consumes one purchase on the plate at item_id - 1. For shop item 1
 * it heals the selected party by 500 and waits for the gauge callbacks; any other item moves
 * straight to "Next". EndGaugeAnimation reloads the party it is given and moves on only once every
 * animation has ended.
 */
using UnityEngine;
using WebClient.Struct;

/// <summary>
/// /// 戦略ショップのユニット選択時及びHPアニメーションの制御クラス
/// 画面遷移後のにアニメーションあり
/// </summary>
public class MenuStrategyShopSelectWindow : MenuPrefabBase
{
    //ユニット表示用のマネージャ
    [SerializeField]
    private MenuStrategyTeamManager team_manager_;

    /// <summary>
    /// メニューマネージャーにあるStrategyMainを使用
    /// </summary>
    private StrategyMain main_;

    void Start()
    {
        GameObject main_object = GameObject.Find("StrategyMain");
        main_ = main_object.GetComponent<StrategyMain>();

        //ユニット表示用TransManager生成
        team_manager_.CreateTeamWindow(main_.party_data_,main_);

        team_manager_.SetButtonType(ButtonState.Window);

        main_.shop_select_window_ = GetComponent<MenuStrategyShopSelectWindow>();
    }

    void OnEnable()
    {
        // Puts the team manager into shop mode each time the window is enabled; both buttons
        // switch it back off.
        team_manager_.is_shop_ = true;
        GameSystem.instance.button_system.state = ButtonState.Window;
    }

    /// <summary>
    /// OKボタンを押したら
    /// </summary>
    public void PushOKButton()
    {

        // 使用回数を減らす
        main_.shop_plate_list[main_.select_item_.shop_data.item_id - 1].BuyItem(1);

        GameSystem.instance.button_system.state = ButtonState.All;
        team_manager_.is_shop_ = false;
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

        // Only shop item 1 heals; any other item skips the animation and moves on at once.
        if (main_.select_item_.shop_data.item_id == 1)
        {
            HealingParty(500);
        }
        else
        {
            NextState("Next");
        }
    }

    /// <summary>
    /// 戻るボタンを押したら
    /// </summary>
    public void PushBackButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        GameSystem.instance.button_system.state = ButtonState.All;
        team_manager_.is_shop_ = false;
        NextState("Back");
    }

    /// <summary>
    /// パーティを回復
    /// </summary>
    /// <param name="value">
    /// 現状○固定で増えるように設計されていない。
    /// </param>
    void HealingParty(int value)
    {
        BattleDataSystem system = GameSystem.instance.data_system.battle_data_system;

        for (int i = 0; i < system.GetPartyData(team_manager_.select_party_.number).param_list.Count; i++)
        {
            // Adds the amount straight to hp_ of every member of the selected party in battle
            // data; nothing in this method caps it at max, e.g. 800 becomes 1300.
            system.GetPartyData(team_manager_.select_party_.number).param_list[i].hp_ += value;
        }

        // EndGaugeAnimation is handed to the team manager as the callback and receives a party
        // number.
        team_manager_.UpDateDetail(value, EndGaugeAnimation);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    /// <param name="num">修正が行われたパーティ番号</param>
    public void EndGaugeAnimation(int num)
    {
        main_.menu_strategy_.ReloadParty(num);

        // Until every animation has ended, each call only reloads its own party. The last call
        // then clears the flags, restores Window buttons, copies the party back into main_ and
        // moves to "Next".
        if (main_.menu_strategy_.AllAnimationEnd())
        {
            main_.menu_strategy_.ChangeAllAnimationFlag(false);
            GameSystem.instance.button_system.state = ButtonState.Window;
            main_.party_data_[num] = team_manager_.GetPartyData(num);

            NextState("Next");
        }
    }
}
