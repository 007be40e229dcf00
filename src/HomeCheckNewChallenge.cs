/*
 * Shows a challenge notice popup when the launcher entry at index 6 has pop_up_flag 1 and, on OK,
 * closes it and moves on with "Yes"; otherwise, and always in the newbie tutorial, it moves
 * straight to the next state.
 */
using UnityEngine;
using WebClient.Struct;

public class HomeCheckNewChallenge : MenuPrefabBase {
	PopupSystem popup_system_ = null;

	void Start () {
		popup_system_ = GameSystem.instance.popup_system;

		var menu_system = GameSystem.instance.data_system.menu_system;

		if (GameSystem.instance.tutorial_system.is_newbie_tutorial) {
			NextState();
		} else if (menu_system.launcher_info [6].pop_up_flag == 1) {

			OpenWindow ();
		} else {
			NextState ();
		}
	}

	void OpenWindow () {
		var param = new PopupParam ();
		param.popup_mode_ = PopupMode.Normal;
		param.header_text_key_ = "check_challenge";
		param.popup_text_key_ = "check_challenge_text";
		param.ok_call_back_ = () => {
			YesPush ();
		};
		popup_system_.param_ = param;
		popup_system_.OpenWindow ();
	}

	void YesPush () {
		popup_system_.Close ();
		NextState ("Yes");
	}
}
