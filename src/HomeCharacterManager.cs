/*
 * Runs the home screen's character scenes: the login-bonus greeting, the new-character
 * introduction and the tap-to-talk mode. Initialization ties the VolumAnimation tween to the
 * overlay texture's alpha and starts BeginningCharacterTopCoroutine. That coroutine loads any
 * pending introduce and login scenes and fades in. It then holds until EndCharacterLogin and
 * EndCharacterIntroduce clear play_login_ and play_introduce_, builds every character and plays
 * the camera out. adv_kind_ is the shared mode that each public starter or ender checks before
 * acting, and the button system is held in Popup while a home event plays and returned to Window
 * when input is allowed again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCharacterManager : MonoBehaviour {
    /// <summary>
    /// Scene mode checked by the public entry points; load marks a finished login or introduce,
    /// which still differs from non, so the startup coroutine takes its camera-out branch.
    /// </summary>
    enum ADV_KIND {
        non,
        chara_tap,
        login,
        introduce,
        load,
    };
    /// <summary>
    /// Stays non only when no login, introduce or tap mode was set before the startup coroutine
    /// reaches its final branch; that branch then just ends initialisation and fades in.
    /// </summary>
    ADV_KIND adv_kind_ = ADV_KIND.non;

    /// <summary>
    /// Stored by EndCharacterIntroduce, replacing any earlier value, and called once by the startup
    /// coroutine after every character exists, then cleared.
    /// </summary>
    System.Action end_introduce_callback = null;
    /// <summary>
    /// Each of the three events only forwards to a private delegate field; the code invokes each
    /// delegate once and then sets it to null, so a handler must be added again for a later run.
    /// </summary>
    public event System.Action login_end_callback_ {
        add {
            login_end_action_ += value;
        }
        remove {
            login_end_action_ -= value;
        }
    }
    public event System.Action all_login_end_callback_ {
        add {
            all_login_end_action_ += value;
        }
        remove {
            all_login_end_action_ -= value;
        }
    }
    public event System.Action introduce_end_callback_ {
        add {
            introduce_end_action_ += value;
        }
        remove {
            introduce_end_action_ -= value;
        }
    }

    public HomeCharacterArrangement character_arrangement_ = null;
    public Transform anchor_top_left_ = null;
    public Transform anchor_bottom_ = null;

    [SerializeField]
    private GameObject message_window_ = null;
    [SerializeField]
    private UITexture screeen_texture_ = null;
    UIButtonMessage back_button_message_ = null;

    [SerializeField]
    VolumAnimation animation_ = null;
    MenuPrefabBase menu_base_ = null;
    private BoxCollider back_button_collider_ = null;

    private HomeMain main_ = null;
    HomeCharacterControl chara_control_ = null;

    Transform window_ = null;

    /// <summary>
    /// Handle of the running ResetWait coroutine, kept so a new tap, ReturnHome or
    /// BackHomeAnimation can stop the pending facial reset; ResetWait clears it itself when it
    /// finishes.
    /// </summary>
    IEnumerator reset_wait_ = null;

    /// <summary>
    /// Set while a loaded introduce or login scene is pending; the startup coroutine polls both and
    /// continues only once the End methods clear them.
    /// </summary>
    bool play_introduce_ = false;
    bool play_login_ = false;
    bool is_adv_play_ = false;

    public bool is_adv_play {
        get{ return is_adv_play_;}
    }

    /// <summary>
    /// Must run first, since main_ is used by almost every other member; subscribing ChangeAlpha
    /// makes each tween step of animation_ set the overlay texture's alpha.
    /// </summary>
    public void Initialization (HomeMain main) {
        main_ = main;

        animation_.OnTween += ChangeAlpha;

        StartCoroutine (BeginningCharacterTopCoroutine ());
    }

    int touch_count = 0;
    int over_touch_count = 5; //5ならば6で突然変異。
    /// <summary>
    /// Last lot played in tap mode, removed from the next draw so the same reaction is not picked
    /// twice in a row.
    /// </summary>
    int pre_lot_number = 0;
    LoginBonusSkipButton skip_button_ = null;
    [SerializeField]
    private Transform skip_button_prefab = null;

    public LoginBonusSkipButton skip_button {
        get {
            return skip_button_;
        }
    }

    bool skip = false;
    /// <summary>
    /// The skip button is spawned from the "Menu" pool under the top-right anchor on first use and
    /// reused afterwards; every call also puts its button back to Normal before showing or hiding
    /// it.
    /// </summary>
    public void SkipButtonActive (bool active) {
        if (skip_button_ == null && GameSystem.instance.pool_system != null) {
            Transform test = GameSystem.instance.pool_system.Spawn("Menu", skip_button_prefab, Vector3.zero, Quaternion.identity, main_.prefab_manager_.GetAnchor(Anchor.TopRight));
            test.localScale = Vector3.one;
            test.localPosition = Vector3.zero;
            skip_button_ = test.GetComponent<LoginBonusSkipButton>();
        }

        skip_button_.button_obj_.state = ButtonState.Normal;
        skip_button_.gameObject.SetActive (active);
    }

    System.Action login_end_action_;
    System.Action all_login_end_action_;
    System.Action introduce_end_action_;

    public HomeMain home_main {
        get{ return main_;}
    }

    /// <summary>
    /// Enter/leave pair around the arena reward; SetAdvState gets -1 where the other callers pass a
    /// character id.
    /// </summary>
    public void SetArenaReward () {
        character_arrangement_.SetAdvState (-1);
    }

    public void EndArenaReward () {
        character_arrangement_.ExitAdvState ();
    }

    /// <summary>
    /// Enters tap mode: the message window is made ready, the tap counter restarts at zero and
    /// SetCharacterTopData finishes the wiring once the camera and the character are ready.
    /// </summary>
    public void SetCharacterTop (HomeCharacterControl control) {
        adv_kind_ = ADV_KIND.chara_tap;

        SetADVWindow ();

        //カメラ自体はログインボーナス演出に使うため、透明度のみで隠しているよ。
        main_.home_room_camera.SetCharaTopCamera (true);
        chara_control_ = control;

        touch_count = 0;

        StartCoroutine (SetCharacterTopData ());

    }

    /// <summary>
    /// Switches to introduce mode for the given character; the arrangement returns the control that
    /// WaitIntroduceCoroutine later waits on, and animation_ is reset with resetEnd.
    /// </summary>
    public void SetCharacterIntroduce (int character_id) {
        main_.home_room_camera.SetCharaTopCamera (true);
        adv_kind_ = ADV_KIND.introduce;
        chara_control_ = character_arrangement_.SetIntroduceState (character_id);
        animation_.resetEnd ();
    }

    IEnumerator BeginningCharacterTopCoroutine () {
        is_adv_play_ = false;

        StartCoroutine (character_arrangement_.BackGroundLoadCoroutine ()); //背景を先にロードするよ。

        //新キャラクター紹介が無かったかをチェックし、あれば情報を用意。
        yield return StartCoroutine (IntroduceLoadCol ());

        // Login loading runs after the introduce check, so when both are pending adv_kind_ ends as
        // login.
        yield return StartCoroutine (LoginLoadCol ());

        // The background load was started without waiting, so its completion is checked only here,
        // after both loaders have finished.
        while (character_arrangement_.bg_load_ == false) {
            yield return null;
        }

        // With a pending scene, the message window, camera-in and fade-in happen now, before the
        // full character set is built, so the scene can play while the flags below are still set.
        if (play_login_ == true || play_introduce_ == true) {
            is_adv_play_ = true;
            SetADVWindow ();
            main_.view_control.AngleReset (true);
            main_.home_room_camera.SetCameraIn ();
            main_.EndInitializeCharacter();
            GameSystem.instance.fade.fade_in (0);
        }

        // Both flags must be cleared, by EndCharacterLogin and EndCharacterIntroduce, before the
        // rest runs; the order of the two waits does not matter.
        while (play_login_ == true) {
            yield return null;
        }

        while (play_introduce_ == true) {
            yield return null;
        }

        List<int> character_id_list_ = GameSystem.instance.home_resources_manager.GetUseCharacterList();
        yield return StartCoroutine (character_arrangement_.AllCreateCharacter (character_id_list_));
        // A scene ran: the camera plays out, the overlay reverses once the camera stops, and the
        // stored login and introduce callbacks fire once each before buttons reopen. Without a
        // scene, initialisation ends and fades in here instead, since the earlier branch was
        // skipped.
        if (adv_kind_ != ADV_KIND.non) {
            main_.home_room_camera.PlayCameraOut();

            yield return StartCoroutine(WaitCamera(AnimReverse));
            main_.view_control.AngleReset (false);

            // Holds every callback added by EndCharacterLogin through +=, so all of them run in
            // this one call.
            if (all_login_end_action_ != null) {
                all_login_end_action_ ();
                all_login_end_action_ = null;
            }

            if (end_introduce_callback != null) {
                end_introduce_callback();
                end_introduce_callback = null;
            }

            GameSystem.instance.button_system.state = ButtonState.Normal;

            animation_.reverseSpeed = animation_.playSpeed = 5.0f;
        } else {
            animation_.reverseSpeed = animation_.playSpeed = 5.0f;
            main_.EndInitializeCharacter();
            GameSystem.instance.fade.fade_in (0);
        }
    }

    /// <summary>
    /// Enters login mode when the three login-bonus lists hold any entries at all; e.g. 1 monthly,
    /// 0 achievement and 2 special entries give login_count 3. The greeting character is the first
    /// id after GenericUtility.Randomize of the used-character list, and the download indicator
    /// stays up until its ADV data has loaded.
    /// </summary>
    IEnumerator LoginLoadCol () {
        int login_count = GameSystem.instance.data_system.data_param.LoginbonusMonthlyData.Count;
        login_count += GameSystem.instance.data_system.data_param.LoginbonusAchievementDataList.Count;
        login_count += GameSystem.instance.data_system.data_param.LoginbonusSpecialDataList.Count;
        if (login_count > 0) {
            adv_kind_ = ADV_KIND.login;
            GameSystem.instance.downloading.play ();
            play_login_ = true;
            GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu", null );

            List<int> login_chara_list = GenericUtility.Randomize (GameSystem.instance.home_resources_manager.GetUseCharacterList ());
            int log_in_chara_num = login_chara_list[0];
            HomeCharacterControl login_chara = character_arrangement_.SetLoginState (log_in_chara_num);
            while (login_chara.adv_load_ == false) {
                yield return null;
            }

            GameSystem.instance.downloading.end ();

            chara_control_ = login_chara;

            animation_.reverseSpeed = animation_.playSpeed = 5.0f;
            animation_.resetEnd ();

            GameSystem.instance.downloading.end ();
        }
    }

    /// <summary>
    /// Marks introduce mode and loads every introduce resource only when the new-character list is
    /// not empty; otherwise it ends at once without yielding.
    /// </summary>
    IEnumerator IntroduceLoadCol () {
        if (GameSystem.instance.home_resources_manager.GetNewCharacterList ().Count > 0) {
            adv_kind_ = ADV_KIND.introduce;
            play_introduce_ = true;
            yield return StartCoroutine (character_arrangement_.AllIntroduceResourcesLoad());
        }
    }

    /// <summary>
    /// Ignored outside login mode. The overlay reverses on the login-bonus camera layer right away,
    /// while the login window opens only after the room camera stops moving, through
    /// SetCharacterLoginData and a further 0.5 s delay.
    /// </summary>
    public void StartCharacterLogin () {
        if (adv_kind_ == ADV_KIND.login) {
            main_.home_room_camera.SetCharaTopCamera (true);
            AnimReverseAndCamera ();

            StartCoroutine (WaitCamera(SetCharacterLoginData));
        }
    }

    /// <summary>
    /// Ignored outside introduce mode; the sequence itself runs in WaitIntroduceCoroutine.
    /// </summary>
    public void StartCharacterIntroduce () {
        if (adv_kind_ == ADV_KIND.introduce) {
            StartCoroutine (WaitIntroduceCoroutine ());
        }
    }

    /// <summary>
    /// Despawns everything in the "introduce" pool group, keeps the callback for the startup
    /// coroutine and clears play_introduce_, which releases its wait. Does nothing outside
    /// introduce mode.
    /// </summary>
    public void EndCharacterIntroduce (System.Action callback) {
        if (adv_kind_ == ADV_KIND.introduce) {
            GameSystem.instance.pool_system.DespawnAll ("introduce");

            end_introduce_callback = callback;
            adv_kind_ = ADV_KIND.load;
            play_introduce_ = false;
        }
    }

    /// <summary>
    /// Removes the greeting character, queues the callback onto all_login_end_action_ and clears
    /// play_login_ so the startup coroutine can go on. Does nothing outside login mode.
    /// </summary>
    public void EndCharacterLogin (System.Action callback) {
        if (adv_kind_ == ADV_KIND.login) {
            if (chara_control_ != null) {
                character_arrangement_.DeleteCharacter (chara_control_);
                chara_control_ = null;
            }

            all_login_end_action_ += callback;
            adv_kind_ = ADV_KIND.load;
            play_login_ = false;
        }
    }

    /// <summary>
    /// Waits until the character has started and its ADV data has loaded, holds buttons in Popup,
    /// slows the overlay to speed 2, waits four frames and reverses it. After one second it shows
    /// the skip button wired to SkipIntroduce and plays event 1. When the event finishes or is
    /// skipped, the face resets, the overlay plays forward in Window state, and once it ends the
    /// character is deleted and introduce_end_action_ fires once.
    /// </summary>
    IEnumerator WaitIntroduceCoroutine () {
        while (chara_control_.on_start == false || chara_control_.adv_load_ == false) {
            yield return null;
        }

        GameSystem.instance.button_system.state = ButtonState.Popup;

        animation_.reverseSpeed = animation_.playSpeed = 2.0f;

        for (int i = 0; i < 4; i++) {
            yield return null;
        }

        AnimReverseAndCamera ();

        HomeEventCtrl home_event_ = main_.adventure_main.home_event_ctrl;

        yield return new WaitForSeconds (1.0f);

        SoundCtrl sound_ctrl = GameSystem.instance.sound_ctrl;
        if (sound_ctrl.setVoiceLimit (chara_control_.character_id.ToString ())) {
        }

        // The button is shown first because SkipButtonActive creates it on its first call; only
        // then can its callback and state be set.
        this.SkipButtonActive (true);
        this.skip_button_.call_back_ = this.SkipIntroduce;
        this.skip_button_.button_obj_.state = ButtonState.Popup;

        home_event_.play (1);

        //イベントが入らない限り回り続ける。
        yield return null;
        while (!home_event_.is_play) {
            // A skip leaves the loop early after IntroduceEnd clears the introduce id list, closes
            // the message window and resets the face; the cleanup below then runs as it does for a
            // finished event.
            if (skip == true) {
                IntroduceEnd ();
                break;
            }

            // The mouth moves while the voice has volume and closes otherwise, checked once per
            // frame.
            if (sound_ctrl.isVoiceVolume () == true) {
                chara_control_.AdvCharacterMouthTalk ();
            } else {
     chara_control_.AdvCharacterMouthTalkOff();
            }

            yield return null;
        }

        this.skip_button_.call_back_ = null;

        this.SkipButtonActive (false);

        chara_control_.AdvCharacterReset();

        yield return new WaitForSeconds (0.5f);

        GameSystem.instance.button_system.state = ButtonState.Window;

        AnimPlay();

        while (!animation_.isEnd ()) {
            yield return null;
        }

        if (chara_control_ != null) {
            character_arrangement_.DeleteCharacter (chara_control_);
            chara_control_ = null;
        }

        if (introduce_end_action_ != null) {
            introduce_end_action_ ();
            introduce_end_action_ = null;
        }
    }

    public void SkipIntroduce () {
        skip = true;
    }

    void IntroduceEnd () {
        GameSystem.instance.data_system.menu_system.introduce_character_id_list.Clear ();

        main_.adventure_main.message_ctrl.close (0);

        chara_control_.CharacterFacialReset ();
    }

    void SetCharacterLoginData () {
        StartCoroutine (WaitOpneWindow ());
    }

    /// <summary>
    /// The 0.5 s pause comes before buttons return to Window and the login event is opened.
    /// </summary>
    IEnumerator WaitOpneWindow () {
        yield return new WaitForSeconds (0.5f);
        GameSystem.instance.button_system.state = ButtonState.Window;
        OpenWindowLogIn ();
    }

    /// <summary>
    /// Waits 0.01 s, sets speed 5 and puts the arrangement in ADV state for the tapped character.
    /// The wiring in action waits until the camera stops and the character renders. It reverses the
    /// overlay and caches the back-button components on first use, pointing them at ReturnHome. It
    /// also routes taps to OpenWindow and pushes ReturnHome on the back-key stack; ReturnHome
    /// undoes each of these steps.
    /// </summary>
    IEnumerator SetCharacterTopData () {
        yield return new WaitForSeconds (0.01f);

        animation_.reverseSpeed = animation_.playSpeed = 5.0f;

        character_arrangement_.SetAdvState (chara_control_.character_id);

        System.Action action = delegate() {
            AnimReverseAndCamera ();

            if (back_button_message_ == null) {
                GameObject back_button = main_.prefab_manager_.GetPrefab ("BackButton");
                back_button_message_ = back_button.GetComponent<UIButtonMessage> ();
                menu_base_ = back_button.GetComponent<MenuPrefabBase> ();
            }

            back_button_message_.target = gameObject;
            back_button_message_.functionName = "ReturnHome";

            main_.touch_system.OnTapGameObject += OpenWindow;
            
            GameSystem.instance.button_system.back_key.enabled = true;
            GameSystem.instance.button_system.back_key.Push (ReturnHome);
        };

        StartCoroutine (WaitCameraAndLoad (action));
    }

    /// <summary>
    /// Tween handler subscribed in Initialization.
    /// </summary>
    void ChangeAlpha (float alpha) {
        screeen_texture_.alpha = alpha;
    }

    /// <summary>
    /// Acts only in Window state, so presses during an event popup are ignored. It removes the
    /// back-key, back-button and tap wiring, cancels a pending facial reset and plays the overlay
    /// forward with a sound. It also frees the character's voice data and, once the overlay ends,
    /// calls ReturnHomeCallBack with "CharacterTop".
    /// </summary>
    void ReturnHome () {
        if (GameSystem.instance.button_system.isButtonState (ButtonState.Window)) {
            GameSystem.instance.button_system.back_key.Pop ();
            GameSystem.instance.button_system.back_key.enabled = false;

            if (back_button_message_ != null) {
                back_button_message_.target = null;
                back_button_message_.functionName = string.Empty;
            }

            main_.touch_system.OnTapGameObject -= OpenWindow;

            if (reset_wait_ != null) {
                StopCoroutine (reset_wait_);
            }
            reset_wait_ = null;

            animation_.reverseSpeed = animation_.playSpeed = 5.0f;

            GameSystem.instance.sound_ctrl.PlaySE ("se_co_0003",false);

            AnimPlay ();

            string add_name = "";
            // The id is reduced modulo 10000000 and padded to four digits: id 10000123 gives 123,
            // so "0123", and names such as "vo_home_0123" are cleared.
            add_name = ( chara_control_.character_id % 10000000 ).ToString ("D4");
            string home_vo_name = "vo_home_" + add_name;
            GameSystem.instance.sound_ctrl.SoundDataClear ( home_vo_name );
            home_vo_name = "vo_common_" + add_name;
            GameSystem.instance.sound_ctrl.SoundDataClear ( home_vo_name );
            home_vo_name = "vo_first_" + add_name;
            GameSystem.instance.sound_ctrl.SoundDataClear ( home_vo_name );

            StartCoroutine (WaitAlpha (ReturnHomeCallBack, "CharacterTop"));
        }
    }

    /// <summary>
    /// Re-checks Window state because it runs only after the overlay animation ends; it passes the
    /// message to menu_base_.BackState and then plays the way back home.
    /// </summary>
    void ReturnHomeCallBack (string messeage) {
        if (GameSystem.instance.button_system.isButtonState (ButtonState.Window)) {
            menu_base_.BackState (messeage);
            BackHomeAnimation ();
        }
    }

    /// <summary>
    /// Polls animation_ each frame and calls the callback with the message once the animation
    /// reports its end.
    /// </summary>
    public IEnumerator WaitAlpha (HomeAlphaAnimationCallBack call_back, string messeage = "") {
        while (!animation_.isEnd ()) {
            yield return null;
        }

        call_back (messeage);
    }

    /// <summary>
    /// Unlike WaitCamera, also waits until the tapped character is rendering.
    /// </summary>
    IEnumerator WaitCameraAndLoad (System.Action call_back) {
        while (main_.home_room_camera.is_playing || !chara_control_.render_active_) {
            yield return null;
        }

        call_back ();
    }

    IEnumerator WaitCamera (System.Action call_back) {
        while (main_.home_room_camera.is_playing) {
            yield return null;
        }

        call_back ();
    }

    /// <summary>
    /// Turns the login-bonus camera layer on and reverses the overlay; AnimReverse does the same
    /// with the layer off and afterwards also drops the character-top camera.
    /// </summary>
    void AnimReverseAndCamera () {
        main_.home_room_camera.SettingLoginBonusCameraLayer (true);
        animation_.reverse ();
    }

    void AnimReverse () {
        main_.home_room_camera.SettingLoginBonusCameraLayer (false);
        animation_.reverse ();
        StartCoroutine (ReverseEnd ());
    }

    /// <summary>
    /// Waits one more frame after the animation ends before switching the character-top camera off.
    /// </summary>
    IEnumerator ReverseEnd () {
        while (!animation_.isEnd ()) {
            yield return null;
        }

        yield return null;
        
        main_.home_room_camera.SetCharaTopCamera (false);
    }

    /// <summary>
    /// Stops any playing voice first so it does not continue while the overlay plays.
    /// </summary>
    public void AnimPlay () {
        GameSystem.instance.sound_ctrl.StopVoice ();
        animation_.play ();
    }

    /// <summary>
    /// Cancels a pending facial reset, resets the face if a character is set and leaves ADV state.
    /// It then reverses the overlay once the camera stops, plays the home UI animation and returns
    /// buttons to Normal.
    /// </summary>
    void BackHomeAnimation () {
        if (reset_wait_ != null) {
            StopCoroutine (reset_wait_);
        }
        reset_wait_ = null;

        if (chara_control_ != null) {
            chara_control_.CharacterFacialReset ();
        }

        character_arrangement_.ExitAdvState ();

        StartCoroutine (WaitCamera (AnimReverse));

        main_.home_ui_manager.PlayAnimation ();

        GameSystem.instance.button_system.state = ButtonState.Normal;
    }

    /// <summary>
    /// With a loaded event, event 1 plays under Popup state and WaitEndLogIn finishes it; without
    /// one, the login-end callback runs straight after the fade.
    /// </summary>
    void OpenWindowLogIn () {
        HomeEventCtrl home_event_ = main_.adventure_main.home_event_ctrl;
        if (home_event_.is_load == true) {
            GameSystem.instance.button_system.state = ButtonState.Popup;
            home_event_.play (1);
            StartCoroutine (WaitEndLogIn ());
        } else {
            StartCoroutine (LoginEndCallbackWaitFadeOut ());
        }
    }

    /// <summary>
    /// Tap handler that acts only in tap mode, in Window state and when the event is loaded; it
    /// picks a reaction lot from the tapped collider, plays it and leaves WaitAdvEndWindow to
    /// restore input.
    /// </summary>
    public void OpenWindow (GameObject chara_obj) {
        if (adv_kind_ == ADV_KIND.chara_tap && GameSystem.instance.button_system.isButtonState (ButtonState.Window)) {

            if (reset_wait_ != null) {
                StopCoroutine (reset_wait_);
            }
            reset_wait_ = null;

            HomeCharacterCollider character = chara_obj.GetComponent<HomeCharacterCollider>();
            HomeEventCtrl home_event_ = main_.adventure_main.home_event_ctrl;
            if (home_event_.is_load == true) {
                GameSystem.instance.button_system.state = ButtonState.Popup;
                touch_count++;
                List<int> lot_list = new List<int>();
                // With over_touch_count 5, the counter reaches 6 on the sixth tap since the last
                // reset, which plays lot 7 and restarts the count; other taps draw from 4 to 6 on
                // the body and from 1 to 3 elsewhere.
                if (touch_count > over_touch_count) {
                    lot_list.Add(7);
                    touch_count = 0;
                } else if (character.GetBody == true) {
                    lot_list.Add(4);
                    lot_list.Add(5);
                    lot_list.Add(6);
                } else {
                    lot_list.Add(1);
                    lot_list.Add(2);
                    lot_list.Add(3);
                }

                // E.g. with last lot 2 and a non-body tap, {1, 2, 3} becomes {1, 3} and one of
                // those is drawn; List.Remove leaves the list unchanged when the last lot is not
                // in it.
                lot_list.Remove(pre_lot_number);

                int lot = lot_list[Random.Range(0, lot_list.Count)];

                pre_lot_number = lot;

                chara_control_.character_resources_manager_.SetFaceCheekPower (0.0f);

                home_event_.play (lot);
                StartCoroutine (WaitAdvEndWindow ());
            }
        }
    }

    /// <summary>
    /// Yields one frame, then lip-syncs each frame until the event's is_play turns true. Afterwards
    /// the mouth and ADV pose reset, and ResetWait starts and is stored in reset_wait_ so a new tap
    /// or ReturnHome can cancel it. Taps are accepted again only 0.6 s later, when the state goes
    /// back to Window.
    /// </summary>
    IEnumerator WaitAdvEndWindow () {
        HomeEventCtrl home_event_ = main_.adventure_main.home_event_ctrl;
        SoundCtrl sound_ctrl = GameSystem.instance.sound_ctrl;


        yield return null;
        if (sound_ctrl.setVoiceLimit (chara_control_.character_id.ToString ())) {
        }

        while (!home_event_.is_play) {
            if (sound_ctrl.isVoiceVolume () == true) {
                chara_control_.AdvCharacterMouthTalk ();
            } else {
            	chara_control_.AdvCharacterMouthTalkOff();
            }

            yield return null;
        }

        chara_control_.AdvCharacterMouthReset ();

        chara_control_.AdvCharacterReset();

        reset_wait_ = ResetWait ();
        StartCoroutine (reset_wait_);

        yield return new WaitForSeconds (0.6f);

        GameSystem.instance.button_system.state = ButtonState.Window;
    }

    /// <summary>
    /// Waits 0.6 s before polling. After the event ends it resets the pose, waits one second,
    /// restores Window state and the face, and runs the login-end callback after the fade.
    /// </summary>
    IEnumerator WaitEndLogIn () {
        yield return new WaitForSeconds (0.6f);

        HomeEventCtrl home_event_ = main_.adventure_main.home_event_ctrl;
        while (!home_event_.is_play) {
            yield return null;
        }

        chara_control_.AdvCharacterReset ();
        yield return new WaitForSeconds (1.0f);

        GameSystem.instance.button_system.state = ButtonState.Window;
        chara_control_.CharacterFacialReset ();
        StartCoroutine (LoginEndCallbackWaitFadeOut ());
    }

    /// <summary>
    /// Waits for the fade to finish plus 0.1 s, then runs login_end_action_ once and clears it.
    /// </summary>
    IEnumerator LoginEndCallbackWaitFadeOut () {
        while (GameSystem.instance.fade.is_end == false) {
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        if (login_end_action_ != null) {
            login_end_action_ ();
            login_end_action_ = null;
        }
    }

    /// <summary>
    /// Resets the face 0.25 s after an event and clears its own handle.
    /// </summary>
    IEnumerator ResetWait () {
        yield return new WaitForSeconds (0.25f);
        chara_control_.CharacterFacialReset ();
        reset_wait_ = null;
    }

    public void AllChangeColliderEnable (bool flag) {
        back_button_collider_.enabled = flag;
    }

    /// <summary>
    /// The message window is spawned from the "Adventure" pool only once and placed at the bottom
    /// anchor; later calls reuse it.
    /// </summary>
    public void SetADVWindow () {
        if (window_ == null) {
            window_ = GameSystem.instance.pool_system.Spawn ("Adventure", message_window_.transform, Vector3.zero, Quaternion.identity, null);
            window_.parent = anchor_bottom_;
            window_.localPosition = Vector3.zero;
            window_.localScale = Vector3.one;
        }
    }

}
