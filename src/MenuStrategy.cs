/*
 * Builds the strategy menu shown between floors of a run. On Awake it reads shared run state from
 * the StrategyMain object and the game-wide systems, fills the labels, hands the party data to the
 * team manager, and lays out one area button per floor of the selected area. The button handlers
 * then move the menu state machine on with NextState, or spawn pooled detail and item windows.
 * Awake needs a GameObject named StrategyMain that already holds party_data_ and floor_, which
 * StrategyDataController fills.
 */
using UnityEngine;

public class MenuStrategy : MenuPrefabBase {

    [SerializeField]
    UnityEngine.Transform top_;
    [SerializeField]
    UnityEngine.Transform bottom_;

    [SerializeField]
    UILabel next_point_;
    [SerializeField]
    UILabel difficulty_;
    [SerializeField]
    UILabel floor_text_;
    [SerializeField]
    UILabel retire_text_;              // 撤退ボタン.
    [SerializeField]
    UnityEngine.BoxCollider retire_button_collider_;              //  撤退ボタン.
    [SerializeField]
    UISprite retire_button_sprite_;              //  撤退ボタン.

    [SerializeField]
    MenuStrategyTeamManager team_manager_;  // パーティデータの管理者.
    [SerializeField]
    UnityEngine.Transform item_list_window_;
    [SerializeField]
    UIGrid area_grid_;
    [SerializeField]
    UnityEngine.Transform area_button_trans_;
    [SerializeField]
    UISprite area_bar_sprite_;

    StrategyMain main_;

    [SerializeField]
    UnityEngine.Transform drop_item_detail_window_prefab_;
    MissionDropWindow drop_detail_window_;


	void Awake()
    {
        BattleDataSystem battle_system = GameSystem.instance.data_system.battle_data_system;

        // メインのゲームオブジェクト取得.
        main_ = GameObject.Find ("StrategyMain").GetComponent<StrategyMain>();

        //フロアIDを取得し、ダンジョン番号を特定
        string floor_id = main_.system.floor_data.floorData.info_id.ToString().Substring(7, 2);

        // チームウィンドウのゲームオブジェクトを作成し、配置する.
        team_manager_.CreateTeamWindow(main_.party_data_, main_);

        // UI表記.
            // 難度.
        difficulty_.text = "フロア";

            // フロア.
        floor_text_.text = main_.system.area_data_list[main_.system.select_area_data].name;

            // 撤退テキスト.        
        int get_floor = main_.floor_;

        // The displayed floor is floor_ plus one, except when the two digits are "01" and floor_
        // is non-zero. For example, floor_ 2 shows 3 outside "01" but 2 inside it, while floor_ 0
        // always shows 1.
        if(floor_id != "01" || get_floor == 0)
        {
            get_floor += 1;
        }

        TextManager.TextData text_data = null;
        // Any result other than clear or none labels the button with the retire text; otherwise it
        // gets the return text.
        if (battle_system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kCLEAR &&
            battle_system.battle_result.result != BattleDataSystem.BATTLE_RESULT.kNONE)
        {
            text_data = GameSystem.instance.text_manager.GetTextData("strategy_retire_button");
            retire_text_.text = text_data.text;
            retire_text_.bitmapFont = text_data.font_;
        }
        else
        {
            text_data = GameSystem.instance.text_manager.GetTextData("strategy_return_button");
            retire_text_.text = text_data.text;
            retire_text_.bitmapFont = text_data.font_;
        }

        // Revenge runs override the label chosen above and always show the retire text.
        if (GameSystem.instance.data_system.speedrun_system.is_revenge)
        {
            text_data = GameSystem.instance.text_manager.GetTextData("strategy_retire_button");
            retire_text_.text = text_data.text;
            retire_text_.bitmapFont = text_data.font_;
        }

            // 現在ポイント.
        string text = GameSystem.instance.text_manager.GetTextData("floor_get_reward").text;
        // "floor_get_reward" is used as a format string: {0} receives the displayed floor and {1}
        // the floor's point value.
        next_point_.text = string.Format(text, get_floor, main_.system.floor_data.point);

            // メニュー情報取得.
        main_.menu_strategy_ = this.GetComponent<MenuStrategy>();

        // On the first floor, retiring is blocked by disabling the collider and greying the
        // sprite, and the current mission id is recorded as the run's floor id.
        if (main_.system.is_first_floor)
        {
            GameSystem.instance.data_system.speedrun_system.floor_id = GameSystem.instance.data_system.quest_data_system.mission_id;
            retire_button_collider_.enabled = false;
            retire_button_sprite_.color = Color.gray;
        }

        // トップ、ボトムをアンカーに設定.
        top_.parent = main_.prefab_manager_.GetAnchor(Anchor.Top);
        // The offsets are set after reparenting, so they are relative to the top and bottom
        // anchors.
        top_.localPosition = new Vector3(0.0f, -450.0f, 0.0f);
		top_.localScale = Vector3.one;
        bottom_.parent = main_.prefab_manager_.GetAnchor(Anchor.Bottom);
        bottom_.localPosition = new Vector3(0.0f, 400.0f, 0.0f);
		bottom_.localScale = Vector3.one;

        SetArea();
    }

