/*
 * When spawned, opens a select-mode popup about an arena AP shortage through the shared popup
 * system. Each popup button plays a sound and asks the popup system to close, and only when that
 * close completes does the menu state change. OK goes to "OK" or "Shop" depending on the user's
 * paid gems, and the other button goes to "Back". The sound manager is read from the arena system
 * inside each handler.
 */
using UnityEngine;
using System.Collections;
using Common.UI;


public class ArenaApShortageWindow : MonoBehaviour {
    private ArenaSoundManager arena_sound_;
    [SerializeField]
    private MenuPrefabBase menu_base_;//menu_base.

    //------------------------------------------------------------
    // MonoBehaiviour.
    //------------------------------------------------------------
    // Use this for initialization
    void OnSpawned()
    {
        // OnSpawned runs each time the pool spawns this object, so the popup opens again on every
        // reuse.
        StartCoroutine(PopupCoroutine());
    }


    //------------------------------------------------------------
    // ポップアップ.
    //------------------------------------------------------------
    // 確認ウィンドウオープン.
    IEnumerator PopupCoroutine()
    {
        bool popup_closed = false;

        PopupSystem popup_system = GameSystem.instance.popup_system;
        PopupParam param = new PopupParam();
        param.popup_mode_ = PopupMode.Select;
        param.header_text_key_ = "arena_title_top";
        param.popup_text_key_ = "arena_ap_shortage";
        // The handlers are wrapped in lambdas so the popup system calls them later, from the
        // popup's own button events.
        param.ok_call_back_ = () => PushButtonOk();
        param.no_call_back_ = () => PushButtonNg();
        param.end_animation_call_back_ = () => popup_closed = true;

        // ウィンドウ設定.
        popup_system.param_ = param;
        popup_system.OpenWindow();

        // 次のキーアクションが押されるまで待つ.
        while (popup_closed)
            yield return null;

    }

    //------------------------------------------------------------
    // 閉じる.
    //------------------------------------------------------------
    // 画面から離れるときに呼ばれる.
    void PopupClose()
    {
        PopupSystem popup_system = GameSystem.instance.popup_system;
        popup_system.Close(PopupCloseEnd);
    }

    // 画面から離れた時コールバック.
    void PopupCloseEnd()
    {
    }

    //------------------------------------------------------------
    // ボタンが押された.
    //------------------------------------------------------------
    // ゲームへ.
    void PushButtonOk()
    {
        // The sound manager is read again on each press, not cached at spawn time.
        arena_sound_ = GameSystem.instance.data_system.arena_system.arena_sound_manager;
        arena_sound_.PlaySESelect();          

        PopupSystem popup_system = GameSystem.instance.popup_system;

        // The state change is not made here; it waits for PushButtonOkEnd, which the popup system
        // calls once closing finishes.
        popup_system.Close(PushButtonOkEnd);

    }
    // 戻る.
    void PushButtonNg()
    {
        arena_sound_ = GameSystem.instance.data_system.arena_system.arena_sound_manager;
        arena_sound_.PlaySECancel();

        PopupSystem popup_system = GameSystem.instance.popup_system;
        popup_system.Close(PushButtonNgEnd);
    }

    // ゲームへ.
    void PushButtonOkEnd()
    {

        UserParam user_param = GameSystem.instance.data_system.user_param;

        // Only a paid gem count strictly above 1 leads to "OK": for example, pay_gem 2 gives "OK",
        // while 1 or 0 gives "Shop".
        if (user_param.pay_gem > 1)
        {
            menu_base_.NextState("OK");
        }
        else
        {
            menu_base_.NextState("Shop");
        }
    }
    // 戻る.
    void PushButtonNgEnd()
    {
        // The cancel path always returns to the previous menu state, whatever the gem count.
        menu_base_.NextState("Back");
    }

}
