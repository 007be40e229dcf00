/*
 * Tracks Android runtime permission requests and Google Play Games sign-in as pairs of flags that
 * callers poll. Each request clears its result and done flags and hands a callback to the plugin.
 * The callback later sets the result and marks the request done. GoogleInit must run before
 * GoogleSignIn, since sign-in uses the platform it activates. A failed sign-in is retried on a
 * timeout status and again whenever the app regains focus.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using tm;

public class GooglePlaySystem : MonoBehaviour {
	//-------------------
	// Field
	//-------------------
	[SerializeField] AndroidPermission	android_permission_;
	
	//-------------------
	// Field
	//-------------------
	public AndroidPermission android_permission { get{ return android_permission_; } }

	bool	is_storage_parmit_;
	bool	is_storage_parmit_end_;
	//-------------------
	// 初期化
	//-------------------
	void Awake()
	{
	}

	public bool is_parmit		{ get{ return is_parmit_; } }
	public bool is_parmit_end	{ get{ return is_parmit_end_; } }
	public bool is_storage_parmit		{ get{ return is_storage_parmit_; } }
	public bool is_storage_parmit_end	{ get{ return is_storage_parmit_end_; } }

	public bool IsPermitted()
	{
		bool ret	= android_permission_.IsPermitted( "CAMERA" );
		return ret;
	}

	/// <summary>
	/// パーミッション
	/// </summary>
	bool	is_parmit_;
	bool	is_parmit_end_;
	
	public void Parmit()
	{
		is_parmit_		= false;
		is_parmit_end_	= false;
		// The string names callBackParmit below, so the two must stay in step if either is
		// renamed.
		android_permission_.RequestPremission( "CAMERA",gameObject, "callBackParmit" );
	}

	public void callBackParmit( bool in_ret )
	{
	    // On a denial no new request is made; is_parmit_end_ is set and is_parmit stays false.
	    if( in_ret ){
	        is_parmit_ = true;
	    }else{
			is_parmit_ = false;
	    }
		is_parmit_end_ = true;
	}
	
	public bool IsStoragePermitted()
	{
		bool ret	= android_permission_.IsPermitted( "WRITE_EXTERNAL_STORAGE" );
		return ret;
	}

	public void StorageParmit()
	{
		is_storage_parmit_		= false;
		is_storage_parmit_end_	= false;
		android_permission_.RequestPremission( "WRITE_EXTERNAL_STORAGE",gameObject, "callBackStorageParmit" );
	}

	public void callBackStorageParmit( bool in_ret )
	{
	    if( in_ret ){
	        is_storage_parmit_ = true;
	    }else{
			is_storage_parmit_ = false;
	    }
		is_storage_parmit_end_ = true;
	}

	bool	is_init_end_;
	bool	is_sign_in_end_;
	bool	is_sign_in_;
	bool	is_authenticated_;

	GooglePlayGames.PlayGamesPlatform	play_games_;

	//-------------------
	// Field
	//-------------------
	public bool is_init_end { get{ return is_init_end_; } }
	public bool is_sign_in_end { get{ return is_sign_in_end_; } }
	public bool is_sign_in { get{ return is_sign_in_; } }
	public bool is_authenticated { get{ return is_authenticated_; } }

	public void GoogleInit()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		play_games_	= PlayGamesPlatform.Activate();
	}

	public void GoogleSignIn()
	{
		is_sign_in_end_		= false;
		is_sign_in_			= false;
		is_authenticated_	= false;
		play_games_.Authenticate( callBackGoogleSignIn );
	}



	public void callBackGameServices (bool in_success) {
		is_init_end_ = true;
	}

	public void callBackGoogleSignIn (bool in_success) {
		is_sign_in_			= in_success;
		// Authentication is read separately from in_success, by comparing the platform's state
		// string with "Authenticated".
		is_authenticated_	= play_games_.GetAuthState() == "Authenticated" ? true : false;
		is_sign_in_end_ = true;
		{
			// A timeout starts a fresh sign-in at once, which resets all three flags until the new
			// callback arrives.
			if( play_games_.GetAuthStatus() == "ERROR_TIMEOUT" )
			{
				GoogleSignIn();
			}
		}
	}

	public void GoogleSignOut()
	{
		play_games_.SignOut();
	}

	public void OnApplicationPause(bool pauseStatus) {
	}

	public void OnApplicationFocus(bool focusStatus) {
		// Retries only after at least one sign-in attempt has finished without authentication, so
		// focus events during the first attempt do nothing.
		if( focusStatus && is_sign_in_end_ && !is_authenticated_ )
		{
			GoogleSignIn();
		}
	}
}