    /// <summary>
    /// Spawns one pooled button per floor of the selected area, in list order. It marks the floor
    /// whose mission_id equals the current info_id and shows a box on floors with mission_type 1.
    /// It then sizes the connecting bar and calls Reposition on the grid.
    /// </summary>
    void SetArea()
    {
        PoolSystem pool_system = GameSystem.instance.pool_system;

        UnityEngine.Transform trans = null;
        int floor_id = main_.system.floor_data.floorData.info_id;

        MenuStrategyAreaButton area_button = null;

        int offset = 0;
        foreach (var floor_data in main_.system.area_data_list[main_.system.select_area_data].floor_list)
        {
            trans = pool_system.Spawn("Menu", area_button_trans_, Vector3.zero, Quaternion.identity, area_grid_.transform);

            trans.localPosition = new Vector3(0.0f + offset, 0.0f, 0.0f);
            trans.localScale = Vector3.one;

            area_button = trans.GetComponent<MenuStrategyAreaButton>();
            // Only the last two decimal digits of mission_id are shown, so mission 1203 reads
            // "03".
            area_button.SetFloorLabel(floor_data.mission_id % 100);

            if (floor_data.mission_id == floor_id)
            {
                area_button.SetNowArea();
            }
            if (floor_data.mission_type == 1)
            {
                area_button.SetBox();
            }

            ++offset;
        }
        if(main_.system.area_data_list[main_.system.select_area_data].floor_list.Count == 1)
        {

        }
        else
        {
            // The bar spans the gaps between buttons at 115 units each, so four floors give a
            // width of 345. With a single floor the width is left unchanged.
            area_bar_sprite_.width = (main_.system.area_data_list[main_.system.select_area_data].floor_list.Count - 1) * 115;
        }
        area_grid_.Reposition();
    }

    /// <summary>
    /// Sets the given party's animation flag before the team manager rebuilds that party's window
    /// from the shared party data.
    /// </summary>
    public void ReloadParty(int num)
    {
        // リロード.
        team_manager_.end_animation_flag_[num] = true;
		team_manager_.ReloadTeamWindow(main_.party_data_, num);
    }

    /// <summary>
    /// 全てのキャラアニメーション修了確認.
    /// ボタン制御に使用.
    /// </summary>
    public bool AllAnimationEnd()
    {
        return team_manager_.all_animation_end_;
    }

    /// <summary>
    /// アニメーションの次状態にボタンが応答しないようにする.
    /// </summary>
    public void ChangeAllAnimationFlag(bool flag)
    {
        // Sets the overall flag and every per-party flag to the same value, so AllAnimationEnd
        // returns flag until the team manager changes it.
        team_manager_.all_animation_end_ = flag;
        for(int i = 0; i < team_manager_.end_animation_flag_.Count; ++i)
        {
            team_manager_.end_animation_flag_[i] = flag;
        }
    }

    /// <summary>
    /// 通信終了イベント.
    /// </summary>
    public void EndConnectAPI()
    {
    }

