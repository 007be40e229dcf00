/*
 * Asks, with a select popup, whether to return to an interrupted battle. Yes closes the popup and
 * moves to "Yes". No resets the return-mission marker, closes the popup and moves to "No".
 */
using UnityEngine;

public class HomeSelectReturnBattle : MenuPrefabBase {

    PopupSystem popup_system_;
    PopupParam popup_param_;

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeSelectReturnBattle() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {

        popup_system_ = GameSystem.instance.popup_system;

        popup_param_ = new PopupParam();

        popup_param_.popup_mode_ = PopupMode.Select;
        popup_param_.header_text_key_ = "return_battle";
        popup_param_.popup_text_key_ = "return_battle_text";
        // Both callbacks are set, so either answer closes the popup and picks the next state.
        popup_param_.ok_call_back_ = () => { YesPush(); };
        popup_param_.no_call_back_ = () => { NoPush(); };

        popup_system_.param_ = popup_param_;

        popup_system_.OpenWindow();
	}

    public void YesPush()
    {
        popup_system_.Close();
        NextState("Yes");
    }

    public void NoPush()
    {
        // Resetting return_mission_ to 0 marks the pending return as declined. The resume classes
        // write the same value after restoring.
        GameSystem.instance.data_system.data_param.return_mission_ = 0;
        popup_system_.Close();
        NextState("No");
    }
}
