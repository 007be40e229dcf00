/*
 * A popup that serves both inheritance registration and inheritance itself by reusing the same
 * labels and buttons. OpenEntry and OpenInherit set the localization keys and the method names the
 * two buttons call, then open the popup. The entry and inherit coroutines start the matching
 * InheritSystem call and poll is_end each frame. Only the inherit path reports is_inherit through
 * end_call_back_.
 */
using UnityEngine;
using System.Collections;

public class InheritancePopup : PopupBase {
	[SerializeField]
	protected MenuPrefabBase _menu_base;

	private GameSystem game_system_ = null;
	private System.Action<bool> end_call_back_ = null;
	private WebViewSystem web_view_ = null;
	private AssetsDataLoad assets_data_load_ = null;

	[SerializeField]
	private LocalizeUILabel _button_localize_inherit;
	[SerializeField]
	private LocalizeUILabel _button_localize_help;
	[SerializeField]
	private LocalizeUILabel _localize_help;
	[SerializeField]
	private LocalizeUILabel _localize_title;
	/// <summary>
	/// 継承サーバー通信終了時のコールバック
	/// </summary>
	public WindowCallBack close_call_back_ = null;

	[SerializeField]
	private Common.UI.ButtonObj _button_inherit;
	[SerializeField]
	private Common.UI.ButtonObj _button_help;

	public System.Action<bool> end_call_back { set { end_call_back_ = value; } }


	/// <summary>
	/// The cached systems are filled only here, so PushEntry, PushInherit or PushHelp called before
	/// Start would find them null.
	/// </summary>
	void Start() {
		web_view_ = GameSystem.instance.web_view_system;
		assets_data_load_ = GameSystem.instance.assets_data_load;
		game_system_ = GameSystem.instance;
	}

	public void PushEntry() {
		StartCoroutine( entryCoroutine() );
	}

	private IEnumerator entryCoroutine() {
		InheritSystem inherit_system = game_system_.inherit_system;
		inherit_system.entry();
		while( true ) {
			if( inherit_system.is_end == true ) {
				break;
			}
			yield return null;
		}

		// One extra frame passes after is_end before the coroutine finishes.
		yield return null;
	}

	public void PushInherit() {
		StartCoroutine( inheritCoroutine() );
	}

	private IEnumerator inheritCoroutine() {
		InheritSystem inherit_system = game_system_.inherit_system;
		inherit_system.inherit();
		while( true ) {
			if( inherit_system.is_end == true ) {
				break;
			}
			yield return null;
		}

		yield return null;
		// Receives the inherit system's is_inherit result once the call ends; nothing is reported
		// when no callback is set.
		if( end_call_back_ != null ) {
			end_call_back_( inherit_system.is_inherit );
		}
	}

	//戻るボタンイベント
	protected override void OnBackKey() {
		PushBackButton();
	}

	//ヘルプボタンイベント
	public void PushHelp() {
		string url = "webview/ja/help/detail/?detail_id=99";
		// The relative help path is appended to the loader's resource path to form the page the
		// web view opens.
		web_view_.url_ = assets_data_load_.getResourcePath() + url;
		web_view_.Open( true );
		return;
	}

	//戻るボタンイベント
	private void PushBackButton() {
		game_system_.sound_ctrl.PlaySE( "se_co_0003" );
		Close();
	}

	public void OpenEntry() {
		Debug.Log( GetType().ToString() + ".OpenEntry()" );

		_button_localize_inherit.Key = "menu_inheriting_Registration";
		_button_localize_help.Key = "menu_inheriting_help";
		_localize_help.Key = "menu_inheriting_popup_text";
		_localize_title.Key = "menu_inheriting_popup_title";

		// function_name picks which of this popup's methods the button calls, so the same button
		// runs PushEntry here and PushInherit after OpenInherit.
		_button_inherit.function_name = "PushEntry";
		_button_help.function_name = "PushHelp";

		Open();
	}

	public void OpenInherit() {
		Debug.Log( GetType().ToString() + ".OpenInherit()" );

		_button_localize_inherit.Key = "common_inherit_ok";
		_button_localize_help.Key = "menu_inheriting_help";
		_localize_help.Key = "common_inherit_popup_help";
		_localize_title.Key = "common_inherit_popup_title";

		_button_inherit.function_name = "PushInherit";
		_button_help.function_name = "PushHelp";

		Open();
	}
}
