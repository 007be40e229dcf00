/*
 * Drives the speedrun top screen. It places the window, banner and episode button on the prefab
 * manager's anchors and loads two figures in turn on one pooled figure controller. After the main
 * object's API data arrives, it builds one difficulty button per area and keeps the selected
 * area's labels, status plate and party button in step with the centred button. The shared state
 * is now_select_difficulty, the area index read by the enemy window and the party transition.
 * Depending on the content open status, it either starts the first-adventure flow or fades the
 * menu in, and the guarded buttons respond only after that fade-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SpeedrunTopWindow : MonoBehaviour
{
    private GameSystem system_;
    private SpeedrunMain main_;
    [SerializeField]
    private MenuPrefabBase menu_base_ = null;
    [SerializeField]
    private Transform banner_transform_ = null;
    [SerializeField]
    private AssetBundleSprite banner_sprite_ = null;
    [SerializeField]
    private Transform episode_button_transform_ = null;
    [SerializeField]
    private Vector3 episode_button_position_ = Vector3.zero;
    [SerializeField]
    private Transform select_difficulty_prefab_ = null;
    [SerializeField]
    private Transform select_difficulty_parent_ = null;
    [SerializeField]
    private UIGrid difficulty_list_grid_ = null;
    [SerializeField]
    private UICenterOnChild center_on_child_ = null;
    [SerializeField]
    private GameObject day_free_plate_ = null;
    [SerializeField]
    private GameObject figure_controller_ = null;
    /// <summary>
    /// Set once the difficulty buttons are built, so SetOpenDifficulty spawns them only on its
    /// first call.
    /// </summary>
    private bool first_open_select_difficulty_;
    /// <summary>
    /// Buttons in area-list order; each button's GameObject name is its position in this list,
    /// which ChangeCenter relies on.
    /// </summary>
    private List<SpeedrunDifficultyButton> button_list_ = new List<SpeedrunDifficultyButton>();
    [SerializeField]
    private UILabel area_name_label_ = null;
    [SerializeField]
    private UILabel stamina_label_ = null;
    [SerializeField]
    private UILabel area_count_label_ = null;
    [SerializeField]
    private List<GameObject> status_list_ = new List<GameObject>();
    [SerializeField]
    private GameObject button_close_object_ = null;
    [SerializeField]
    private BoxCollider button_collider_ = null;
    [SerializeField]
    private Transform drop_item_detail_window_prefab_ = null;
    private MissionDropWindow drop_detail_window_;
    /// <summary>
    /// Index of the selected area, shared by SelectDifficultyEnd, PushEnemyButton and GoParty; it
    /// stays 0 when no area matches the current mission id.
    /// </summary>
    private int now_select_difficulty;
    [SerializeField]
    private Vector3 banner_position_ = new Vector3(20.0f, -200.0f, 0.0f);

    private void Start()
    {
        system_ = GameSystem.instance;
        main_ = GameObject.Find("SpeedrunMain").GetComponent<SpeedrunMain>();

        // The window, the banner and the episode button are parented to the bottom, top and
        // top-right anchors respectively, and their local positions are set relative to those
        // anchors.
        this.transform.SetParent(main_.prefab_manager_.GetAnchor(Anchor.Bottom));
        banner_transform_.SetParent(main_.prefab_manager_.GetAnchor(Anchor.Top));
        banner_transform_.localPosition = banner_position_;
        banner_transform_.localScale = Vector3.one;
        banner_sprite_.LoadTexture("AssetBundle/Banner/", "speedruntop", "banner_speedrun_010001", true, null);

        episode_button_transform_.SetParent(main_.prefab_manager_.GetAnchor(Anchor.TopRight));
        episode_button_transform_.localPosition = episode_button_position_;

        this.transform.localPosition = Vector3.zero;

        // Setup runs as a coroutine because it waits across frames on figure loads, API data and
        // saving.
        StartCoroutine(CreateScene());
    }

    private IEnumerator CreateScene()
    {
		Transform prefab;
		FigureCtrl figure;
		
        // One figure controller is spawned from the Adventure pool and loaded twice: first under
        // caro_parent, then, once is_load reports the first load finished, under adele_parent.
        system_.pool_system.CreateTag("Adventure");
        prefab = system_.pool_system.Spawn("Adventure", figure_controller_.transform, Vector3.zero, Quaternion.identity);
        prefab.parent = this.transform;
        prefab.localPosition = Vector3.zero;
        prefab.localScale = Vector3.one;
        figure = prefab.GetComponent<FigureCtrl>();
		figure.rootMain    = main_.caro_parent;
		figure.rootSub     = main_.caro_parent;
        figure.load("data/figure/", "figure_1005");
        while (true)
		{
            if (figure.is_load)
			{
                break;
            }
            yield return null;
        }

		figure.rootMain    = main_.adele_parent;
		figure.rootSub     = main_.adele_parent;
        figure.load("data/figure/", "figure_1004");
        while (true)
		{
            if (figure.is_load)
			{
                break;
            }
            yield return null;
        }

        // Area data is read below, so nothing proceeds until the main object reports that its API
        // call ended.
        while (true)
		{
            if (main_.end_get_api)
			{
                break;
            }
            yield return null;
        }

        // Preselects the area of the current mission. The area id is the mission id's first seven
        // digits followed by 00; for example, mission 123456789 gives area 123456700, and that
        // area's list position becomes now_select_difficulty.
        if (system_.data_system.quest_data_system.mission_id != 0)
		{
			int countId = 0;
            foreach (WebClient.Struct.AreaData data in system_.data_system.speedrun_system.area_data_list)
            {
                if (data.area_id == int.Parse(system_.data_system.quest_data_system.mission_id.ToString().Substring(0, 7) + "00"))
                {
                    now_select_difficulty = countId;
                    break;
                }

                ++countId;
            }
        }

        // When the scroll view centres a button, ChangeCenter receives it and refreshes the
        // selected area's display.
        center_on_child_.onCenter = this.ChangeCenter;
        SetOpenDifficulty();

        if (main_.system.flee_flag == 1)
        {
            day_free_plate_.SetActive(true);
        }
        else
        {
            day_free_plate_.SetActive(false);
        }

        // Once the first adventure is marked finished, the server flag is updated, the voice data
        // is cleared, and status slot index 1 is set to 2 and saved; each step waits for
        // completion before the next.
        if (GameSystem.instance.data_system.speedrun_system.end_adventure == true)
        {
            updateOpenSpeedRunFlag apiCall = new updateOpenSpeedRunFlag();
            apiCall.Request();
            while (true)
            {
                if (apiCall.is_end)
                {
                    break;
                }
                yield return null;
            }
            system_.sound_ctrl.SoundDataClear("vo_speedrun_0100");

            system_.data_system.user_param.content_open_status[2 - 1] = 2;
            system_.data_system.SaveParam();

            while (true)
            {
                if (system_.data_system.is_end)
                {
                    break;
                }
                yield return null;
            }
        }

        // A slot value of 1 sends the player into the first-adventure flow instead of the menu.
        // After that flow sets end_adventure, the next setup writes 2 here and takes the fade-in
        // branch.
        if (system_.data_system.user_param.content_open_status[2 - 1] == 1)
        {
            main_.GoFirstAdventure();
            StartCoroutine(WaitLoadEndFirstEent());
        }
        else
        {
            yield return FadeIn();
        }

        yield break;
    }

    /// <summary>
    /// Waits for the first event to finish loading, marks the adventure finished, then moves to the
    /// first episode scene.
    /// </summary>
    private IEnumerator WaitLoadEndFirstEent()
    {
        while(true)
        {
            if(main_.load_end_first_event)
            {
                break;
            }
            yield return null;
        }
        GameSystem.instance.data_system.speedrun_system.end_adventure = true;
        main_.GoFirstEpisodeScene();
    }

    public void GoEpisode()
    {
        // Handlers guarded like this act only in the All state, which FadeIn sets as its last
        // step.
        if (system_.button_system.isButtonState(ButtonState.All) == false)
        {
            return;
        }

        GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

        MenuSystem menuSystem = GameSystem.instance.data_system.menu_system;
        if (menuSystem.SelectedMemberData == null)
        {
            menuSystem.SelectedMemberData = new WebClient.Struct.CharacterListData();
        }
        // The selected member is created if missing and given a fixed master id; the back scene
        // name lets the episode screen return to this scene.
        menuSystem.SelectedMemberData.master_id = 10001004;
        GameSystem.instance.data_system.menu_system.EpisodeBackSceneName = "Menu_Speedrun_Top";
        menu_base_.NextState("Episode");
    }

    public void PushEnemyButton()
    {
        Transform prefab = null;
        prefab = GameSystem.instance.pool_system.Spawn("Menu", drop_item_detail_window_prefab_, Vector3.zero, Quaternion.identity);
        prefab.SetParent(main_.prefab_manager_.GetAnchor(Anchor.Centor));
        prefab.localPosition = Vector3.zero;
        // The window is spawned at zero scale under the centre anchor. Its close callback passes a
        // GameObject that CloseDropItemWindow returns to the Menu pool.
        prefab.localScale = Vector3.zero;
        drop_detail_window_ = prefab.GetComponent<MissionDropWindow>();
        drop_detail_window_.callBack_button = this.CloseDropItemWindow;
        // The enemy list and the title both come from the area at now_select_difficulty.
        drop_detail_window_.SetAllEnemyPlate(system_.data_system.speedrun_system.area_data_list[now_select_difficulty].enemy_list, system_.data_system.speedrun_system.area_data_list[now_select_difficulty].name);
    }

    public void CloseDropItemWindow(GameObject obj)
    {
        GameSystem.instance.pool_system.Despawn("Menu", obj.transform);
    }

    public void GoParty()
    {
        if (system_.button_system.isButtonState(ButtonState.All) == false)
        {
            return;
        }

        GameSystem system = GameSystem.instance;

		// Marks the coming battle as a speedrun, flags speedrun data for update, and points the
		// quest at the selected area's first floor mission before switching to the Party state.
		system.data_system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.SPEED_RUN;

        system.data_system.speedrun_system.is_update = true;

        system.sound_ctrl.PlaySE("se_co_0002");

        system.data_system.quest_data_system.mission_id = main_.system.area_data_list[now_select_difficulty].floor_list[0].mission_id;
        main_.system.select_area_data = now_select_difficulty;
        this.menu_base_.NextState("Party");
    }

    private void ChangeCenter(GameObject obj)
    {
        // Parses the button name as its list position; for example, the object named 2 maps to
        // button_list_[2], whose index is passed on.
        int i = int.Parse(obj.name);
        SelectDifficultyEnd(button_list_[i].index);
    }

    private void SetOpenDifficulty()
    {
        if (first_open_select_difficulty_ == false)
        {
            MissionSystem missionSystem = GameSystem.instance.data_system.mission_system;
            Transform prefab = null;
            SpeedrunDifficultyButton button = null;
            int num = 0;
            // Each area gets one pooled button named by its position. The start height grows by
            // one unit per button before the grid's Reposition lays the children out.
            foreach (WebClient.Struct.AreaData data in main_.system.area_data_list)
            {
                prefab = system_.pool_system.Spawn("SpeedrunTop", select_difficulty_prefab_, Vector3.zero, Quaternion.identity);
                prefab.parent = select_difficulty_parent_;
                prefab.localPosition = new Vector3(0.0f, 112.0f + num, 0.0f);
                prefab.localScale = Vector3.one;
                prefab.name = num.ToString();
                button = prefab.GetComponent<SpeedrunDifficultyButton>();
                button.callback_tap = SelectDifficultyEnd;
                button.SetStatus(missionSystem.mission_status, data, num);

                button_list_.Add(button);

                ++num;
            }
            difficulty_list_grid_.Reposition();
            // First-time order: update the display for the preselected area, schedule the delayed
            // centring, set the built flag, then apply ChangeCenter to the preselected button.
            SelectDifficultyEnd(now_select_difficulty);
            GameSystem.instance.coroutine_manager.Run(SetCenter());
            first_open_select_difficulty_ = true;

            ChangeCenter(button_list_[now_select_difficulty].gameObject);
        }
    }

    private IEnumerator SetCenter()
    {
        // Waits a hundredth of a second before centring the scroll view on the selected button.
        yield return new WaitForSeconds(0.01f);
        center_on_child_.CenterOn(button_list_[now_select_difficulty].transform);
    }

    public void SelectDifficultyEnd(int index_)
    {
        // The index is stored only while the button system is in the Window state; the labels and
        // party button below are updated for index_ either way.
        if (system_.button_system.isButtonState(ButtonState.Window))
        {
            now_select_difficulty = index_;
        }

        // A closed area shows the close cover and disables the party button's collider; any other
        // status re-enables it.
        if (main_.system.area_data_list[index_].status == (int)MissionStatus.Close)
        {
            button_close_object_.SetActive(true);
            button_collider_.enabled = false;
        }
        else
        {
            button_close_object_.SetActive(false);
            button_collider_.enabled = true;
        }

        area_name_label_.text = main_.system.area_data_list[index_].name;
        area_count_label_.text = main_.system.area_data_list[index_].max_floor.ToString();
        stamina_label_.text = main_.system.area_data_list[index_].stamina.ToString();
        // All status plates are hidden first. Safe shows the first plate, Danger the second, and
        // Close or any other status leaves none shown.
        foreach (GameObject obj in status_list_)
        {
            obj.SetActive(false);
        }
        if (main_.system.area_data_list[index_].status == (int)MissionStatus.Close)
        {
        }
        else if (main_.system.area_data_list[index_].status == (int)MissionStatus.Safe)
        {
            status_list_[0].SetActive(true);
        }
        else if (main_.system.area_data_list[index_].status == (int)MissionStatus.Danger)
        {
            status_list_[1].SetActive(true);
        }
    }

    #region A

    /// <summary>
    /// Sends the first tutorial notification and fades in the menu BGM, waiting for it to load. The
    /// screen fades in unless a fade is already running. After the loading tips stop, all buttons
    /// are enabled and the second notification is sent.
    /// </summary>
    private IEnumerator FadeIn()
    {
        Tutorial.TutorialSystem sys = GameSystem.instance.tutorial_system;
        sys.Call_OnCommunicationEnded("SPEED_RUN_MENU_WILL_START");

        GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_speedrun_0001", true, 15.0f);

        while (true)
        {
            if (GameSystem.instance.sound_ctrl.is_load_BGM)
            {
                break;
            }
            yield return null;
        }

        Fade fade = GameSystem.instance.fade;
        LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;

        if (fade.is_fade == false)
        {
            fade.fade_in(0);
            while (true)
            {
                if (fade.is_end)
                {
                    break;
                }
                yield return null;
            }
        }
        if (loading_tips_ctrl.is_play == true)
        {
            loading_tips_ctrl.stop();
            while (true)
            {
                if (loading_tips_ctrl.is_play == false)
                {
                    break;
                }
                yield return null;
            }
        }
        GameSystem.instance.button_system.state = ButtonState.All;
        sys.Call_OnCommunicationEnded("SPEED_RUN_MENU_GOING");
    }

    public void PushBanner()
    {
        // Sets the shop to return to this scene with the speedrun sale kind, then leaves through
        // WaitFade.
        GameSystem.instance.data_system.menu_system.back_scene_ = "Menu_Speedrun_Top";
        GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Speedrun;
        GameSystem.instance.scene_ctrl.setNextScene("Menu_Shop");
        StartCoroutine(WaitFade());
    }

    private IEnumerator WaitFade()
    {
        GameSystem system = GameSystem.instance;
        Fade fade = GameSystem.instance.fade;
        // The screen fades out, then loading tips play over black. The three pools are emptied
        // only once the tips are showing, and the scene switches last.
        fade.fade_out(0);
        while(true)
        {
            if(fade.is_end)
            {
                break;
            }
            yield return null;
        }
        LoadingTipsCtrl loading_tips_ctrl = system.loading_tips_ctrl;
        loading_tips_ctrl.play(Color.black, 201, true);
        while(true)
        {
            if(loading_tips_ctrl.is_play)
            {
                break;
            }
            yield return null;
        }

        system.pool_system.DespawnAll("Menu");
        system.pool_system.DespawnAll("SpeedrunTop");
        system.pool_system.DespawnAll("Adventure");
        system.scene_ctrl.nextScene();
    }
    #endregion
}
