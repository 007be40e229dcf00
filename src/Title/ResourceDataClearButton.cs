/*
 * On an accepted press, starts a coroutine that shows the loading indicator, disables every
 * button, plays a click sound, fades to black, has the resources system clear everything and polls
 * its is_end, then waits a tenth of a second, re-enables all buttons and switches to the Opening
 * scene. Each wait is a per-frame poll, so a stage that never ends leaves every button disabled.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// リソースデータ削除ボタン.

namespace Title { 
	public class ResourceDataClearButton : Button {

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
				
				// リソースクリアコルーチン開始.
				StartCoroutine( clearCoroutine() ); 
				
			}

			return is_push; 
			
		}

		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・リソースクリアコルーチン.
		private IEnumerator clearCoroutine () { 
			
			GameSystem game_system = GameSystem.instance; 

			game_system.now_loading.play(); 
			
			// メニューボタンを全て無効にする.
			game_system.button_system.state = ButtonState.Off; 
			
			// 効果音を鳴らす.
			game_system.sound_ctrl.PlaySE( "se_bt_0016" ); 

			// フェードアウト.
			Fade fade = game_system.fade; 
			fade.fade_out( Color.black , 0 ); 

			while ( true ) { 
				if ( fade.is_end ) { 
					break; 
				}
				yield return null; 
			}


			// Started only after the fade has ended, so the clearing happens behind a black
			// screen.
			game_system.resources_system.clearAll(); 
			
			while ( true ) { 
				if ( game_system.resources_system.is_end ) { 
					break; 
				}
				yield return null; 
			}
			
			yield return new WaitForSeconds( 0.1f ); 
			
			//　ボタンをすべて有効にする.
			game_system.button_system.state = ButtonState.All; 
			
			// Buttons are on again before the switch, so the Opening scene starts with input
			// allowed.
			game_system.scene_ctrl.setScene( "Opening" ); 

			yield return null; 
			
		}
		
		
	}

}
