/*
 * Runs the dress-up selection window of the character view. A tapped icon is routed by the current
 * window mode to a handler. The handler edits the selected character's view-mode avatar data (body
 * id or accessory list) and calls ChangeCos to rebuild the model. Costume and costume-set changes
 * also play a reaction voice. They set wait_, which blocks further costume taps until the
 * ChangeCos callback StartChangeCosEffect clears it and shows a short change motion and effect. In
 * avatar-edit mode the window is built only after a costume API request returns, and fewer tabs
 * are offered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MenuViewDressUpManager : MenuSelectIconUnitManager
{
    CharacterViewMain main_ = null;

    /// <summary>
    /// True from a costume or costume-set change until its ChangeCos callback fires. Only
    /// SetCostume and SetCostumeset check it; accessory changes ignore it.
    /// </summary>
    bool wait_ = false;

    getViewCostume api_ = new getViewCostume();

    [SerializeField] UnityEngine.Transform openeffect_prefab_;

    [SerializeField] List<UISprite> tab_button_icon_;
    protected override void Start()
    {

        main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
        // Tab icons are set first, before the window exists; the avatar-edit flag decides how many
        // of them stay visible.
        SetTabSprite();

        if (GameSystem.instance.data_system.menu_system.is_edit_avatar)
        {
            // In avatar-edit mode the costume data is requested for the character being edited.
            // Window creation and character placement wait for the SetChara callback.
            api_.Init();
            api_.call_back_ = SetChara;
            api_.Request(GameSystem.instance.data_system.menu_system.edit_chara);
        }
        else
        {
            CareteWindow();
        }

    }

    void CareteWindow()
    {
        // The pool and data systems are cached before the window is built. The tap handlers read
        // data_system_, so taps only work after this has run.
        pool_system_ = GameSystem.instance.pool_system;
        data_system_ = GameSystem.instance.data_system;
        window_.CreateWindow(null);
        window_mode_ = SelectWindowMode.Costume;
        window_.SetWindowItem(window_mode_);
        ResetWindow();
        CreateTub();
        window_.SetTabActive(0);
    }

    void SetChara()
    {
        // The window is built before the character is loaded, so the costume list exists when the
        // model appears.
        CareteWindow();

        int chara_id = GameSystem.instance.data_system.menu_system.edit_chara;
        main_.LoadVoise(chara_id);
        // The edited character is placed at grid position (3, 0).
        SetViewChara(chara_id, 3, 0);
    }

    public void SetViewChara(int chara_id, int x, int y)
    {
        // Placement is refused once four characters exist. Only counts 0 to 3 create a new one.
        if (main_.change_character_.total_count_ < 4)
        {
            int[] pos = new int[] { x, y };
            // The position goes in as an array. MakeChara reads the coordinates back from that
            // same array after SetPosition has received it.
            main_.arrangement_service_.SetPosition(pos, chara_id);

            main_.change_character_.MakeChara(chara_id, pos[0], pos[1]);
        }
    }

    public override void PrimaryPushUnit(MenuSelectUnit tap_unit)
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_mm_0027");

        // Separate ifs, not else-if, but every branch tests a different mode, so at most one
        // handler runs. HeadParts and Accessorie share SetAccessorie, Pose and Effect share
        // SetPose, and an unmatched mode only plays the tap sound.
        if (window_mode_ == SelectWindowMode.Back)
        {
            SetBack(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.Costume)
        {
            SetCostume(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.HeadParts)
        {
            SetAccessorie(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.Accessorie)
        {
            SetAccessorie(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.CostumeSet)
        {
            SetCostumeset(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.Pose || window_mode_ == SelectWindowMode.Effect)
        {
            SetPose(tap_unit);
        }
        if (window_mode_ == SelectWindowMode.Emotion)
        {
            SetEmotion(tap_unit);
        }
    }

    private void SetTabSprite()
    {
        // Needs at least nine entries in tab_button_icon_. Slots 0 to 3 always get an icon. Slots
        // 4 to 6 get one only outside avatar-edit mode. Slots 7 and 8 are always blanked.
        tab_button_icon_[0].spriteName = "characterview_tab_icon_01";
        tab_button_icon_[1].spriteName = "characterview_tab_icon_02";
        tab_button_icon_[2].spriteName = "characterview_tab_icon_03";
        tab_button_icon_[3].spriteName = "characterview_tab_icon_05";

        if (!GameSystem.instance.data_system.menu_system.is_edit_avatar)
        {
            tab_button_icon_[4].spriteName = "characterview_tab_icon_06";
            tab_button_icon_[5].spriteName = "characterview_tab_icon_07";
            tab_button_icon_[6].spriteName = "characterview_tab_icon_08";
            tab_button_icon_[7].spriteName = string.Empty;
            tab_button_icon_[8].spriteName = string.Empty;
        }
        else
        {
            tab_button_icon_[4].spriteName = string.Empty;
            tab_button_icon_[5].spriteName = string.Empty;
            tab_button_icon_[6].spriteName = string.Empty;
            tab_button_icon_[7].spriteName = string.Empty;
            tab_button_icon_[8].spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Overridden with an empty body, so the base class's selection behaviour does nothing here.
    /// </summary>
    protected override void SelectUnit(GameObject primary, GameObject secondary) { }

    protected override void CreateTub()
    {
        MenuSelectTabButton tab = null;
        // Tabs are created in order, and that order gives their indices: three shared tabs first,
        // then four more outside avatar-edit mode, or one closing tab inside it. Each tab's text
        // is hidden, so only the sprite set in SetTabSprite shows.
        tab = window_.CreateTab(PushCostumeButton, "common_costumeset", "common_tab_02_normal_left");
        tab.SetTextActive(false);

        tab = window_.CreateTab(PushCostumesetButton, "common_headparts", "common_tab_02_normal_center");
        tab.SetTextActive(false);

        tab = window_.CreateTab(PushAccessorieButton, "common_accessorie", "common_tab_02_normal_center");
        tab.SetTextActive(false);
        if (!GameSystem.instance.data_system.menu_system.is_edit_avatar)
        {
            tab = window_.CreateTab(PushHeadpartsButton, "common_emotion", "common_tab_02_normal_center");
            tab.SetTextActive(false);

            tab = window_.CreateTab(PushBackButton, "common_pose", "common_tab_02_normal_center");
            tab.SetTextActive(false);

            tab = window_.CreateTab(PushEmotionButton, "common_back", "common_tab_02_normal_center");
            tab.SetTextActive(false);

            tab = window_.CreateTab(PushPoseButton, "common_back", "common_tab_02_normal_right");
            tab.SetTextActive(false);
        }
        else
        {
            tab = window_.CreateTab(PushHeadpartsButton, "common_accessorie", "common_tab_02_normal_right");
            tab.SetTextActive(false);
        }

    }

    void SetBack(MenuSelectUnit tap_unit)
    {
        MenuBackIcon icon = tap_unit.GetComponent<MenuBackIcon>();
        // The background comes straight from the icon's back data; no avatar data changes.
        main_.SetBackGround(icon.back_data_);
        window_.ResetIcon();
    }


    void SetPose(MenuSelectUnit tap_unit)
    {
        MenuPoseIcon icon = tap_unit.GetComponent<MenuPoseIcon>();
        // The motion plays only on the currently selected character.
        main_.change_character_.PlayMotion(main_.change_character_.select_character_id, icon.motion_data_);
        window_.ResetIcon();
    }

    void SetCostume(MenuSelectUnit tap_unit)
    {
        // Taps are dropped while an earlier costume change is still waiting for its callback.
        if (wait_)
        {
            Debug.Log("No");
            return;
        }
        MenuViewCostumeIcon icon = tap_unit.GetComponent<MenuViewCostumeIcon>();

        AvatarParam avatar = data_system_.user_param.get_view_mode_avatar_data(main_.change_character_.select_character_id);
        // The body id is written into the shared avatar data. ChangeCos then rebuilds the model
        // from that data.
        if(avatar.body_id != icon.avatar_data_.id)
        {
            avatar.body_id = icon.avatar_data_.id;
        }
        PlayChangeCosVoice(icon.cos_id_);
        // wait_ is set before ChangeCos, so a second tap arriving before the callback is refused.
        wait_ = true;
        main_.change_character_.ChangeCos(main_.change_character_.select_character_id,StartChangeCosEffect);
        window_.ResetIcon();
    }

    void SetEmotion(MenuSelectUnit tap_unit)
    {
        MenuEmotionIcon icon = tap_unit.GetComponent<MenuEmotionIcon>();
        main_.change_character_.PlayFacialMotion(main_.change_character_.select_character_id, icon.facial_data_);
        window_.ResetIcon();
    }

    void SetCostumeset(MenuSelectUnit tap_unit)
    {
        if (wait_)
        {
            Debug.Log("No");
            return;
        }

        MenuViewCostumeIcon icon = tap_unit.GetComponent<MenuViewCostumeIcon>();

        AvatarParam avatar = data_system_.user_param.get_view_mode_avatar_data(main_.change_character_.select_character_id);
        if (avatar.body_id != icon.avatar_data_.id)
        {
            avatar.body_id = icon.avatar_data_.id;
        }

        // Accessories are rebuilt from the set's dictionary entry. The list is cleared first so
        // accessories from the old outfit do not survive. Each of the four slots is added unless
        // it holds 210000000, so a set can add anywhere from zero to four accessories.
        DictionaryCostumeset dict = data_system_.dictionary_data_system.GetCostumesetDictionary(icon.avatar_data_.id);
        avatar.accessories_id_list.Clear();
        if (dict.accesary1_id != 210000000)
        {
            avatar.accessories_id_list.Add(dict.accesary1_id);
        }
        if (dict.accesary2_id != 210000000)
        {
            avatar.accessories_id_list.Add(dict.accesary2_id);
        }
        if (dict.accesary3_id != 210000000)
        {
            avatar.accessories_id_list.Add(dict.accesary3_id);
        }
        if (dict.accesary4_id != 210000000)
        {
            avatar.accessories_id_list.Add(dict.accesary4_id);
        }

        PlayChangeCosVoice(icon.cos_id_);
        wait_ = true;
        main_.change_character_.ChangeCos(main_.change_character_.select_character_id, StartChangeCosEffect);
        window_.ResetIcon();
    }

    void SetAccessorie(MenuSelectUnit tap_unit)
    {
        MenuAccessorieIcon icon = tap_unit.GetComponent<MenuAccessorieIcon>();

        AvatarParam avatar = data_system_.user_param.get_view_mode_avatar_data(main_.change_character_.select_character_id);

        // An id of 0 or less (the window controller adds -1 as the first entry of accessory lists)
        // removes every accessory at once.
        if (icon.avatar_id_ <= 0)
        {
            avatar.accessories_id_list.Clear();
            main_.change_character_.ChangeCos(main_.change_character_.select_character_id, null);
            window_.ResetIcon();

            return;
        }
        DictionaryAccessory accessory = data_system_.dictionary_data_system.GetAccessoryDictionary(icon.avatar_id_);
        // Tapping an accessory toggles it: a worn one is removed, and a new one is added.
        if (!avatar.accessories_id_list.Contains(icon.avatar_id_))
        {
            // Before adding, every worn accessory for which CheckConflict reports a clash is
            // removed. The loop runs from the end so removals do not shift entries it has yet to
            // visit.
            for (int i = avatar.accessories_id_list.Count - 1; i >= 0; i--)
            {
                if (accessory.CheckConflict(data_system_.dictionary_data_system.GetAccessoryDictionary(avatar.accessories_id_list[i])))
                {
                    avatar.accessories_id_list.Remove(avatar.accessories_id_list[i]);
                }
            }
            avatar.accessories_id_list.Add(icon.avatar_id_);
            // Accessory changes pass a null callback, so no change effect or voice follows them.
            main_.change_character_.ChangeCos(main_.change_character_.select_character_id, null);
        }
        else
        {
            avatar.accessories_id_list.Remove(icon.avatar_id_);
            main_.change_character_.ChangeCos(main_.change_character_.select_character_id, null);
        }
        window_.ResetIcon();

    }

    void PlayChangeCosVoice(int costume_id)
    {

        CostumeCategory category = data_system_.dictionary_data_system.GetCostumeDictionary(costume_id).category_;
        ResourcesAvatar res = data_system_.resources_data_system.GetCharacterAvatarDictionary(main_.change_character_.select_character_id);
        int voise_selectid = 0;

        // Random.Range with integers excludes its upper bound, so Like picks 1 to 3, Normal 4 to
        // 6, Hate 7 to 9 and Shy 10 to 12. Any other reaction leaves the id at 0.
        switch (res.GetCharacterReaction(category))
        {
            case CharacterReaction.Like:
                voise_selectid = Random.Range(1, 4);
                break;
            case CharacterReaction.Normal:
                voise_selectid = Random.Range(4, 7);
                break;
            case CharacterReaction.Hate:
                voise_selectid = Random.Range(7, 10);
                break;
            case CharacterReaction.Shy:
                voise_selectid = Random.Range(10, 13);
                break;
        }

        // Only the last two digits of the character id go into the name. Example: character 1023
        // with id 5 gives vo_gacha_0023_00005.
        int chara_id = main_.change_character_.select_character_id % 100;
        string voice_name = string.Format("vo_gacha_{0:D4}_{1:D5}", chara_id, voise_selectid);
        Debug.Log("PlayVoice = " + voice_name);

        // Any voice already playing is stopped first, so quick changes do not overlap.
        GameSystem.instance.sound_ctrl.StopVoice();
        GameSystem.instance.sound_ctrl.PlayVoice(voice_name, false);
    }

    void StartChangeCosEffect()
    {
        // Runs as the ChangeCos callback. It clears wait_ first so costume taps are accepted
        // again, then plays the C_Change motion from a motion record that only has its name set.
        wait_ = false;
        DictionaryViewModeMotion changemortion = new DictionaryViewModeMotion();
        changemortion.motion_name = "C_Change";
        main_.change_character_.PlayMotion(main_.change_character_.select_character_id, changemortion);
        StartCoroutine(WaitAnime());
    }

    IEnumerator WaitAnime()
    {

        // The effect is taken from the Menu pool and parented under the selected character's
        // costume manager, so it follows that model. It sits 0.75 up and 0.1 forward in local
        // space.
        UnityEngine.Transform openeffect_tf_ = GameSystem.instance.pool_system.Spawn("Menu", openeffect_prefab_, Vector3.zero, Quaternion.identity, main_.change_character_.GetViewModeCostumeManager(main_.change_character_.select_character_id).transform);
        openeffect_tf_.localPosition = new Vector3(0, 0.75f, 0.1f);
        openeffect_tf_.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // After 0.4 seconds the effect goes back to the pool with no extra delay.
        yield return new WaitForSeconds(0.4f);
        GameSystem.instance.pool_system.Despawn("Menu", openeffect_tf_, 0f);
        openeffect_tf_ = null;
    }


    public override void PushCostumeButton()
    {
        // Each tab handler sets the window items and window_mode_ together and marks its tab
        // active. Some reset the window before marking the tab, others after.
        window_.SetWindowItem(SelectWindowMode.Costume);
        window_mode_ = SelectWindowMode.Costume;
        ResetWindow();
        window_.SetTabActive(0);
    }

    public void PushCostumesetButton()
    {
        window_.SetWindowItem(SelectWindowMode.CostumeSet);
        window_mode_ = SelectWindowMode.CostumeSet;
        window_.SetTabActive(1);
        ResetWindow();
    }

    public void PushHatButton()
    {
        window_.SetWindowItem(SelectWindowMode.Accessorie);
        window_mode_ = SelectWindowMode.Accessorie;
        window_.SetTabActive(2);
        ResetWindow();
    }

    public void PushAccessorieButton()
    {
        window_.SetWindowItem(SelectWindowMode.Accessorie);
        window_mode_ = SelectWindowMode.Accessorie;
        ResetWindow();
        window_.SetTabActive(2);
    }

    public void PushHeadpartsButton()
    {
        window_.SetWindowItem(SelectWindowMode.HeadParts);
        window_mode_ = SelectWindowMode.HeadParts;
        window_.SetTabActive(3);
        ResetWindow();
    }

    public void PushBackButton()
    {
        window_.SetWindowItem(SelectWindowMode.Back);
        window_mode_ = SelectWindowMode.Back;
        window_.SetTabActive(4);
        ResetWindow();
    }

    public void PushEmotionButton()
    {
        window_.SetWindowItem(SelectWindowMode.Emotion);
        window_mode_ = SelectWindowMode.Emotion;
        window_.SetTabActive(5);
        ResetWindow();
    }

    public void PushEffectButton()
    {
        window_.SetWindowItem(SelectWindowMode.Pose);
        window_mode_ = SelectWindowMode.Pose;
        // Shows the Pose item list with window_mode_ Pose while marking tab 7 active.
        window_.SetTabActive(7);
        ResetWindow();
    }


    public void PushPoseButton()
    {
        window_.SetWindowItem(SelectWindowMode.Pose);
        window_mode_ = SelectWindowMode.Pose;
        window_.SetTabActive(6);
        ResetWindow();
    }


}
