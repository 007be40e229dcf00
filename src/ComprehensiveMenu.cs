/*
 * A top-level menu screen that stays hidden until its background texture has loaded. Start
 * collapses the screen, and the fade's end action starts the background load. LoadBGCallBack then
 * spawns the root menu and name board from the "Menu" pool and pushes PushBackButton onto the
 * back-key stack. Popup buttons share one gray curtain and record the opened popup in
 * last_gray_curtain_caller_ so that close handlers can unsubscribe. The "other" submenu swaps out
 * the root menu and redirects back_button_callback_ until it closes.
 */
using UnityEngine;

public class ComprehensiveMenu : MenuPrefabBase
{
	private HomeMain main_;
	/// <summary>
	/// The action the back button currently runs: PushBackButton at the top level and
	/// PushOtherBackButton while the other submenu is open. ComprehensiveMenuOther.OnBackKey
	/// invokes it.
	/// </summary>
	public System.Action back_button_callback_;

	[SerializeField]
	Transform root_menu_prefab_;
	GameObject root_menu_; 

	[SerializeField]
	Transform other_menu_prefab_;
	ComprehensiveMenuOther other_menu_;

	[SerializeField]
	AssetBundleSprite back_ground_sprite_;

	GameSystem game_system_;

	/// <summary>
	/// Set only by LoadBGCallBack. Unity calls OnEnable before Start, so the first enable skips the
	/// re-show sequence and only later re-enables run it.
	/// </summary>
	bool is_start_ = false;

	public MenuPrefabBase menu_base_;

	[SerializeField]
	private Transform name_board_prefab_;

	HomeNameBoard name_board_;

	[SerializeField]
	private Transform inheritance_popup_prefab_;

	InheritancePopup inheritance_popup_;

	[SerializeField]
	private Transform option_popup_prefab_;

	ConfigPopup option_popup_;

	[SerializeField]
	private Transform official_info_prefab_;

	OfficialInformationPopup official_info_popup_;

	// 現在開いているポップアップを示す
	// Common以下の暗幕はこれを参照に開閉されることを想定している
	public GameObject gray_curtain_;
	/// <summary>
	/// The popup opened most recently. PopupCloseCallBack and OptionPopupCloseCallBack read it to
	/// find the WindowLikeUIBase they must unsubscribe from.
	/// </summary>
	public GameObject last_gray_curtain_caller_;

	[SerializeField]
	private Transform profile_window_parent_;

	[SerializeField]
	private Transform profile_window_prefab_;

	PlayerDetailWindow profile_window_;

	/// <summary>
	/// The back key's enabled flag from before this menu forced it on. PushBackButton writes it
	/// back.
	/// </summary>
	bool prev_backkey_state_;

	BoxCollider back_button_collider_;

	/// <summary>
	/// Looks up the scene object named "HomeMain" on first access and caches it in main_.
	/// </summary>
	private HomeMain main {
		get {
			if (main_ == null) {
				main_ = GameObject.Find("HomeMain").GetComponent<HomeMain>();
			}
			return main_;
		}
	}

	// Use this for initialization
	public void Start ()
	{
		// A Y scale of zero keeps the menu invisible while the fade and background load run.
		// LoadBGCallBack restores the full scale.
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);

		game_system_ = GameSystem.instance;

		// 暗幕を消しておく
		gray_curtain_.SetActive(false);

		// GUIの背景部分を更新する
		Fade.instance.end_action = () => {
			// The background load runs only when the fade's end action fires. LoadBGCallBack is
			// passed as its completion callback and does the rest of the setup.
			back_ground_sprite_.LoadTexture("AssetBundle/BackGround/Menu/", "bg_2d_010001", "bg_2d_010001", true,LoadBGCallBack);
		};

