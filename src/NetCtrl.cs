/*
 * Tracks two network timeouts, one for resource downloads and one for API calls, and shows a retry
 * popup. The Type value indexes time_out_list_ (RESOURCE 0, API 1): countStart arms a countdown,
 * Update ticks every TimeOut each frame, and isTimeOut reads the flag. OpenRetirePopup opens at
 * most one popup at a time; OKPopup sets is_retry, and ClosePopup, run when the close animation
 * ends, allows the next popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class NetCtrl : MonoBehaviour {
	private const float TIME_OUT_RESOURCE = 30.0f;		// tmpで長めにしておく
	private const float TIME_OUT_API = 30.0f;

	public enum Type{
		RESOURCE = 0,
		API,
	}
	
	bool					is_pop_up_;
	bool					is_retry_;

	[SerializeField]
	PopupSystem				popup_system_;

	List<TimeOut> time_out_list_ = new List<TimeOut>(){
		new TimeOut(),
		new TimeOut()
	};			// タイムアウトの管理用リスト

	/// <summary>
	/// 通信用タイムアウト情報
	/// </summary>
	[System.Serializable]
	public class TimeOut
	{
		public bool is_time_out_;			// タイムアウトの判定
		public bool is_count_;				// カウント中かの判定
		public float time_;					// 残り時間
		public float time_out_ = TIME_OUT_RESOURCE; // タイムアウトの時間を設定

		/// <summary>
		/// 現在通信状況をチェック
		/// </summary>
		public void Update() {
			if( is_count_ == true ){
				// Counts down by frame time; the first frame time_ drops below 0 raises
				// is_time_out_ and stops counting, so the flag stays set until countStart runs
				// again. Example: a 30 s limit at 60 fps runs out after about 1800 frames.
				time_ -= Time.deltaTime;
				if (time_ < 0.0f) {
					is_time_out_ = true;
					is_count_ = false;
				}
			}
		}
		
		/// <summary>
		/// カウント開始
		/// </summary>
		public void countStart() {
			is_count_ = true;
			is_time_out_ = false;
			time_ = time_out_;
		}
	}


	public bool is_pop_up {
		get{
			return is_pop_up_;
		}
	}

	public bool is_retry {
		get{
			return is_retry_;
		}
	}

	// Use this for initialization
	void Awake () {
	}

	void Start() 
	{
		time_out_list_[0].time_out_ = TIME_OUT_RESOURCE;
		time_out_list_[1].time_out_ = TIME_OUT_API;
	}
	void Update() 
	{
		// タイムアウト情報の更新
		foreach(var t in time_out_list_){
			t.Update();
		}
	}

	/// <summary>
	/// タイムアウトしているかの調査
	/// </summary>
	public bool isTimeOut(Type in_type = Type.RESOURCE) {
		bool ret = false;
		// A Type outside the list's range is logged and reported as not timed out.
		if ((int)in_type < time_out_list_.Count) {
			ret = time_out_list_[(int)in_type].is_time_out_;
		}
		else {
			Debug.Log(base.GetType().ToString() + ".countStart Type Error!! " + in_type);
		}
		
		return ret;
	}
	
	/// <summary>
	/// タイムアウト時間のカウント開始
	/// </summary>
	public void countStart(Type in_type = Type.RESOURCE) {
		if ((int)in_type < time_out_list_.Count) {
			time_out_list_[(int)in_type].countStart();
		}
		else {
			Debug.Log(base.GetType().ToString() + ".countStart Type Error!! " + in_type);
		}
	}

	/// <summary>
	/// タイムアウト時間をリセット
	/// </summary>
	public void countReset(Type in_type = Type.RESOURCE) {
		// Restores the full limit for later countStart calls but does not restart or clear a
		// running countdown.
		switch (in_type) {
		case Type.RESOURCE:
			time_out_list_[0].time_out_ = TIME_OUT_RESOURCE;
			break;
		case Type.API:
			time_out_list_[1].time_out_ = TIME_OUT_API;
			break;
		default:
			Debug.Log(base.GetType().ToString() + ".countReset Type Error!! " + in_type);
			break;
		}
	}

	/// <summary>
	/// リタイア可能通知
	/// </summary>
	public void OpenRetirePopup(string in_error_text) {
		if (is_pop_up_) {
			return;
		}
		is_pop_up_ = true;

		is_retry_ = false;
		PopupParam param = new PopupParam ();
		param.popup_mode_ = PopupMode.Error;
		GameSystem game_system = GameSystem.instance;
		TextManager.TextData time_out_text = game_system.text_manager.GetTextData("common_timeout");
		TextManager.TextData retry_text = game_system.text_manager.GetTextData("common_retry");
		// When the text manager has no entry, built-in Japanese strings are used for the header
		// and body.
		param.header_fixed_text_ = time_out_text == null ? "タイムアウト" : time_out_text.text;
		param.popup_fixed_text_ = retry_text == null ? "通信状況が悪いようです\nリトライをしますか？" : retry_text.text;
		param.ok_button_text_key_ = "common_retry_button";
		param.ok_call_back_ = OKPopup;
		param.end_animation_call_back_ = ClosePopup;
		popup_system_.param_ = param;
		popup_system_.OpenWindow();
	}

	public void OKPopup() {
		popup_system_.Close();
		is_retry_ = true;
	}

	public void ClosePopup() {
		is_pop_up_ = false;
	}
}
