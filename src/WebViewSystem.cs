using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using tm;
using tm.Extensions;

//==================================================
//  ・ＷＥＢビュー制御.
//==================================================

public class WebViewSystem : MonoBehaviour { 


	//==================================================
	//  ・メンバ変数
	//==================================================
	
	//  ・保存したバックキーの状態.
	private bool origin_backkey_state_ = false; 

	//  ・閉じるときのコールバック.
	private Action close_call_back_ = null; 

	//  ・スキームのコールバック.
	private Action< string > scheme_call_back_ = null; 


	//  ・各クラスの変数.
	[SerializeField]
	private GameObject body_ = null; 

	[SerializeField]
	private WebViewObject web_view_obj_ = null; 

	//  ・パスとURL.
	public string path_ = string.Empty; 
	public string url_ = string.Empty; 


	//==================================================
	//  ・セッタ.
	//==================================================
	public Action close_call_back { set { close_call_back_ = value; } }
	public Action< string > scheme_call_back { set { scheme_call_back_ = value; } }


	//==================================================
	//	・初期化関数.
	//==================================================
	
	//	・初期化関数２.
	void Start () { }
	

	//==================================================
	//  ・外部用メンバ関数.
	//==================================================

	//	・開く.
	public void Open ( bool in_param = true ) { 

		GameSystem game_system = GameSystem.instance; 
		UserParam user_param = game_system.data_system.user_param; 

		int os_no = 0; 
		#if UNITY_IOS
		os_no = 1; 
		#elif UNITY_ANDROID
		os_no = 2; 
		#endif

		string add_url_param = string.Empty; 
		if ( url_.IndexOf( "?" ) >= 0 ) { 
			add_url_param += "&"; 
		}else{ 
			add_url_param += "?"; 
		}
		add_url_param = add_url_param + "IDFA=" + AlmevanPlugin.getIDFA(); 
		add_url_param = add_url_param + "&OS=" + os_no; 
		add_url_param = add_url_param + "&friend_id=" + user_param.friend_id; 
		add_url_param = add_url_param + "&user_name=" + user_param.user_name; 
		add_url_param = add_url_param + "&app_version=" + game_system.app_version; 

		if ( !in_param ) { 
			add_url_param = string.Empty; 
		}

		Debug.Log( GetType().ToString() + ".Open:" + url_ + add_url_param ); 
		CreateWebView(); 

		web_view_obj_.SetVisibility( true ); 

		Uri uri = new Uri( url_ + add_url_param ); 
		web_view_obj_.LoadURL( uri.AbsoluteUri ); 

		body_.SetActive( true ); 

		AndroidBackKey backkey = GameSystem.instance.button_system.back_key; 
		backkey.Push( Close ); 
		origin_backkey_state_ = backkey.enabled; 
		backkey.enabled = true; 

	}
	
	
	//	・ウェブビューを終了.
	public void end () { 
		Debug.Log( GetType().ToString() + ".end()" ); 
		web_view_obj_.SetVisibility( false ); 
		body_.SetActive( false ); 
	}
	
	
	//	・終了.
	public void Close () {
		Debug.Log( GetType().ToString() + ".Close()" ); 

		end(); 

		if ( close_call_back_ != null ) { 
			close_call_back_(); 
			close_call_back_ = null; 
		}
		
		AndroidBackKey backkey = GameSystem.instance.button_system.back_key; 
		backkey.Pop(); 
		backkey.enabled = origin_backkey_state_; 
		
	}

	
	//	・ウェブビューを扱う準備;
	public void CreateWebView () { 
		float b_height = 90f; 
		float margin_height_rate = 800f; 
		int margin_height = (int)( Screen.height * ( b_height / margin_height_rate  ) ); 

		web_view_obj_.Init( web_view_call , false ); 
		web_view_obj_.SetMargins( 0 , margin_height , 0 , 0 ); 
		
	}

	
	//	・ウェブビューからのコールバック.
	public void web_view_call ( string in_message ) { 
		Debug.Log( GetType().ToString() + ".web_view_call:" + in_message ); 

		if ( scheme_call_back_ != null ) { 
			scheme_call_back_( in_message ); 
		}

		web_view_obj_.Destroy(); 
		
	}


}
