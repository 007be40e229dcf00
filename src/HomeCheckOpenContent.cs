/*
 * Announces newly opened content in a fixed chain: arena, then speedrun, then symbol. Each step
 * shows a popup only when content_open_status at its index is 1 and content_end_popup_flag there
 * is still false, and otherwise passes to the next. Closing the arena and symbol popups first
 * reports to the server, while speedrun is only marked locally. open_popup_ records whether the
 * flags changed, so EndCheckOpenContent saves user data and waits for the save before NextState.
 * The newbie tutorial skips straight to the end.
 */
using UnityEngine;
using System.Collections;

public class HomeCheckOpenContent : MenuPrefabBase {
    UserParam user_ = null;
    PopupSystem popup_system_ = null;

    bool open_popup_ = false;
    PopupParam popup_param_ = new PopupParam ();

    // Use this for initialization
    void Awake () {
        user_ = GameSystem.instance.data_system.user_param;
        popup_system_ = GameSystem.instance.popup_system;
    }

    void OnSpawned () {
        if (!GameSystem.instance.tutorial_system.is_newbie_tutorial) {
            CheckArena ();
        } else {
            EndCheckOpenContent ();
        }
    }

    void CheckArena () {
        // An empty flag list is filled with three false entries, one per index checked below, and
        // counts as a change so it gets saved.
        if (user_.content_end_popup_flag.Count == 0) {
            for (int i = 0; i < 3; i++) {
                user_.content_end_popup_flag.Add(false);
            }
            open_popup_ = true;
        }

        if (user_.content_open_status [0] == 1 && !user_.content_end_popup_flag [0]) {
            popup_param_ = new PopupParam ();
            popup_param_.popup_mode_ = PopupMode.Normal;
            popup_param_.header_fixed_text_ = "アリーナ開放";
            popup_param_.popup_fixed_text_ = "アリーナが開放されました！";
            popup_param_.ok_call_back_ = () => {
                ArenaPopupClose ();
            };
            popup_system_.param_ = popup_param_;
            popup_system_.OpenWindow ();
        } else {
            CheckSpeedrun ();
        }
    }

    void ArenaPopupClose () {
        StartCoroutine (ArenaAPI ());
    }

    /// <summary>
    /// Waits for the arena flag update to finish before marking index 0 and closing the popup,
    /// whose close callback continues with CheckSpeedrun.
    /// </summary>
    IEnumerator ArenaAPI () {
        updateOpenArenaFlagAPI api = new updateOpenArenaFlagAPI ();
        api.Request ();
        while (true) {
            if (api.is_end) {
                break;
            }
            yield return null;
        }
        open_popup_ = true;
        user_.content_end_popup_flag [0] = true;
        popup_system_.Close (CheckSpeedrun);
    }

    void CheckSpeedrun () {
        if (user_.content_open_status [1] == 1 && !user_.content_end_popup_flag [1]) {
            popup_param_ = new PopupParam ();
            popup_param_.popup_mode_ = PopupMode.Normal;
            popup_param_.header_fixed_text_ = "追憶の回廊開放";
            popup_param_.popup_fixed_text_ = "追憶の回廊が開放されました！";
            popup_param_.ok_call_back_ = () => {
                SpeedrunPopupClose ();
            };
            popup_system_.param_ = popup_param_;
            popup_system_.OpenWindow ();
        } else {
            CheckSymbol ();
        }
    }

    /// <summary>
    /// No request here; index 1 is only marked locally before closing.
    /// </summary>
    void SpeedrunPopupClose () {
        open_popup_ = true;
        user_.content_end_popup_flag [1] = true;
        popup_system_.Close (CheckSymbol);
    }

    void CheckSymbol () {
        if (user_.content_open_status [2] == 1 && !user_.content_end_popup_flag [2]) {
            popup_param_ = new PopupParam ();
            popup_param_.popup_mode_ = PopupMode.Normal;
            popup_param_.header_fixed_text_ = "紋章機能開放";
            popup_param_.popup_fixed_text_ = "紋章機能が開放されました！\n" +
                "強化ミッションの紋章ミッションに挑戦し\n紋章を手に入れよう！";
            popup_param_.ok_call_back_ = () => {
                SymbolPopupClose ();
            };
            popup_system_.param_ = popup_param_;
            popup_system_.OpenWindow ();
        } else {
            EndCheckOpenContent ();
        }
    }

    void SymbolPopupClose() {
        StartCoroutine (SymbolAPI ());
    }

    IEnumerator SymbolAPI () {
        updateOpenSymbolFlagAPI api = new updateOpenSymbolFlagAPI ();
        api.Request ();
        while (true) {
            if (api.is_end) {
                break;
            }
            yield return null;
        }
        open_popup_ = true;
        user_.content_end_popup_flag [2] = true;
        popup_system_.Close (EndCheckOpenContent);
    }

    /// <summary>
    /// With no change nothing is saved, but NextState still waits one frame.
    /// </summary>
    void EndCheckOpenContent () {
        if (open_popup_) {
            GameSystem.instance.data_system.SaveParam();
            StartCoroutine (WaitSave ());
        } else {
            StartCoroutine (WaitEnd ());
        }
    }

    /// <summary>
    /// Polls data_system.is_end each frame after SaveParam.
    /// </summary>
    IEnumerator WaitSave () {
        DataSystem system = GameSystem.instance.data_system;
        while (true) {
            if(system.is_end) {
                break;
            }
            yield return null;
        }

        NextState ();
    }

    IEnumerator WaitEnd () {
        yield return null;

        NextState ();
    }
}
