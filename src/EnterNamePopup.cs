/*
 * Name-change popup that opens with the current user name and enables decide only for a changed,
 * non-blank name. Decide closes the popup and sends a rename request. On success the name is
 * stored, reported through new_name_call_back_ and saved, and a result popup is shown before the
 * menu moves on. On failure this popup reopens. Cancel and the back key close it and move the menu
 * on directly.
 */
using System.Collections;
using UnityEngine;
using Common.UI;
using System;

public class EnterNamePopup : PopupBase
{
	public const string kBackMessageToLuaOnClose = "ChangeNamePopupClosed";

	public Action<string> new_name_call_back_;

	[SerializeField] UILabel input_label_;
	[SerializeField] MenuPrefabBase menu_base_;
	[SerializeField] NativeKeyboard keyboard_;
	[SerializeField] ButtonObj decide_button_;
	[SerializeField] string header_key_popup_result;
	[SerializeField] string message_key_on_updated;

	UIWidget decide_button_widget_;

	protected override void OnSpawned()
	{
		base.OnSpawned();
		input_label_.text = current_user_name_;
		decide_button_widget_ = decide_button_.GetComponent<UIWidget>();

		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		Open();
	}

	// Its buttons are in the Normal group (decide is set Normal or Off in LateUpdate), so the
	// popup takes input in that state once open.
	protected override ButtonState state_on_completely_opened { get { return ButtonState.Normal; } }

	void LateUpdate()
	{
		// Compares the raw text with the current name but checks blankness after Trim: "  " gives
		// length 0 and stays off, while a name differing only by trailing spaces is allowed.
		bool is_enabled = input_label_.text != current_user_name_ && input_label_.text.Trim().Length > 0;
		decide_button_.state = is_enabled ? ButtonState.Normal : ButtonState.Off;
		decide_button_widget_.color = is_enabled ? Color.white : Color.gray;
	}

	void PushCancel()
	{
		Close(SendNextState);
	}

	void PushDecide()
	{
		Close(RunRenameCommunication);
	}

	void RunRenameCommunication()
	{
		var button_system = game_system.button_system;
		// The name is captured before the request so the success handler saves what was sent, not
		// later label text.
		var new_name = input_label_.text;
		// The button state from before the request is restored when on_end fires.
		var origin_state = button_system.state;

		var api = new renameAPI();
		api.on_end += game_system.loading.end;
		api.on_end += () => {
			button_system.state = origin_state;
		};
		api.on_succeeded += (response) => {
			OnRenameSucceeded(response, new_name);
		};
		api.on_failed += OnRenameFailed;
		
		game_system.loading.play();
		// Buttons stay off while the request is in flight.
		button_system.state = ButtonState.Off;
		api.Request(new_name);
	}

	void OnRenameSucceeded(WebClient.API.user.renameResponse response, string new_name)
	{
		data_system.user_param.user_name = new_name;
		// Invoked without a null check, so new_name_call_back_ must be set before a rename
		// succeeds.
		new_name_call_back_(new_name);
		data_system.SaveParam();

		StartCoroutine(ShowResultPopup(true, message_key_on_updated));
	}

	void OnRenameFailed(WebClient.API.ErrorClass error_info)
	{
		Open();
	}

	IEnumerator ShowResultPopup(bool is_succeeded, string message_key)
	{
		var popup_system = game_system.popup_system;
		var popup_closed = false;
		var param = new PopupParam();
		param.popup_mode_ = PopupMode.Normal;
		param.header_text_key_ = header_key_popup_result;
		param.popup_text_key_ = message_key;
		param.ok_call_back_ = popup_system.Close;
		param.end_animation_call_back_ = () => {
			popup_closed = true;
		};
		popup_system.param_ = param;
		popup_system.OpenWindow();
		while (!popup_closed) yield return null;

		// Success moves the menu on; otherwise this popup reopens for another try.
		if (is_succeeded) SendNextState();
		else Open();
	}

	protected override void OnBackKey()
	{
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003", false );
		PushCancel();
	}

	void SendNextState()
	{
		menu_base_.NextState(kBackMessageToLuaOnClose);
	}

	DataSystem data_system { get { return game_system.data_system; } }
	string current_user_name_ { get { return data_system.user_param.user_name; } }
}
