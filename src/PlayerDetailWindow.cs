using System;
using UnityEngine;

/// <summary>
/// A player's profile (name, rank, introduction, friend code), read from the server by friend
/// code when it opens. For the player's own profile the rename button opens the name popup (made
/// from its template), and a new name goes to new_name_call_back_; a tap on the introduction opens
/// the keyboard, and the text typed is sent to the server and shown once it is taken. Closing
/// calls the Open callback and end_call_back_.
/// </summary>
public class PlayerDetailWindow : PopupBase
{
	[SerializeField]
	private UILabel name_label_;

	[SerializeField]
	private UILabel rank_label_;

	[SerializeField]
	private UILabel intro_label_;

	[SerializeField]
	private UILabel friend_code_label_;

	[SerializeField]
	private Common.UI.ButtonObj close_button_;

	[SerializeField]
	private Common.UI.ButtonObj rename_button_;

	[SerializeField]
	private Common.UI.ButtonObj intro_button_;

	[SerializeField]
	private NativeKeyboard intro_keyboard_;

	/// <summary>
	/// The rename popup's template; the popup opens when it is spawned.
	/// </summary>
	[SerializeField]
	private EnterNamePopup name_popup_;

	private EnterNamePopup name_popup_instance_;

	/// <summary>
	/// Runs when the window has closed.
	/// </summary>
	public Action end_call_back_;

	/// <summary>
	/// Receives a new name of the player.
	/// </summary>
	public Action<string> new_name_call_back_;

	private Action on_closed_;
	private string friend_code_ = string.Empty;
	private WebClient.Struct.UserInfo user_info_;

	public string friend_code { get { return friend_code_; } }
	public WebClient.Struct.UserInfo user_info { get { return user_info_; } }

	/// <summary>
	/// True when the window shows the player's own profile.
	/// </summary>
	public bool is_self
	{
		get { return friend_code_ == GameSystem.instance.data_system.user_param.friend_id; }
	}

	public override void Awake()
	{
		base.Awake();
		WireButton(close_button_, "PushCloseButton");
		WireButton(rename_button_, "PushRenameButton");
		WireButton(intro_button_, "PushIntroButton");
		if (intro_keyboard_ != null) intro_keyboard_.on_end_input_ += OnIntroTyped;
	}

	/// <summary>
	/// Opens the profile of friend_code; on_closed runs once the window has closed.
	/// </summary>
	public void Open(Action on_closed, string friend_code)
	{
		on_closed_ = on_closed;
		friend_code_ = friend_code ?? string.Empty;
		user_info_ = null;

		if (friend_code_label_ != null) friend_code_label_.text = friend_code_;
		if (rename_button_ != null) rename_button_.gameObject.SetActive(is_self);
		if (intro_button_ != null) intro_button_.gameObject.SetActive(is_self);
		if (is_self)
		{
			UserParam user_param = GameSystem.instance.data_system.user_param;
			SetTexts(user_param.user_name, user_param.level, string.Empty);
		}

		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		base.Open();
		Request();
	}

	private void Request()
	{
		GameSystem game_system = GameSystem.instance;
		var api = new getUserInfoAPI();
		api.call_back_ = OnUserInfo;
		api.on_end += game_system.loading.end;
		game_system.loading.play();
		api.Request(friend_code_);
	}

	private void OnUserInfo(WebClient.API.user.getUserInfoResponse response)
	{
		user_info_ = response.user_info;
		if (user_info_ == null) return;
		SetTexts(user_info_.name, user_info_.level, user_info_.intro);
	}

	private void SetTexts(string name, int level, string intro)
	{
		if (name_label_ != null) name_label_.text = name;
		if (rank_label_ != null) rank_label_.text = "RANK " + level;
		if (intro_label_ != null && intro != null) intro_label_.text = intro;
	}

	public void PushRenameButton()
	{
		if (!is_self || name_popup_ == null) return;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		DespawnNamePopup();
		Transform spawned = GameSystem.instance.pool_system.Spawn("Menu", name_popup_.transform, Vector3.zero, Quaternion.identity, transform);
		spawned.localPosition = Vector3.zero;
		name_popup_instance_ = spawned.GetComponent<EnterNamePopup>();
		name_popup_instance_.new_name_call_back_ = OnRenamed;
	}

	private void DespawnNamePopup()
	{
		if (name_popup_instance_ == null) return;
		GameSystem.instance.pool_system.Despawn("Menu", name_popup_instance_.transform);
		name_popup_instance_ = null;
	}

	/// <summary>
	/// Opens the keyboard on the player's introduction.
	/// </summary>
	public void PushIntroButton()
	{
		if (!is_self || intro_keyboard_ == null) return;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		intro_keyboard_.BeginInput(intro_label_ != null ? intro_label_.text : string.Empty);
	}

	/// <summary>
	/// A changed introduction goes to the server; the label and the profile show it once the
	/// server has taken it (a refusal leaves the old one).
	/// </summary>
	private void OnIntroTyped(string text)
	{
		string current = user_info_ != null ? user_info_.intro : (intro_label_ != null ? intro_label_.text : string.Empty);
		if (!is_self || text == null || text == current) return;
		GameSystem game_system = GameSystem.instance;
		ButtonState origin_state = game_system.button_system.state;
		var api = new setUserIntroduceAPI();
		api.on_end += game_system.loading.end;
		api.on_end += () => game_system.button_system.state = origin_state;
		api.on_succeeded += (response) =>
		{
			if (user_info_ != null) user_info_.intro = text;
			if (intro_label_ != null) intro_label_.text = text;
		};
		game_system.loading.play();
		game_system.button_system.state = ButtonState.Off;
		api.Request(text);
	}

	private void OnRenamed(string new_name)
	{
		if (name_label_ != null) name_label_.text = new_name;
		if (new_name_call_back_ != null) new_name_call_back_(new_name);
	}

	public void PushCloseButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
		Close(() =>
		{
			Action on_closed = on_closed_;
			on_closed_ = null;
			if (on_closed != null) on_closed();
			if (end_call_back_ != null) end_call_back_();
		});
	}

	protected override void OnBackKey()
	{
		PushCloseButton();
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();
		DespawnNamePopup();
		// Owners add their close handlers on every open.
		end_call_back_ = null;
		new_name_call_back_ = null;
	}
}
