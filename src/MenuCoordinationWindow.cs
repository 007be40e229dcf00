/*
 * Drives the menu coordination popup. Its buttons hand state names to the parent
 * ComprehensiveMenu's state machine, and other entries forward to the parent or open web views.
 * The Jam entry asks for confirmation, then a coroutine opens the external app by URL scheme and
 * waits up to five seconds. Application pause or focus events mark the app as opened; if none
 * arrive and more than three real seconds have passed, the store page opens instead. While a popup
 * or child window is up, the button colliders and the parent's back button stay disabled until the
 * flow ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuCoordinationWindow : PopupBase
{
	//menuの大本
	private ComprehensiveMenu	window_;
	private GameSystem game_system_;
	private WebViewSystem web_view_;

	[SerializeField]
	private List<MenuCoordinationButton> button_list_ = new List<MenuCoordinationButton>();
	[SerializeField]
	private MenuPrefabBase menu_base_;

	private PopupSystem			popup_system_;
	private PopupParam			popup_param_;
	private bool				is_time_out_;
	private float				timer_;
	private bool 				open_jam_;

	public void Start()
	{
		this.game_system_ = GameSystem.instance;
		this.web_view_ = this.game_system_.web_view_system;
		//親から大本取ってくる
		this.window_ = this.transform.parent.GetComponent<ComprehensiveMenu>();
		foreach (MenuCoordinationButton button in this.button_list_)
		{
			button.call_back_ = ButtonCallBack;
		}
	}

	/// <summary>
	/// Left empty so that the base Awake does not run for this popup.
	/// </summary>
	public override void Awake()
	{
	}

	private void OnEnable()
	{
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = Vector3.one;
	}

	//お知らせボタンを押した時
	public void PushInformation()
	{
		Utility.OpenInformationWebView();
	}

	//Jamボタンを押した時
	public void PushJamButton()
	{
		// Input is locked before the popup opens. Both answers re-enable it; the OK path does so
		// only after the coroutine finishes.
		this.SetButtonActive(false);
		window_.SetBackButtonActive(false);
		this.popup_system_ = GameSystem.instance.popup_system;
		this.popup_param_ = new PopupParam();
		this.popup_param_.popup_mode_ = PopupMode.Select;
		this.popup_param_.header_text_key_ = "menu_jam_popup_title";
		this.popup_param_.popup_text_key_ = "menu_jam_popup_text";
		this.popup_param_.ok_call_back_ = delegate() {
			StartCoroutine(CallOpenJam());
		};
		this.popup_param_.no_call_back_ = delegate() {
			SetButtonActive(true);
			window_.SetBackButtonActive(true);
			popup_system_.Close();
		};
		this.popup_system_.param_ = popup_param_;
		this.popup_system_.OpenWindow();
	}

	//ヘルプボタンを押した時
	public void PushHelpButton()
	{
		this.web_view_.url_ = Utility.MakeWebViewURL("help/list/");
		this.web_view_.Open(true);
	}

	private IEnumerator CallOpenJam()
	{
		//ポップアップ閉じる
		this.popup_system_.Close();

		string jam_url = string.Format("com.calrefen.jam://");
		//チェック処理
		this.is_time_out_ = false;		
		// Cleared here because the pause and focus handlers set it at any time, including while
		// the confirmation popup was shown.
		this.open_jam_ = false;
		this.timer_ = 5.0f;
		Application.OpenURL(jam_url);
		float now_time = Time.realtimeSinceStartup;

		while(true)
		{
			//タイマーが0以下 or Jamを開いたら終了
			this.timer_ -= Time.unscaledDeltaTime;
			// One more frame is yielded before leaving; after a return from the launched app the
			// elapsed time below is not judged.
			if(timer_ <= 0.0f || open_jam_)
			{
				yield return null;
				break;
			}
			yield return null;
		}

		//TimeOutしたか
		if(!open_jam_ && (now_time - Time.realtimeSinceStartup) < -3.0f)
		{
			//Timeoutされた
			this.is_time_out_ = true;
		}
		else
		{
			//まだ大丈夫
			this.is_time_out_ = false;
		}

		//インストールされているかどうか
		if(this.is_time_out_)
		{
			//Timeout
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.calrefen.jam");
			is_time_out_ = false;
			open_jam_ = false;
		}
		SetButtonActive(true);
		window_.SetBackButtonActive(true);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		open_jam_ = true;
	}

	void OnApplicationFocus(bool pauseStatus)
	{
		// The parameter is ignored, so any focus change, gained or lost, counts as the app having
		// been opened.
		open_jam_ = true;
	}

	//プロフィールボタン
	public void PushProfileButton()
	{
		this.window_.PushProfileButton(CloseProfileCallBack);
		this.SetButtonActive(false);
	}

	public void CloseProfileCallBack()
	{
		this.SetButtonActive(true);
		GameSystem.instance.button_system.state = ButtonState.Popup;
	}

	public void PushOfficialInfoButton()
	{
		this.window_.PushOfficialInfoButton();
	}

	public void PushInheritanceButton()
	{
		this.window_.PushInheritanceButton();
	}
	
	public void PushOptionButton()
	{
		this.window_.PushOptionButton();
	}

	public void PushOther()
	{
		this.window_.PushOtherButton();
	}

	private void ButtonCallBack(string state)
	{
		// Buttons report a state name, which goes to the parent's menu base rather than to the
		// menu_base_ field that PushTitleButton uses.
		window_.menu_base_.NextState(state);
	}

	private void PushTitleButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
		menu_base_.NextState("Init");
	}

	private void SetButtonActive(bool active)
	{
		foreach (MenuCoordinationButton button in button_list_)
		{
			button.GetComponent<BoxCollider>().enabled = active;
		}
	}
}
