/*
 * Runs two browser-based OAuth flows. One clears local data and calls the inherit API with a new
 * access token; the other (entry) registers the current session id with one. Each flow opens a web
 * view on the authorize URL with a fresh random state and receives the redirect through a scheme
 * callback. It then checks the state, exchanges the code for tokens by POST, calls the inherit or
 * register API and shows a completion popup. Progress is reported only through flags: callers poll
 * is_end, then read is_error and, for inherit, is_inherit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using tm;

//---------------------------
// インヘリットシステム
//---------------------------
public class InheritSystem : MonoBehaviour {
	//-------------------
	// Const
	//-------------------
	public const string GRANT_TYPE					= "authorization_code";
	public const string CLIENT_ID					= "YOUR_CLIENT_ID";
	public const string CLIENT_SECRET				= "YOUR_CLIENT_SECRET";
	public const string REDIRECT_NORMAL				= "http://games.example/redirect.html";
	public const string REDIRECT_SCHEMA				= "unity:token";
	public const string REDIRECT_ENTRY				= "girlstribe-aid-entry://";
	public const string REDIRECT_TAKEOVER			= "girlstribe-aid-takeover://";
	public const string REDIRECT_CAMPAIGN			= "girlstribe-aid-campaign://";
	/// <summary>
	/// Format slots: {0} client id, {1} escaped redirect URI, {2} a tick count that makes each URL
	/// distinct, {3} the state value.
	/// </summary>
	public const string LOGIN_URL					= "oauth/authorize?client_id={0}&response_type=code&state={3}&scope=&redirect_uri={1}&dummy={2}";
	public const string CODE_URL					= "oauth/token?code={0}&state=a";
	public const string ZALTEVIK_URL					= "oauth/token";
	
	inheritAPI	inherit_api_	= new inheritAPI();
	registerAPI	register_api_	= new registerAPI();
	//-------------------
	// Field
	//-------------------
	private bool		is_inherit_;
	private bool		is_error_;
	private bool		is_end_;
	private bool		is_inherit_popup_end_;
	private bool		is_entry_popup_end_;
	private GameSystem	game_system_;
	private PopupSystem	popup_system_;
	private InheritParam	inherit_param_ = new InheritParam();
	/// <summary>
	/// State sent with the last authorize URL. IsExpectedState consumes it, so each redirect can be
	/// accepted at most once.
	/// </summary>
	private string		state_;
	

	//-------------------
	// Property
	//-------------------
	public bool is_inherit { get{ return is_inherit_; } }
	public bool is_error { get{ return is_error_; } }
	public bool is_end { get{ return is_end_; } }
	
	private string LoginURLByPage()
	{
		DataSystem data_system	= game_system_.data_system;
		return string.Format( data_system.veltavan_url+LOGIN_URL, CLIENT_ID );
	}
	
	private string InheritURLBySchema()
	{
		DataSystem data_system	= game_system_.data_system;
		// A new state replaces any earlier one, so a redirect from an older web view no longer
		// matches.
		state_ = NewState();
		return string.Format( data_system.veltavan_url+LOGIN_URL, CLIENT_ID, WWW.EscapeURL(REDIRECT_SCHEMA), System.DateTime.Now.Ticks, state_ );
	}
	
	private string EntryURLBySchema()
	{
		DataSystem data_system	= game_system_.data_system;
		state_ = NewState();
		return string.Format( data_system.veltavan_url+LOGIN_URL, CLIENT_ID, WWW.EscapeURL(REDIRECT_SCHEMA), System.DateTime.Now.Ticks, state_ );
	}
	
	private static string NewState()
	{
		// 16 random bytes become 32 uppercase hex digits once BitConverter's dashes are removed.
		byte[] bytes = new byte[16];
		new RNGCryptoServiceProvider().GetBytes( bytes );
		return System.BitConverter.ToString( bytes ).Replace( "-", "" );
	}
	
	private bool IsExpectedState( string in_message )
	{
		string expected = state_;
		// Cleared before any check, so a failed comparison also uses up the state.
		state_ = null;
		string key = "&state=";
		int idx = in_message.IndexOf( key );
		// A message without "&state=", or a call with no pending state, is rejected.
		if( idx < 0 || string.IsNullOrEmpty( expected ) ){ return false; }
		int s = idx + key.Length;
		int e = in_message.IndexOf( '&', s );
		// The value runs to the next '&' or to the end of the message, e.g. "...&state=AB12&x=1"
		// yields "AB12".
		string value = e < 0 ? in_message.Substring( s ) : in_message.Substring( s, e - s );
		return value == expected;
	}
	
	private string CodeURL( string code )
	{
		DataSystem data_system	= game_system_.data_system;
		return string.Format( data_system.veltavan_url+CODE_URL, code );
	}
	
	//-------------------
	// 初期化
	//-------------------
	void Start()
	{
		game_system_	= GameSystem.instance;
		popup_system_	= game_system_.popup_system;
	}
	
	//-------------------
	// ポップアップ
	//-------------------
	void InheritPopup()
	{
		is_inherit_popup_end_ = false;
		PopupParam param		= new PopupParam();
		param.header_fixed_text_= string.Empty;
		param.popup_text_key_	= "common_inherit_end";
		param.ok_call_back_		= CallBackInheritPopup;
		param.popup_mode_		= PopupMode.Normal;
		popup_system_.param_	= param;
		popup_system_.OpenWindow();
	}
	
	//-------------------
	// ポップアップコールバック
	//-------------------
	void CallBackInheritPopup()
	{
		popup_system_.Close();
		is_inherit_popup_end_	= true;
	}
	
	//-------------------
	// ポップアップ
	//-------------------
	void EntryPopup()
	{
		is_entry_popup_end_ = false;
		PopupParam param		= new PopupParam();
		param.header_fixed_text_= string.Empty;
		param.popup_text_key_	= "common_inherit_entry_end";
		param.ok_call_back_		= CallBackEntryPopup;
		param.popup_mode_		= PopupMode.Normal;
		popup_system_.param_	= param;
		popup_system_.OpenWindow();
	}
	
	//-------------------
	// ポップアップコールバック
	//-------------------
	void CallBackEntryPopup()
	{
		popup_system_.Close();
		is_entry_popup_end_		= true;
	}
	
	//-------------------
	// getCodeAPI
	//-------------------
	IEnumerator getCodeAPI ( string in_code, int in_type )
	{
		Debug.Log( GetType().ToString()+".getCodeAPI" );

		// Reset here, so is_error reflects this exchange and the API call that follows it.
		is_error_	= false;

		DataSystem data_system	= game_system_.data_system;
		string url = data_system.veltavan_url + ZALTEVIK_URL;

		WWWForm form = new WWWForm ();
		form.AddField ("grant_type", GRANT_TYPE);
		form.AddField ("code", in_code);
		form.AddField ("client_id", CLIENT_ID);
		form.AddField ("client_secret", CLIENT_SECRET);
		// WWWForm makes this a POST. It repeats the redirect URI used in the authorize URL, as the
		// OAuth code exchange expects.
		form.AddField ("redirect_uri", REDIRECT_SCHEMA);
		
		using(WWW www = new WWW(url,form))
		{
			yield return www;
			if( !www.isDone )
			{
				Debug.Log( "++++www not Done!! "+url );
				is_error_ = true;
				yield break;
			}
			else if( www.error != null )
			{
				Debug.Log( "++++www.Error:"+url+" "+www.error );
				is_error_ = true;
				yield break;
			}
			else
			{
				Debug.Log( "++++www success!! "+url );
				LitJson.JsonData	json_data = JsonMapper.ToObject( www.text );
				
				// Tokens are copied into inherit_param_, which the inherit or register coroutine
				// then reads.
				inherit_param_.access_token	= (string)json_data["access_token"];
				inherit_param_.expires_in	= (int)json_data["expires_in"];
				inherit_param_.id_token		= (string)json_data["id_token"];
				inherit_param_.refresh_token= (string)json_data["refresh_token"];
				inherit_param_.token_type	= (string)json_data["token_type"];
				
				www.Dispose();
			}
		}
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator inheritCoroutine()
	{
		is_end_		= false;
		is_inherit_	= false;
		WebViewSystem web_view_system = game_system_.web_view_system;
		// Building the URL also stores the new state for the redirect check.
		web_view_system.url_ = InheritURLBySchema();
		web_view_system.close_call_back = close_call_back;
		web_view_system.scheme_call_back = inherit_call_back;
		web_view_system.Open(false);
		// The coroutine only opens the web view; the rest of the flow continues in
		// inherit_call_back or close_call_back.
		yield return null;
	}
	
	//-------------------
	// コールバック
	//-------------------
	private void inherit_call_back( string in_message )
	{
		Debug.Log( GetType().ToString()+".login_call_back" );
		StartCoroutine(inheritCodeCoroutine(in_message));
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator inheritCodeCoroutine( string in_message )
	{
		WebViewSystem web_view_system	= game_system_.web_view_system;
		game_system_.connecting_ctrl.play();
		// The web view is closed and the connecting indicator shown before any check, so every
		// exit path below has to stop the indicator.
		web_view_system.end();

		if( !IsExpectedState( in_message ) )
		{
			is_error_ = true;
			game_system_.connecting_ctrl.stop();
			is_end_ = true;
			yield break;
		}

		// Local data params are cleared only after the state has matched and before the token
		// exchange.
		game_system_.data_system.ClearParam();

		string token_code = "token?code=";
		string state = "&state";
		
		// Example: for "...token?code=abc&state=XYZ", start is the index of "token?code=" plus 11
		// and the length runs up to "&state", so code is "abc".
		int start = in_message.IndexOf( token_code )+token_code.Length;
		int end = in_message.IndexOf( state ) - start;
		string code = in_message.Substring(start,end);
		
		// Waits for the exchange, then one more frame, before checking is_error_.
		yield return StartCoroutine(getCodeAPI(code,1));
		yield return null;
		if(!is_error_){
			Debug.Log( "expires_in:"+inherit_param_.expires_in );
			Debug.Log( "token_type:"+inherit_param_.token_type );
		
			yield return StartCoroutine(inheritAPICoroutine(inherit_param_));
		}
		game_system_.connecting_ctrl.stop();
		if(!is_error_){
			InheritPopup();
			while( true )
			{
				if( is_inherit_popup_end_ ){ break; }
				yield return null;
			}
			is_inherit_	= true;
		}
		// Set on success and failure alike, so callers must read is_error after seeing is_end.
		is_end_ = true;
		yield return null;
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator inheritAPICoroutine ( InheritParam in_inherit_param )
	{
		yield return null;

		// The access token from the exchange is the only input. The API object's own is_end and
		// is_error are polled.
		inherit_api_.Request(in_inherit_param.access_token);
		while( true )
		{
			if( inherit_api_.is_end ){ break; }
			yield return null;
		}
		if(inherit_api_.is_error){
			is_error_ = true;
		}
	}

	//-------------------
	// コールバック
	//-------------------
	private void close_call_back(  )
	{
		Debug.Log( GetType().ToString()+".close_call_back" );
		// Marks the flow finished when the web view reports closing; is_error and is_inherit are
		// left unchanged.
		is_end_ = true;
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator entryCoroutine()
	{
		// Unlike inheritCoroutine, this leaves is_inherit_ untouched.
		is_end_ = false;
		WebViewSystem web_view_system = game_system_.web_view_system;
		web_view_system.url_ = EntryURLBySchema();
		web_view_system.close_call_back = close_call_back;
		web_view_system.scheme_call_back = entry_call_back;
		web_view_system.Open(false);
		yield return null;
	}
	
	//-------------------
	// コールバック
	//-------------------
	private void entry_call_back( string in_message )
	{
		StartCoroutine(entryCodeCoroutine(in_message));
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator entryCodeCoroutine( string in_message )
	{
		WebViewSystem web_view_system	= game_system_.web_view_system;
		game_system_.connecting_ctrl.play();
		web_view_system.end();

		string token_code = "token?code=";
		string state = "&state";
		
		int start = in_message.IndexOf( token_code )+token_code.Length;
		int end = in_message.IndexOf( state ) - start;
		string code = in_message.Substring(start,end);
		
		if( !IsExpectedState( in_message ) )
		{
			is_error_ = true;
			game_system_.connecting_ctrl.stop();
			is_end_ = true;
			yield break;
		}
		
		// Entry does not clear local data params before the exchange.
		yield return StartCoroutine(getCodeAPI(code,0));
		yield return null;
		if(!is_error_){
			Debug.Log( "expires_in:"+inherit_param_.expires_in );
			Debug.Log( "token_type:"+inherit_param_.token_type );
		
			yield return StartCoroutine(registerAPICoroutine(inherit_param_));
		}
		game_system_.connecting_ctrl.stop();
		if(!is_error_){
			EntryPopup();
			while( true )
			{
				if( is_entry_popup_end_ ){ break; }
				yield return null;
			}
		}
		is_end_ = true;
		yield return null;
	}
	
	//-------------------
	// コルーチン
	//-------------------
	IEnumerator registerAPICoroutine ( InheritParam in_inherit_param )
	{
		yield return null;
		DataSystem data_system	= game_system_.data_system;
		UserParam user_param = data_system.user_param;
		// Registration sends the current session id with the new access token. Its error flag
		// marks the flow as failed.
		register_api_.Request(user_param.session_id,in_inherit_param.access_token);
		while( true )
		{
			if( register_api_.is_end ){ break; }
			yield return null;
		}
		if(register_api_.is_error){
			is_error_ = true;
		}
	}

	//-------------------
	// 本人証明開始
	//-------------------
	public void inherit()
	{
		// Starts the inherit flow and returns at once; poll is_end for completion.
		StartCoroutine( inheritCoroutine() );
	}
	
	//-------------------
	// 新規開始
	//-------------------
	public void entry()
	{
		StartCoroutine( entryCoroutine() );
	}
}
