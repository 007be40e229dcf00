/*
 * Closing popup for a strategy run that shows either a retire confirmation or a return window with
 * the earned items. Start picks the branch from the shared battle result, and a revenge run is
 * first rewritten as a SPEED_RUN with kDEADPARTY so it always takes the retire branch. In the
 * return branch a pooled MenuStrategyReturnWindow is spawned, its OK wired to PushRetireButton and
 * its No wired to BackButtonCallBack. Each button closes the popup with a callback that collapses
 * the scale and moves menu_base_ to a named state. RetireButtonCallBack decides between the
 * "Retire" and "Return" states from the battle result.
 */
using UnityEngine;
using WebClient;

/// <summary>
/// 戦略終了リタイア、帰還用ウィンドウ
/// </summary>
public class MenuStrategyRetireWindow :PopupBase
{
    [SerializeField]
    private MenuPrefabBase menu_base_;

    //ウィンドウ
    [SerializeField]
    private GameObject retire_window_object_;
    [SerializeField]
    private Transform return_window_trans_;

    private MenuStrategyReturnWindow return_window_;

    /// <summary>
    /// Set only at the end of Start, so OnEnable does not open a second time on the first
    /// activation, when Start already calls Open.
    /// </summary>
    private bool is_start = false;


    [SerializeField]
    private LocalizeUILabel retire_button_text;
    [SerializeField]
    private LocalizeUILabel retire_text;
    [SerializeField]
    private LocalizeUILabel retire_title_;

    void Start()
    {
        BattleDataSystem system = GameSystem.instance.data_system.battle_data_system;

        // This writes into the shared battle data system, so the forced type and result stay in
        // place after this window closes.
        if(GameSystem.instance.data_system.speedrun_system.is_revenge)
        {
            system.battle_type = BattleDataSystem.BATTLE_TYPE.SPEED_RUN;
            system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kDEADPARTY;
        }

        //リタイアウィンドウが表示されます
        //勝敗の結果はDEADPARTYの結果で判断されるためリタイア
        if(system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN
            && system.battle_result.result == BattleDataSystem.BATTLE_RESULT.kDEADPARTY)
        {
            retire_window_object_.SetActive(true);
            retire_button_text.Key = "strategy_retire_button";
            retire_text.Key = "retire_confirm";
            retire_title_.Key = "retire_title";
        }
        //早い話帰還用ウィンドウ
        else
        {
            Transform obj = null;

            obj = GameSystem.instance.pool_system.Spawn("Menu", return_window_trans_, Vector3.zero, Quaternion.identity, transform);
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            return_window_ = obj.GetComponent<MenuStrategyReturnWindow>();

            // Return and retire share PushRetireButton, so both run the same state reset before
            // RetireButtonCallBack picks the state.
            return_window_.ok_call_back_ = PushRetireButton;
            return_window_.no_call_back_ = BackButtonCallBack;

            // The list is passed with the default type 0, so the return window never clears it
            // here.
            return_window_.SetItemIcon(GameSystem.instance.data_system.speedrun_system.result_data.get_all_item_data);
        }

        //表示をしていない状態でアクティブにすると、エフェクトが再生されてしまうのでごまかす

        transform.localScale = new Vector3(1, 0, 1);
        Open();
        is_start = true;
    }

    //こっちにsetActiveが切り替わるので再表示できないことがなくなった
    void OnEnable()
    {
        if(is_start == true){
            Open();
        }
    }

    protected override void OnBackKey()
    {
        base.OnBackKey();
        // Close runs BackButtonCallBack, which calls Close() once more and then moves to "Back".
        Close(BackButtonCallBack);
    }

    /// <summary>
    /// リタイアボタンコールバック
    /// </summary>
    public void PushRetireButton()
    {

        SpeedrunSystem strategy_system = GameSystem.instance.data_system.speedrun_system;

        //ミッション初期化
        GameSystem.instance.data_system.quest_data_system.quest_floor = 0;

        //ヒートぜロ
        GameSystem.instance.data_system.battle_data_system.ResetHeatGauge();

        //選択パーティ番号を0に設定
        strategy_system.party_number = 0;

        //死んだパーティ情報を初期化
        for (int i = 0; i < strategy_system.is_dead_party_.Length; i++)
        {
            // Every entry is cleared, whatever the array length.
            strategy_system.is_dead_party_[i] = false;
        }

        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

        GameSystem.instance.data_system.data_param.return_mission_ = 0;
        
        Close(RetireButtonCallBack);

        //トップに戻る画面へ
    }

    /// <summary>
    /// 中断ボタン
    /// </summary>
    public void PushSuspensionButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        Close(SuspensionCButtonCallBack);
    }

    /// <summary>
    /// ヘルプ画面へ遷移
    /// </summary>
    public void PushHelpButton()
    {
        Close(HelpButtonCallBack);    
    }

    /// <summary>
    /// 戻るボタンのコールバック
    /// 閉じたのち
    /// 戻るというステートに遷移
    /// </summary>
    public void BackButtonCallBack()
    {
        //閉じる
        Close();
        //遷移
        menu_base_.NextState("Back");
        //戦略TOPへ遷移
        
    }

    /// <summary>
    /// リタイアボタンが押されたときにここに遷移
    /// ボタン共通、報酬アイテムが表示させるか否かの判定が行われる
    /// </summary>
    public void RetireButtonCallBack()
    {
        BattleDataSystem system = GameSystem.instance.data_system.battle_data_system;

        transform.localScale = new Vector3(1, 0, 1);
        // A fallen team (or a revenge) counts as a retire and loses the rewards; clear, finish and
        // none (a run resumed on the map, which MenuStrategy labels "return" too) return with all
        // earned items in get_item_data.
        if(system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kCLEAR 
            && system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kFINISH
            && system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kNONE)
        {
            GameSystem.instance.data_system.speedrun_system.result_type_ = SpeedrunResultType.Retire;
            menu_base_.NextState("Retire");
        }
        else
        {
            DataSystem data_system = GameSystem.instance.data_system;

            // The Return state gets every item earned in the run; the Retire branch leaves
            // get_item_data untouched.
            data_system.speedrun_system.get_item_data =
                GameSystem.instance.data_system.speedrun_system.result_data.get_all_item_data;
            GameSystem.instance.data_system.speedrun_system.result_type_ = SpeedrunResultType.Return;
            menu_base_.NextState("Return");
        }
    }

    /// <summary>
    /// 中断ボタンが押された際に呼ばれる、コールバック
    /// </summary>
    public void SuspensionCButtonCallBack()
    {
        transform.localScale = new Vector3(1, 0, 1);
        menu_base_.NextState("Suspension");
    }

    /// <summary>
    /// ヘルプボタンを押したときのコールバック
    /// </summary>
    public void HelpButtonCallBack()
    {
        DataSystem ds = GameSystem.instance.data_system;
        transform.localScale = new Vector3(1, 0, 1);
        // Unlike RetireButtonCallBack, kNONE is not grouped with the clear results here: a kNONE
        // result goes to "HelpRetire" while RetireButtonCallBack would send it to "Return".
        if(ds.battle_data_system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kCLEAR 
            && ds.battle_data_system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kFINISH)
        {
            menu_base_.NextState("HelpRetire");
        }
        else
        {
            menu_base_.NextState("HelpReturn");
        }
    }
}