		Fade.instance.fade_out( 0);
		Fade.instance.WaitAndExecution();
		// Buttons stay off while the fade and load are in progress. LoadBGCallBack switches them
		// to Popup.
		game_system_.button_system.state = ButtonState.Off;
	}

	/// <summary>
	/// Completes the first-time setup once the background is ready. It spawns the pooled menu
	/// objects, enables buttons in Popup mode and registers the back-key handler.
	/// </summary>
	void  LoadBGCallBack()
	{ 
		transform.localScale = Vector3.one;

		is_start_ = true;

		var root_menu = game_system_.pool_system.Spawn( "Menu", root_menu_prefab_, Vector3.zero, Quaternion.identity, transform);
		root_menu.localPosition = Vector3.zero;
		root_menu.localScale = Vector3.one;
		root_menu_ = root_menu.gameObject;

		var name_board = game_system_.pool_system.Spawn( "Menu", name_board_prefab_, Vector3.zero, Quaternion.identity, transform);
		// The board is placed under the top-left anchor and its local position is zeroed there, so
		// it sits on that anchor. Reassigning Transform.parent afterwards keeps the world
		// position, so the board stays on the anchor.
		name_board.parent = main.prefab_manager_.GetAnchor(Anchor.TopLeft);
		name_board.localPosition = Vector3.zero;
		name_board.localScale = Vector3.one;

		// このクラスのgameObjectの子化してimeraNameBoardがマスクの対象にするため後で親を変更する
		name_board.parent = transform;

		// The first BoxCollider under the name board is treated as the back button.
		// SetBackButtonActive toggles it.
		back_button_collider_ = name_board.GetComponentInChildren<BoxCollider>();
		name_board_ = name_board.GetComponent<HomeNameBoard>();
		name_board_.SetNameText("total_menu");
		name_board_.SetButtonGroup(ButtonState.Popup);

		game_system_.button_system.state = ButtonState.Popup;

		this.back_button_callback_ = PushBackButton;

		Fade.instance.fade_in( 0);

		prev_backkey_state_ = game_system_.button_system.back_key.enabled;
		game_system_.button_system.back_key.enabled = true;
		// This pushes a handler onto the back-key stack. PushBackButton pops it again.
		game_system_.button_system.back_key.Push(PushBackButton);
	}
	
	void  OnEnable ()
	{
		// On later enables, this repeats LoadBGCallBack's reveal steps behind a fade without
		// spawning anything again, reusing name_board_.
		if(is_start_)
		{
			Fade.instance.end_action = () => {
				transform.localScale = Vector3.one;

				name_board_.gameObject.SetActive(true);

				Fade.instance.fade_in( 0);
				game_system_.button_system.state = ButtonState.Popup;

				prev_backkey_state_ = game_system_.button_system.back_key.enabled;
				game_system_.button_system.back_key.enabled = true;
				game_system_.button_system.back_key.Push(PushBackButton);
			};

			Fade.instance.fade_out( 0);
			Fade.instance.WaitAndExecution();

			game_system_.button_system.state = ButtonState.Off;

		}
	}

	/// <summary>
	/// Hides the menu behind a fade and, once the fade ends, hands control to the "Back" state of
	/// menu_base_. The button state, the back-key flag and the stack pop are restored immediately,
	/// before the fade finishes.
	/// </summary>
	public void PushBackButton()
	{
		Fade.instance.end_action = () => {
			transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);

			name_board_.gameObject.SetActive(false);

			Fade.instance.fade_in( 0);
			BackButtonCallBack();
		};

		Fade.instance.fade_out( 0);
		Fade.instance.WaitAndExecution();

		game_system_.button_system.state = ButtonState.Normal;
		game_system_.button_system.back_key.enabled = prev_backkey_state_;
		game_system_.button_system.back_key.Pop();
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
	}

	public void PushProfileButton(System.Action call_back_)
	{
		// A new window is spawned from the pool on every call, under profile_window_parent_, with
		// panel depth 300. ProfileCloseCallBack despawns it.
		var profile_window = game_system_.pool_system.Spawn( "Menu", profile_window_prefab_, Vector3.zero, Quaternion.identity, profile_window_parent_);
		profile_window.localPosition = Vector3.zero;
		profile_window.localScale = Vector3.one;
		profile_window.GetComponent<UIPanel>().depth = 300;
		profile_window_ = profile_window.GetComponent<PlayerDetailWindow>();

		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006");
		profile_window_.Open(call_back_, GameSystem.instance.data_system.user_param.friend_id);
		profile_window_.end_call_back_ += ProfileCloseCallBack;
		// When the profile window reports a new name, SetName passes it on to the home status bar.
		profile_window_.new_name_call_back_ = SetName;

		// The back key stays disabled while the profile window is open, and ProfileCloseCallBack
		// enables it again.
		game_system_.button_system.back_key.enabled = false;
	}

	public void SetName(string name)
	{
		main_.home_ui_manager.home_status_bar_.SetName(name);
	}

	void ProfileCloseCallBack()
	{
		game_system_.pool_system.Despawn("Menu", profile_window_.transform, 0f);
		game_system_.button_system.back_key.enabled = true;
	}

	void BackButtonCallBack()
	{
		menu_base_.NextState ("Back");
	}

	#region ポップアップコール

	public void PushInheritanceButton()
	{
		// The shared curtain is moved under the root menu before it is shown. Each popup button
		// repeats this step.
		gray_curtain_.transform.parent = root_menu_.transform;

		gray_curtain_.SetActive(true);

		// 生成する
		if(inheritance_popup_ == null)
		{
			var tmp_popup_obj_ = game_system_.pool_system.Spawn( "Menu", inheritance_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
			// The popup is spawned collapsed, with a Y scale of 0. It is created only on the first
			// press and reused after that.
			tmp_popup_obj_.localScale = new Vector3(1, 0, 1);
			tmp_popup_obj_.localPosition = Vector3.zero;
			inheritance_popup_ = tmp_popup_obj_.GetComponent<InheritancePopup>();
		}

		last_gray_curtain_caller_ = inheritance_popup_.gameObject;

		inheritance_popup_.close_callback += PopupCloseCallBack;
		inheritance_popup_.OpenEntry();
	}

	// このクラス内に作った各ウィンドウ共通のメソッド
	public void PopupCloseCallBack()
	{
		// This works only if last_gray_curtain_caller_ still refers to the popup that was opened.
		// The handler removes itself, so each open leaves one subscription at most.
		last_gray_curtain_caller_.GetComponent<WindowLikeUIBase>().close_callback -= PopupCloseCallBack;
		gray_curtain_.SetActive(false);
	}	

	public void PushOptionButton()
	{
		gray_curtain_.transform.parent = root_menu_.transform;

		gray_curtain_.SetActive(true);

		// 生成する
		if(option_popup_ == null)
		{
			// Unlike the other popups, the option popup is spawned under this menu's parent rather
			// than under the menu itself.
			var tmp_popup_obj_ = game_system_.pool_system.Spawn( "Menu", option_popup_prefab_, Vector3.zero, Quaternion.identity, transform.parent);
			tmp_popup_obj_.localScale = new Vector3(1, 0, 1);
			tmp_popup_obj_.localPosition = Vector3.zero;
			option_popup_ = tmp_popup_obj_.GetComponent<ConfigPopup>();
		}

		last_gray_curtain_caller_ = option_popup_.gameObject;

		option_popup_.close_callback += OptionPopupCloseCallBack;
		option_popup_.Open();
	}

	public void OptionPopupCloseCallBack()
	{
		// Same as PopupCloseCallBack, but it removes the handler that PushOptionButton subscribed.
		last_gray_curtain_caller_.GetComponent<WindowLikeUIBase>().close_callback -= OptionPopupCloseCallBack;
		gray_curtain_.SetActive(false);
	}

	public void PushOfficialInfoButton()
	{
		gray_curtain_.transform.parent = root_menu_.transform;

		gray_curtain_.SetActive(true);

		// 生成する
		if(official_info_popup_ == null)
		{
			var tmp_popup_obj_ = game_system_.pool_system.Spawn( "Menu", official_info_prefab_, Vector3.zero, Quaternion.identity, transform);
			tmp_popup_obj_.localPosition = Vector3.zero;
			tmp_popup_obj_.localScale = new Vector3(1, 0, 1);
			official_info_popup_ = tmp_popup_obj_.GetComponent<OfficialInformationPopup>();
		}

		last_gray_curtain_caller_ = official_info_popup_.gameObject;
		// The popup is activated explicitly before Open, and only then is the close handler
		// subscribed.
		official_info_popup_.gameObject.SetActive(true);
		official_info_popup_.Open();

		official_info_popup_.close_callback += PopupCloseCallBack;
	}
	#endregion
	/// <summary>
	/// Hides the root menu, opens the other submenu (spawned on first use), relabels the name board
	/// and sends the back button to PushOtherBackButton.
	/// </summary>
	public void PushOtherButton()
	{
		// 初回のみ呼ばれる
		if(other_menu_ == null)
		{
			var tmp_other_menu_obj_ = game_system_.pool_system.Spawn( "Menu", other_menu_prefab_, Vector3.zero, Quaternion.identity, transform);
			tmp_other_menu_obj_.localPosition = Vector3.zero;
			tmp_other_menu_obj_.localScale = new Vector3(1, 0, 1);
			other_menu_ = tmp_other_menu_obj_.GetComponent<ComprehensiveMenuOther>();
		}

		root_menu_.SetActive(false);

		name_board_.SetNameText("other");
			
		other_menu_.GetComponent<ComprehensiveMenuOther>().Open();

		this.back_button_callback_ = PushOtherBackButton;
	}

	void PushOtherBackButton()
	{
		// The relabel and sound happen at once. The root menu and the top-level back action are
		// restored only when Close finishes.
		if(other_menu_ != null)
		{
			other_menu_.Close (()=>{

				root_menu_.SetActive (true);
				back_button_callback_ = PushBackButton;

			});
		}

		name_board_.SetNameText("total_menu");
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
	}

	public void SetBackButtonActive(bool active)
	{
		// ComprehensiveMenuOther calls this with false while a confirmation popup is open and with
		// true when it is declined.
		back_button_collider_.enabled = active;
	}
		
}
