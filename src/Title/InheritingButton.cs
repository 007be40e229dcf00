/*
 * Title button that, when the base Button accepts the press, plays a click sound and opens the
 * shared web view on a fixed help-detail page. It also holds a coroutine that starts the inherit
 * system and polls its is_end every frame, and a callback that, for a successful inherit, sets
 * TitleCtrl.is_touch, which writes StartButton.is_push, the same flag a start-button press sets.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// 引継ぎ情報確認ボタン.

namespace Title { 
	public class InheritingButton : Button {
		private GameSystem game_system_ = null;
	
		[SerializeField]
		private UILabel label_ = null; 

		[SerializeField]
		private GameObject inheritance_popup_prefab_ = null; 

		private InheritancePopup inheritance_popup_ = null; 

		[SerializeField]
		private TitleCtrl title_ctrl_ = null; 

		public GameSystem game_system { get { return game_system_; } }
		public InheritancePopup inheritance_popup { get { return inheritance_popup_; } }
		public UILabel label { get { return label_; } }
		public GameObject inheritance_popup_prefab { get { return inheritance_popup_prefab_; } }
		public TitleCtrl title_ctrl { get { return title_ctrl_; } }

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
			// Cached in Start; push uses game_system_ directly, so it relies on Start having run
			// first.
			game_system_ = GameSystem.instance; 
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

				game_system_.sound_ctrl.PlaySE( "se_bt_0016" );

				WebViewSystem wv = game_system_.web_view_system; 
				// This URL already has a query string, so WebViewSystem.Open appends its
				// parameters with & instead of ?.
				wv.url_ = Utility.MakeWebViewURL( "help/detail/?detail_id=99" ); 
				wv.Open(); 

			}

			return is_push; 
			
		}

		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・状態コルーチン.
		private IEnumerator stateCoroutine () {
			
			Debug.Log( GetType().ToString() + ".start" ); 

			var inherit_system = game_system_.inherit_system; 
			inherit_system.inherit(); 

			while ( true ) { 
				if ( inherit_system.is_end ) { 
					break; 
				}
				yield return null; 
			}

			Debug.Log( GetType().ToString() + ".end" ); 
			
		}


		//	・引継ぎ終了時のコールバック.
		public void InheritEndCallBack ( bool is_inherit ) {

			// A false result leaves is_touch unchanged.
			if ( is_inherit ) { 

				title_ctrl_.is_touch = true; 
	
			}

		}

	}

}
