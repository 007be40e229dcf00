/*
 * Popup whose help, news and legal handlers each play a click sound, point the shared web view at
 * a different list page from Utility.MakeWebViewURL and open it; the back button and the back-key
 * override both play a sound and call PopupBase's Close.
 */
using UnityEngine;
using Common.UI;

//==================================================
//  ・サポートポップアップ制御.
//==================================================
public class SupportPopup : PopupBase {
	
	//==================================================
	//  ・初期化関数.
	//==================================================
	
	//  ・初期化関数2.
	public new void Start () {
		
		// Declared new, so this replaces PopupBase's Start without calling it; the popup begins
		// with zero x and z scale.
		transform.localScale = new Vector3( 0f , 1f , 0f ); 

	}
	
	
	//==================================================
	//  ・外部用メンバ関数.
	//==================================================
	
	//  ・ヘルプボタンをプッシュした時.
	public void PushHelp () {
		Debug.Log( GetType().ToString() + ".push" ); 
		GameSystem game_system = GameSystem.instance; 
		game_system.sound_ctrl.PlaySE( "se_bt_0016" );

		WebViewSystem wv = game_system.web_view_system; 
		// Open reads the public url_ field, so it has to be assigned before the call.
		wv.url_ = Utility.MakeWebViewURL( "help/list/" ); 
		wv.Open(); 

	}

	//  ・ニュースボタンをプッシュした時.
	public void PushNews () {
		Debug.Log( GetType().ToString() + ".push" ); 
		GameSystem game_system = GameSystem.instance; 
		game_system.sound_ctrl.PlaySE( "se_bt_0016" );
		
		WebViewSystem wv = game_system.web_view_system; 
		wv.url_ = Utility.MakeWebViewURL( "information/list/" ); 
		wv.Open(); 
	}
	
	//  ・リーガルボタンをプッシュした時.
	public void PushLegal () {
		Debug.Log( GetType().ToString() + ".push" ); 
		GameSystem game_system = GameSystem.instance; 
		game_system.sound_ctrl.PlaySE( "se_bt_0016" );
		
		WebViewSystem wv = game_system.web_view_system; 
		wv.url_ = Utility.MakeWebViewURL( "legal/list/" ); 
		wv.Open(); 
	}

	//==================================================
	//  ・内部用メンバ関数.
	//==================================================
	
	//  ・戻るボタンのプッシュ.
	private void PushBackButton () {
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003", false );
		
		// 閉じる.
		Close(); 
	}
	
	
	//  ・バックキーが押された.
	protected override void OnBackKey () {
		// Sends the back key down the same path as the back button.
		PushBackButton(); 
	}

}
