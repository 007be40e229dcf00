/*
 * Asks for confirmation before a cache clear. push starts a coroutine that fills a PopupParam with
 * title and warning text plus OK, cancel and end-of-animation callbacks and opens the shared
 * popup. OK and cancel both close it and store the choice in is_clear_cache_; when the close
 * animation ends, ClosePopup checks that flag and, only if OK was chosen, disables buttons, fades
 * to black, shows the loading indicator and switches to the ClearCache scene.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// キャッシュ削除ボタン.

namespace Title { 
	public class ClearCacheButton : Button {

		/// <summary>
		/// The only state linking the three callbacks; popupCoroutine clears it on each open so a
		/// past confirmation cannot carry over.
		/// </summary>
		private bool is_clear_cache_ = false; 
		
		//	・ポップアップシステム.
		PopupSystem popup_system_ = null; 


		//==================================================
		//	・初期化関数.
		//==================================================
		
		//	・初期化関数2.
		public override void Awake () {
			base.Awake(); 
			
		}
		
		
		//	・初期化関数3.
		public override void Start () {
			base.Start(); 

			// Cached here; popupCoroutine and the callbacks use it, so they depend on Start having
			// run.
			popup_system_ = GameSystem.instance.popup_system; 

		}
		
		
		//==================================================
		//	・更新関数.
		//==================================================
		
		//	・更新.
		public override void Update () {
			base.Update(); 
		}
		
		
		//==================================================
		//	・プッシュ関数.
		//==================================================
		
		//	・押す.
		public override bool push () { 
			Debug.Log( GetType() + ".push" ); 
			// 親を呼び出す.
			bool is_push = base.push(); 
			
			// ボタン押し成功.
			if ( is_push ) { 
				
				GameSystem game_system = GameSystem.instance; 
				game_system.sound_ctrl.PlaySE( "se_bt_0016" );

				StartCoroutine( popupCoroutine() ); 

			}

			return is_push; 
			
		}

		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・ポップアップ.
		private IEnumerator popupCoroutine () { 

			is_clear_cache_ = false; 

			GameSystem game_system = GameSystem.instance; 

			// ポップアップのパラメータ作成.
			PopupParam param = new PopupParam(); 
			param.popup_mode_ = PopupMode.Error; 

			// タイトルのテキスト.
			TextManager.TextData text_clear_cache_title = game_system.text_manager.GetTextData( "common_clear_cache_title" ); 
			// 内容のテキスト.
			TextManager.TextData text_clear_cache_warning = game_system.text_manager.GetTextData( "common_clear_cache_warning" ); 

			param.header_fixed_text_ = text_clear_cache_title.text; 
			param.popup_fixed_text_  = text_clear_cache_warning.text; 

			// ポップアップのモード.
			param.popup_mode_ = PopupMode.Select; 

			// コールバック送信.
			param.ok_call_back_  = OKPopup; 
			// OK and cancel differ only in the flag they leave for ClosePopup.
			param.no_call_back_  = CancelPopup; 
			
			// 閉じる際のアニメーション終了時のコールバック.
			param.end_animation_call_back_ = ClosePopup; 
			
			// パラメータ移し.
			popup_system_.param_ = param; 
			
			// ポップアップ開始.
			popup_system_.OpenWindow(); 

			yield return null; 

		}
	
		//	・ポップアップOKが押された時.
		public void OKPopup () { 
			popup_system_.Close(); 
			is_clear_cache_ = true; 
		}
		
		//	・ポップアップキャンセルが押された時.
		public void CancelPopup () { 
			popup_system_.Close(); 
			is_clear_cache_ = false; 
		}
		
		//	・ポップアップが閉じ始めてから閉まるまで.
		public void ClosePopup () { 
			// Called after the close animation, so the fade and scene change begin only once the
			// popup has gone.
			if ( is_clear_cache_ ) { 
				StartCoroutine( stateCoroutine() ); 
			}
		}

		//	・状態コルーチン.
		private IEnumerator stateCoroutine () {

			GameSystem game_system = GameSystem.instance; 

			// フェード開始.
			game_system.button_system.state = ButtonState.Off; 
			// Input is switched off before the fade so no other button can act while the scene is
			// replaced.
			Fade fade = game_system.fade; 
			fade.fade_out( Color.black , 0 ); 

			while ( true ) { 
				if ( fade.is_end ) { 
					break; 
				}
				yield return null; 
			}

			// ローディング表示.
			game_system.now_loading.play(); 

			// クリア.
			game_system.scene_ctrl.setScene( "ClearCache" ); 
			
		}
	

	}

}