    /// <summary>
    /// Moves straight to the Retire state without touching any run data.
    /// </summary>
    public void PushRetireButton()
    {
        NextState("Retire");
    }


    /// <summary>
    /// 「ショップ」ボタンが押された.
    /// </summary>
    public void PushShopButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        NextState("Shop");
    }


    /// <summary>
    /// Prepares run data for the next battle, then switches to Sortie. It clears return_mission_,
    /// records the floor id, resets the result type, stores the chosen party and clears the
    /// first-floor flag. After a party defeat it also requests an enemy backup load. Finally it
    /// appends every drop item of every event item on this floor to get_item_data.
    /// </summary>
    public void PushSortieButton()
    {
        DataSystem data_system = GameSystem.instance.data_system;

        data_system.data_param.return_mission_ = 0;

        // フロアのミッションIDを取得.
        data_system.speedrun_system.floor_id = data_system.quest_data_system.mission_id;
        data_system.speedrun_system.result_type_ = SpeedrunResultType.None;

        data_system.user_param.select_party_id = team_manager_.select_party_.number;

        if(data_system.speedrun_system.is_first_floor)
        {
            data_system.speedrun_system.is_first_floor = false;
        }

        // パーティ戦敗北時はバックアップの敵データを引き継ぐ.
		if(data_system.battle_data_system.battle_result.result == BattleDataSystem.BATTLE_RESULT.kDEADPARTY)
        {
		    GameSystem.instance.backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kENMEY_LOAD;
        }

        // ドロップアイテムを設定する.
        foreach(var drop_data in main_.system.floor_data.floorData.event_item_list)
        {
            foreach (var item_data in drop_data.drop_item_list) // ドロップアイテムを設定
            {
                main_.system.get_item_data.Add(item_data);
            }
        }

        // QuestDataReset runs first, so the kizuna gauge copied from the selected party's stored
        // points is set after the reset.
        data_system.QuestDataReset();
        data_system.battle_data_system.kizuna_gauge[0].kizuna_gauge_num = data_system.speedrun_system.is_party_kizuna_point[data_system.speedrun_system.party_number];

        GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
        NextState("Sortie");
    }

    public void PushEnemyButton()
    {
        UnityEngine.Transform trans = null;
        // The same two-character slice of info_id as in Awake, here parsed as a number and passed
        // to the drop window.
        int dungeon_id = int.Parse(main_.system.floor_data.floorData.info_id.ToString().Substring(7, 2));

        // 一覧アニメーションウィンドウ.
        trans = GameSystem.instance.pool_system.Spawn("Menu", drop_item_detail_window_prefab_, Vector3.zero, Quaternion.identity);
        trans.parent = this.gameObject.transform;
        // ローカルポジション
        trans.localPosition = (Vector3.zero);
        // The window starts at zero scale; nothing in this method scales it back up.
        trans.localScale = (Vector3.zero);

        drop_detail_window_ = trans.GetComponent<MissionDropWindow>();
        // The window's callback returns it to the "Menu" pool through CloseDropItemWindow.
        drop_detail_window_.callBack_button = CloseDropItemWindow;
        drop_detail_window_.SetData( main_.system.floor_data.floorData.enemy_list, dungeon_id, false );
    }

    public void CloseDropItemWindow(GameObject obj)
    {
        GameSystem.instance.pool_system.Despawn("Menu", obj.transform, 0.0f);
    }

    public void PushItemListWindow()
    {
        UnityEngine.Transform trans = null;
        MenuStrategyItemListWindow item_list_trans_ = null;

        trans  = GameSystem.instance.pool_system.Spawn ("Menu", item_list_window_, Vector3.zero, Quaternion.identity, this.transform);
        // ローカルポジション
        trans.localPosition = (Vector3.zero);
        // Spawned flat on the y axis. Its icons are set from every item collected so far in the
        // run result.
        trans.localScale =  new Vector3(1.0f, 0.0f, 1.0f);

        item_list_trans_ = trans.GetComponent<MenuStrategyItemListWindow>();
        item_list_trans_.SetItemIcon(ItemListWindowType.NowGet, main_.system.result_data.get_all_item_data);
    }
}
