/*
 * Drives the monthly login bonus shown through the home-screen characters. If there is no monthly
 * data, Awake goes straight to NextBonus. Otherwise it starts the character login move and hooks
 * EndADV onto the controller's login end callback. SetItemData shows the current day's item in the
 * sibling window. EndADV triggers the window's interaction, which raises Fadeouted and so calls
 * NextBonus. NextBonus fades to black, plays the character animation and waits for their alpha,
 * then restores the camera layers, fades in and moves the controller to NextBonus.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using WebClient.Struct;

/// <summary>
/// ログインボーナスの3D-ADV演出を制御するためのクラスです。
/// </summary>
public sealed class HomeLoginBonus3DADV : MenuPrefabBase
{
    /// <summary>
    /// ログインボーナスの3D-ADV演出を担うコンポーネントを取得・設定します。
    /// </summary>
    private HomeLoginBonus3DADVWindow window;

    /// <summary>
    /// ログインボーナスの実行を管理するコンポーネントを取得・設定します。
    /// </summary>
    [SerializeField]
    private MonthlyLoginBonusWindowController ctrl;

    /// <summary>
    /// ボーナスに関する表示情報を含ませるためのオブジェクトを取得・設定します。
    /// </summary>
    private GameObject login_part_anchor;

    /// <summary>
    /// キャラクターが移動し終わるまでユーザが動かさないように制限をかけるように、カメラに貼り付けたコライダーを取得・設定します。
    /// </summary>
    [SerializeField]
    private BoxCollider tap_restrict_collider;

    /// <summary>
    /// ホーム画面に配置しているキャラクター群を保持しているオブジェクトを取得・設定します。
    /// </summary>
    private HomeCharacterManager homecharactermanager_;

    /// <summary>
    /// ホーム画面に配置されているキャラクターにまつわる処理を取得します。
    /// </summary>
    public HomeCharacterManager home_character_manager
    {
        get
        {
            if(this.homecharactermanager_ == null)
            {
                // Resolved lazily from the current scene, and non-null only when that scene's main
                // is a HomeMain.
                this.homecharactermanager_ = (MenuMainBase.current_scene_main as HomeMain).home_character_manager;
            }
            
            return homecharactermanager_;
        }
    }

    /// <summary>
    /// 次のログインボーナスが残っているか判定し、なければホーム画面に遷移させます。
    /// </summary>
    public void NextBonus()
    {
        StartCoroutine(Next());
    }

    /// <summary>
    /// 上記の<see cref="NextBonus"/>の制御を行います。
    /// </summary>
    private IEnumerator Next()
    {
        GameSystem.instance.fade.fade_out(Color.black, 0);
        // Polls every frame until the black fade reports it has ended, before touching the
        // characters.
        while (!GameSystem.instance.fade.is_end) { yield return null; }

        home_character_manager.AnimPlay();
        StartCoroutine(home_character_manager.WaitAlpha(CharacterFadeEndCallBack ));
    }

    private void CharacterFadeEndCallBack( string dummy )
    {
        // Turns the login bonus camera layout off before fading back in. The string argument is
        // not used.
        ctrl.home_main_.home_room_camera.SettingLoginBonusCameraLayer(false);

        GameSystem.instance.fade.fade_in(0);
        ctrl.NextState("NextBonus");
    }
    
    /// <summary>
    /// 初期設定を適用します。
    /// </summary>
    private void Awake()
    {
        this.window = this.GetComponent<HomeLoginBonus3DADVWindow>();

        this.login_part_anchor = GameObject.Find("LogIn_Part_Anchor");

        var login_bonus_data = MonthlyLoginBonusDataFacade.Source;

        // With no monthly data or an empty item list, the presentation is skipped and the flow
        // goes directly on.
        if (login_bonus_data == null || login_bonus_data.items.Count == 0)
        {
            NextBonus();
        }
        else
        {
            Deploy();
        }
    }

    /// <summary>
    /// ボーナスの3D-ADV演出を表示に移します。
    /// </summary>
    private void Deploy()
    {
        StartCoroutine(StartCharaMove());
    }

    /// <summary>
    /// キャラクターのログイン演出を開始します。
    /// </summary>
    public IEnumerator StartCharaMove()
    {
        yield return new WaitForSeconds(0.2f);

        // EndADV is subscribed here and removes itself when it runs.
        ctrl.login_end_callback_ += this.EndADV;
        home_character_manager.StartCharacterLogin();
        MenuMoveAnimation move_anim = login_part_anchor.AddComponent<MenuMoveAnimation>();
        move_anim.SetParam(-1.3f, -0.4f, 0);
        move_anim.SetSpeed(0.7f);
        move_anim.play();
    }

    public void SetItemData()
    {
        // Example: ctrl at (100, 40, 0) with x scale 2 puts this object at (-50, -20, 0).
        this.transform.localPosition = -ctrl.transform.localPosition / ctrl.transform.localScale.x;

        var login_bonus_data = MonthlyLoginBonusDataFacade.Source;
        // Picks the item for the current day, capped at the last item: day 3 of 30 items gives
        // items[2], and day 40 gives items[29]. get_day must be at least 1 and items must not be
        // empty.
        var login_bonus_item = login_bonus_data.items[Math.Min(login_bonus_data.get_day, login_bonus_data.items.Count) - 1];
        LoginBonusData bonus;
        {
            var self = login_bonus_item;
            // With animation off, currentDay becomes int.MinValue, so the item is marked
            // ClearState.None unless its day equals int.MinValue.
            bonus = LoginBonusData.Import(self, false);
        }
        // A single-element source matches this window's maximum of one tile.
        window.Source = Enumerable.Repeat(bonus, 1).ToArray();
        window.InvalidateProperties();

        StartCoroutine(WaitItemDisplay());
    }

    public IEnumerator WaitItemDisplay()
    {
        yield return new WaitForSeconds(0.2f);

        GameSystem.instance.sound_ctrl.PlaySE("se_mm_0006");

        yield return new WaitForSeconds(1.2f);

        // Taps stay blocked for about 1.4 seconds after the item is set, then the camera collider
        // is released.
        tap_restrict_collider.enabled = false;
    }

    /// <summary>
    /// ボーナスの3D-ADV演出を完了させます。
    /// </summary>
    public void EndADV()
    {
        ctrl.fade_start = true;
        // Unsubscribing before Interaction means a later login end callback no longer reaches this
        // method.
        ctrl.login_end_callback_ -= this.EndADV;
        window.Interaction();
    }

    public void SkipADV()
    {
        // SkipADV only removes itself, so it consumes a single login end callback raised after
        // Skip.
        ctrl.login_end_callback_ -= this.SkipADV;
    }

    public void Skip()
    {
        ctrl.login_end_callback_ += this.SkipADV;
        // Removes the window's own interaction handler, so a later Interaction no longer raises
        // Fadeouted, and through it NextBonus.
        window.Skip();

        home_character_manager.home_main.adventure_main.message_ctrl.close();
    }

    public void SkipEnd()
    {
        home_character_manager.home_main.adventure_main.home_event_ctrl.reset();
    }
}
