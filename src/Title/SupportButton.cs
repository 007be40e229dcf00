/*
 * Title button that writes its label text in Start and, on an accepted press, plays a click sound,
 * activates the Inspector-linked SupportPopup and calls its Open.
 */
using UnityEngine;
using Common.UI;

// サポートボタン.

namespace Title { 
	public class SupportButton : Button {

		[SerializeField]
		private UILabel label_ = null; 

		[SerializeField]
		private SupportPopup popup_ = null; 
		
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
			// Replaces any text set in the scene; label_ must be assigned in the Inspector.
			label_.text = "サポート"; 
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
				
				// サポートポップアップを開く.
				GameSystem game_system = GameSystem.instance; 
				game_system.sound_ctrl.PlaySE( "se_bt_0016" );

				// The popup's object is activated before Open so Open runs on a live GameObject.
				popup_.gameObject.SetActive( true ); 
				popup_.Open(); 
				
			}

			return is_push; 
			
		}

		
		
	}

}
