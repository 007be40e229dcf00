/*
 * On an accepted press, starts a coroutine that disables every button, fades to black, polls until
 * the fade ends, re-enables all buttons and switches to the Loading scene. Unlike the clear
 * buttons, no click sound is played on this path.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// ファイル読込みボタン.

namespace Title { 
	public class ResourceLoadButton : Button {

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
			
			Debug.Log( "Title.ResourcesLoadButton.push" ); 
			// 親を呼び出す.
			bool is_push = base.push(); 
			
			// ボタン押し成功.
			if ( is_push ) { 

				//コルーチン開始.	
				StartCoroutine( loadCoroutine() ); 
				
			}

			return is_push; 
			
		}
		
		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・データ読込みコルーチン.
		private IEnumerator loadCoroutine () { 

			GameSystem game_system = GameSystem.instance; 
			
			// ボタンを全て無効化.
			game_system.button_system.state = ButtonState.Off; 

			// フェードアウト.
			Fade fade = GameSystem.instance.fade; 
			// Passes 1000 where the clear buttons pass 0; the loop below waits on is_end
			// regardless.
			fade.fade_out( Color.black , 1000 ); 

			while ( true ) { 
				if ( fade.is_end ) { 
					break; 
				}
				yield return null; 
			}

			// ボタン復活.
			game_system.button_system.state = ButtonState.All; 

			// Input is restored before the switch, so buttons are not left disabled into the next
			// scene.
			game_system.scene_ctrl.setScene( "Loading" ); 

			yield return null; 
			
		}
		
		
	}

}
