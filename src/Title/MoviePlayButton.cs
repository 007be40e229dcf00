/*
 * Title button that, when the base Button accepts the press, plays a click sound and passes a
 * fixed video URL to Application.OpenURL, which hands it to the device's handler for links; push
 * returns the base result either way.
 */
using UnityEngine;
using Common.UI;

// 動画再生ボタン.

namespace Title { 
	public class MoviePlayButton : Button {
	
		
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
			Debug.Log( GetType() + ".push" ); 
			// 親を呼び出す.
			bool is_push = base.push(); 
			
			// ボタン押し成功.
			if ( is_push ) { 
				
				GameSystem game_system = GameSystem.instance; 

				game_system.sound_ctrl.PlaySE( "se_bt_0016" );

				// The address is a constant in code; nothing read from data selects the video.
				string url = "https://www.youtube.com/watch?v=tKG9jFsqRDQ?autoplay=1"; 
				
				// 宣伝用動画を再生する.
				Application.OpenURL( url ); 
				
			}
			
			
			return is_push; 
			
		}

	}

}
