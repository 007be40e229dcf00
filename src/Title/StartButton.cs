/*
 * Title start button that, when the base Button accepts a press, logs it and latches is_push_ to
 * true; TitleCtrl polls the flag to end its title wait and then sets it back to false.
 */
using UnityEngine;
using Common.UI;

// 開始ボタン.

namespace Title { 
	public class StartButton : Button {

		/// <summary>
		/// push only ever sets this; it is cleared through the is_push setter by whoever consumes
		/// it.
		/// </summary>
		private bool is_push_ = false; 

		public bool is_push { get { return is_push_; } set { is_push_ = value; } }
		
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
			
			// 親を呼び出す.
			bool is_push = base.push(); 
			
			// ボタン押し成功.
			if ( is_push ) { 

				Debug.Log( GetType() + ".push" ); 

				// ボタンを押した.
				is_push_ = true; 
				
			}

			return is_push; 
			
		}

		
		
	}

}
