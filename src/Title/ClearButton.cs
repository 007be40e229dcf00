/*
 * Title button that, when the base Button accepts the press, plays a click sound and then clears
 * user parameters, the saved version data and the dictionary, in that order, through GameSystem.
 * The clearing calls are made directly from push, with no fade, wait or scene change.
 */
using UnityEngine;
using System.Collections;
using Common.UI;

// Tips削除ボタン.

namespace Title { 
	public class ClearButton : Button {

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

				// ゲームシステムを取得.
				GameSystem game_system = GameSystem.instance; 
				game_system.sound_ctrl.PlaySE( "se_bt_0016" );

				// パラメータを削除.
				game_system.data_system.ClearParam(); 

				// バージョンデータを削除.
				game_system.version_data_ctrl.ClearData(); 

				// ディクショナリを削除.
				game_system.data_system.dictionary_data_system.ClearDictionary(); 

			}
			
			
			// A rejected press returns false and leaves all data untouched.
			return is_push; 
			
		}
		
		
		//==================================================
		//	・内部用メンバ関数.
		//==================================================
		
		//	・データ消去.
		private IEnumerator clearCoroutine () {

			// Deletes the platform subfolder first, then the whole local root, both with the
			// recursive flag set to true.
			UtilityIO.Delete.Directory( UtilityIO.getLocalPath() + UtilityIO.getLocalPlatform() , true ); 
			UtilityIO.Delete.Directory( UtilityIO.getLocalPath() , true ); 

			yield return null; 

		}
		
		
	}

}
