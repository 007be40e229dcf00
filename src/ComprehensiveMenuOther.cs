/*
 * The secondary page of the menu, spawned as a child of ComprehensiveMenu, which Start finds
 * through transform.parent. Every listed button forwards its state name to the parent's
 * menu_base_. Cache clearing, full download and returning to title first open a Select popup
 * through one shared PopupParam, with all buttons and the back button disabled. "No" re-enables
 * them. "OK" either changes menu state or runs a coroutine that fades to black, despawns pooled
 * objects and loads another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComprehensiveMenuOther : PopupBase {

	private ComprehensiveMenu window_;
	private GameSystem game_system_;
	private WebViewSystem web_view_;
	private PopupSystem popup_system_;
	private PopupParam popup_param_;

	[SerializeField]
	UILabel game_center_text_;

	[SerializeField]
	List<MenuCoordinationButton> button_list_ = new List<MenuCoordinationButton>();

	// Use this for initialization
	public void Start () {
		game_system_ = GameSystem.instance;

		web_view_ = game_system_.web_view_system;
		popup_system_ = GameSystem.instance.popup_system;

		popup_param_ = new PopupParam();
		// Requires the parent to hold a ComprehensiveMenu. PushOtherButton spawns this object
		// under it.
		window_ = transform.parent.GetComponent<ComprehensiveMenu>();

		// Button全てにコールバックを仕込む
		foreach(var button in button_list_)
		{
			button.call_back_ = ButtonCallBack;
		}
			
		SetGameCenterText();
	}

	#region PopupBase
	/// <summary>
	/// This override has an empty body, so no PopupBase Awake logic runs here.
	/// </summary>
	public override void  Awake ()
	{
	}
	#endregion

	void OnEnable()
	{
		// Each enable resets the scale to one, which undoes the zero Y scale given when
		// PushOtherButton spawns this object.
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.one;
	}

	protected override void  OnBackKey ()
	{
		// Runs whatever the parent currently holds, which is PushOtherBackButton while this page
		// is open.
		window_.back_button_callback_();
	}

	void SetGameCenterText()
	{
		game_center_text_.text = "Google\nPlay";
		// This requires at least three entries in button_list_, because the third one gets this
		// sprite.
		button_list_[2].SetButtonSprite("home_sub_icon_15_b");
	}

	public void PushCacheClear()
	{
		window_.SetBackButtonActive(false);
		SetButtonActive(false);

		// The same PopupParam instance is reused, and each confirmation overwrites the mode, both
		// text keys and both callbacks.
		popup_param_.popup_mode_ = PopupMode.Select;
		popup_param_.header_text_key_ = "clear_cache";
		popup_param_.popup_text_key_ = "menu_cache_clear_popup_text";
		popup_param_.ok_call_back_ = ()=>{
			GameSystem.instance.coroutine_manager.Run(CallCacheClear());
		};
		popup_param_.no_call_back_ = ()=>{
			SetButtonActive(true);
			window_.SetBackButtonActive(true);
			popup_system_.Close();
		};
		popup_system_.param_ = popup_param_;
		popup_system_.OpenWindow();
	}

	/// <summary>
	/// Waits one frame, closes the popup and fades to opaque black. It then polls is_end every
	/// frame, resets buttons to Normal, despawns everything except popups and loads the
	/// "ClearCache" scene one frame later.
	/// </summary>
	IEnumerator CallCacheClear()
	{
		yield return null;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

		popup_system_.Close();

		var fade_ = Fade.instance;
		fade_.fade_out(new Color32(0,0,0,255),0);

		while(fade_.is_end == false)
		{
			yield return null;
		}

		var game_system = GameSystem.instance;
		game_system.button_system.state = ButtonState.Normal;
		game_system.pool_system.DespawnAllWithoutPopup();

		yield return null;
		game_system.scene_ctrl.setScene("ClearCache");
	}

	#region ダウンロード
	void PushDownLoadButton()
	{
		window_.SetBackButtonActive(false);
		SetButtonActive(false);

		popup_param_.popup_mode_ = PopupMode.Select;
		popup_param_.header_text_key_ = "menu_all_download_popup_head";
		popup_param_.popup_text_key_ = "menu_all_download_popup_text";
		popup_param_.ok_call_back_ = ()=>{
			CallResourceDataDownLoad ();};
		popup_param_.no_call_back_ = ()=>{
			SetButtonActive(true);
			window_.SetBackButtonActive(true);
			popup_system_.Close();
		};
		popup_system_.param_ = popup_param_;
		popup_system_.OpenWindow();
	}

	/// <summary>
	/// The same sequence as CallCacheClear, but it ends in the "Loading" scene.
	/// </summary>
	IEnumerator loadAllCoroutine()
	{
		yield return null;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

		popup_system_.Close();

		var fade_ = Fade.instance;
		fade_.fade_out(new Color32(0,0,0,255),0);

		while(fade_.is_end == false)
		{
			yield return null;
		}

		var game_system = GameSystem.instance;
		game_system.button_system.state = ButtonState.Normal;
		game_system.pool_system.DespawnAllWithoutPopup();

		yield return null;
		game_system.scene_ctrl.setScene("Loading");
	}
		
	void CallResourceDataDownLoad()
	{
		popup_system_.Close();
		GameSystem.instance.coroutine_manager.Run(loadAllCoroutine());
			
	}
	#endregion	

	public void PushGameCentor()
	{
		PushGameCenterAndroid ();
	}



	/// <summary>
	/// Builds an Android VIEW intent through JNI, with a URI parsed by android.net.Uri and an
	/// explicit browser class name, and starts it from Unity's current activity.
	/// </summary>
	void PushGameCenterAndroid(){
		AndroidJavaClass jc = new AndroidJavaClass("android.net.Uri");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
		intent.Call<AndroidJavaObject>("setClassName", "com.android.chrome", "com.google.android.apps.chrome.Main");
		intent.Call<AndroidJavaObject>("setData", jc.CallStatic<AndroidJavaObject>("parse", "https://play.google.com/apps?hl=ja"));
		currentActivity.Call ("startActivity", intent);
		intent.Dispose ();
		currentActivity.Dispose ();


	}

	void PushGameCenterIOS()
	{
		string url = string.Format("gamecenter://");
		Application.OpenURL(url);
	}

	public void PushLegal()
	{
		web_view_.url_ =  Utility.MakeWebViewURL("legal/list/");
		web_view_.Open(true);
	}

	/// <summary>
	/// Each button in button_list_ passes its own state string here, and it goes straight to the
	/// parent's state machine.
	/// </summary>
	void ButtonCallBack(string state)
	{
		window_.menu_base_.NextState(state);
	}
		
	void PushTitleButton()
	{
		window_.SetBackButtonActive(false);
		SetButtonActive(false);

		popup_param_.popup_mode_ = PopupMode.Select;
		popup_param_.header_text_key_ = "menu_return_title_popup_head";
		popup_param_.popup_text_key_ = "menu_return_title_popup_text";
		popup_param_.ok_call_back_ = ()=>{CallTitleState();};
		popup_param_.no_call_back_ = ()=>{
			SetButtonActive(true);
			window_.SetBackButtonActive(true);
			popup_system_.Close();
		};
		popup_system_.param_ = popup_param_;
		popup_system_.OpenWindow();
	}

	void CallTitleState()
	{

		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

		popup_system_.Close();

		// Confirming the return to title moves the parent's state machine to "Title".
		window_.menu_base_.NextState("Title");
	}

	void SetButtonActive(bool active)
	{
		foreach (var button in button_list_) {
			// Requires every listed button to carry a BoxCollider, because GetComponent here
			// assumes one.
			button.GetComponent<BoxCollider> ().enabled = active;
		}
	}
}
