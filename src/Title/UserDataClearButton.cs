/*
 * On an accepted press, starts a coroutine that shows the loading indicator, disables every
 * button, plays a click sound and fades to black, then clears user parameters, the saved version
 * data and the dictionary, waits a tenth of a second, re-enables all buttons and switches to the
 * Opening scene. The clearing steps match ClearButton.push but run behind the fade and end in a
 * scene change.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// ユーザーデータ削除ボタン.

namespace Title { 
	public class UserDataClearButton : Button {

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
			Debug.Log( GetType().ToString() + ".push" ); 
			// 親を呼び出す.
			bool is_push = base.push(); 
			
			// ボタン押し成功.
			if ( is_push ) { 
				
				// ユーザークリアコルーチン開始.
				StartCoroutine( clearCoroutine() ); 
				
			}

			return is_push; 
			
		}

		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・ユーザークリアコルーチン.
		private IEnumerator clearCoroutine () {
			
			GameSystem game_system = GameSystem.instance; 

			game_system.now_loading.play(); 
			
			// メニューボタンを全て無効にする.
			game_system.button_system.state = ButtonState.Off; 
			
			// 効果音を鳴らす.
			game_system.sound_ctrl.PlaySE( "se_bt_0016" ); 

			// フェードアウト.
			Fade fade = game_system.fade; 
			// The data is removed only after this fade completes, behind a black screen.
			fade.fade_out( Color.black , 0 ); 

			while ( true ) { 
				if ( fade.is_end ) { 
					break; 
				}
				yield return null; 
			}


			// ユーザーパラメータをデリート.
			game_system.data_system.ClearParam(); 

			// バージョンデータを削除.
			game_system.version_data_ctrl.ClearData(); 

			// ディクショナリを削除.
			game_system.data_system.dictionary_data_system.ClearDictionary(); 

			// The three clear calls are not awaited; this pause is the only gap before the scene
			// switch.
			yield return new WaitForSeconds( 0.1f ); 

			//　ボタンをすべて有効にする.
			game_system.button_system.state = ButtonState.All; 
			
			GameSystem.instance.scene_ctrl.setScene( "Opening" ); 

			yield return null; 
			
		}
		
		
	}

}
