/*
 * Controls the arena boss selection screen. On spawn it sets the banner, spawns a status panel
 * from the "Arena" pool, shows a "no boss" popup when the boss list is empty, and registers a
 * back-key handler. Despawning returns the panel and pops the handler. PushBoss checks arena
 * points, then writes boss-battle settings into the shared battle and arena systems and resets the
 * first bond gauge before moving to the "Boss" state.
 */
using UnityEngine;
using System.Collections;

public class ArenaBoss : MonoBehaviour {
    private ArenaMain main_;
    private ArenaSystem arena_system_;
    [SerializeField]
    private MenuPrefabBase menu_base_;

    [SerializeField]
    private Transform arena_status_prefab_;
    [SerializeField]
    private Transform status_parent_tr_;
    private Transform status_tr_;
    private ArenaTopStatus arena_top_status_;

    //------------------------------------------------------------
    // 初期化.
    //------------------------------------------------------------
    // Use this for initialization.
    void Awake () {
        GameObject obj = GameObject.Find("ArenaMain");
        // ArenaMain is looked up in both Awake and Start; OnSpawned relies on main_ already being
        // set when it calls SetNameBoard.
        main_ = obj.GetComponent<ArenaMain>();
    }
	
    
    // Use this for initialization.
    void Start()
    {
        GameObject obj = GameObject.Find("ArenaMain");
        main_ = obj.GetComponent<ArenaMain>();
        arena_system_ = GameSystem.instance.data_system.arena_system;
    }

    // Use this for initialization.
    void OnSpawned()
    {
        // The arena system is fetched again on every spawn, so a pooled reuse sees the current
        // data.
        arena_system_ = GameSystem.instance.data_system.arena_system;
        
        // バナーの情報設定
        main_.SetNameBoard("arena_title_boss");		
        
        // ステータスのプレハブ表示
        status_tr_ = GameSystem.instance.pool_system.Spawn("Arena", arena_status_prefab_, Vector3.zero, Quaternion.identity, status_parent_tr_);
        // The pooled panel is reset to the parent's origin and unit scale, because a reused
        // instance may keep earlier transform values.
        status_tr_.localPosition = Vector3.zero;
        status_tr_.localScale = Vector3.one;
        arena_top_status_ = status_tr_.GetComponent<ArenaTopStatus>();
        arena_top_status_.InitStatus();

        // The popup is shown only when there are zero bosses; the coroutine then leaves for
        // "BackButton" after the popup closes.
        if (arena_system_.boss_list.Count <= 0)
        {
            StartCoroutine(PopupCoroutine());
        }
        GameSystem.instance.button_system.back_key.enabled = true;
        // Each push here is paired with the Pop in OnDespawned, keeping the back-key handler stack
        // balanced.
        GameSystem.instance.button_system.back_key.Push(PushBackKey);
    }

    // 画面を離れた時
    void OnDespawned()
    {
        // The null check covers a despawn that happens before OnSpawned has spawned the panel.
        if (status_tr_ != null)
        {
            GameSystem.instance.pool_system.Despawn("Arena", status_tr_, 0f);
        }

        GameSystem.instance.button_system.back_key.Pop();
    }
    
    // ボスなしポップアップ.
    IEnumerator PopupCoroutine()
    {
        // The flag is set by the popup's end-animation callback, so the loop below waits until the
        // close animation has finished before the state changes.
        bool popup_closed = false;

        PopupSystem popup_system = GameSystem.instance.popup_system;
        PopupParam param = new PopupParam();
        param.popup_mode_ = PopupMode.Normal;
        param.header_text_key_ = "arena_boss_nodata_title";
        param.popup_text_key_ = "arena_boss_nodata";
        param.ok_call_back_ = () => PopupClose();
        param.end_animation_call_back_ = () => popup_closed = true;

        // ウィンドウ設定.
        popup_system.param_ = param;
        popup_system.OpenWindow();

        // 次のキーアクションが押されるまで待つ.
        while (popup_closed == false)
            yield return null;

        menu_base_.NextState("BackButton");

    }
    // ボタンが押された.
    void PopupClose()
    {
        PopupSystem popup_system = GameSystem.instance.popup_system;
        popup_system.Close();
    }
    void PushBackKey()
    {
        // The back key is ignored unless every button is accepting input (ButtonState.All), for
        // example while a popup has input restricted.
        if(GameSystem.instance.button_system.state == ButtonState.All)
        {
            arena_system_.arena_sound_manager.PlaySECancel();
            menu_base_.NextState("BackButton");
        }
    }


    public void PushBoss(int number)
    {
        GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
        UserParam user_param = GameSystem.instance.data_system.user_param;
        // With zero or negative arena points, the player goes to "Shortage" and none of the battle
        // settings below are written.
        if (user_param.arena_point <= 0)
        {
            menu_base_.NextState("Shortage");
            return;
        }
        BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;

        battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.ARENA;
        battle_data_system.type = BattleDataSystem.Type.Boss;
        GameSystem.instance.data_system.arena_system.Enemy_Type = ArenaSystem.ENEMY_TYPE.kBOSS;
        GameSystem.instance.data_system.arena_system.battle_Player_id = 0;
        // number is the plate's list index, so it must be a valid index into boss_list; the boss
        // id and mission id come from the same entry.
        GameSystem.instance.data_system.arena_system.boss_id = arena_system_.boss_list[number].boss_id_;
        GameSystem.instance.data_system.arena_system.boss_battle_id = arena_system_.boss_list[number].mission_id_;
        GameSystem.instance.data_system.arena_system.defense_record_id = 0;
        GameSystem.instance.data_system.arena_system.defense_team = false;
        GameSystem.instance.data_system.arena_system.revenge = false;
        // The current win streak is carried into the battle from the player's arena data.
        GameSystem.instance.data_system.arena_system.succession_win_count = arena_system_.self_data.combo;
        GameSystem.instance.data_system.arena_system.bonus_add_parameter = false;
        GameSystem.instance.data_system.quest_data_system.result_data.exp = 0;
        main_.return_arena = true;
        
        // 奇跡ゲージ設定.
        BattleDataSystem.KizunaGaugeParam kizuna_gauge_param = battle_data_system.kizuna_gauge[0];
        battle_data_system.Kizuna_Gauge_Coefficient = battle_data_system.arena_kizuna_ratio;
        kizuna_gauge_param.kizuna_gauge_num = 0;
        kizuna_gauge_param.fever_flag = false;
        kizuna_gauge_param.fever_turn_count = 0;

        menu_base_.NextState("Boss");
    }
}
