/*
 * Listens for taps from the home scene's touch system. When a character collider is tapped while
 * buttons are Normal and no login bonus is showing, it switches to Window state, closes the
 * launcher if it is open and plays the character manager's animation. When WaitAlpha calls back
 * with "model", the menu moves to that state and the manager receives the tapped character's
 * control.
 */
using UnityEngine;

public class HomeMenuControl : MenuPrefabBase {
	private MapTouchSystemManager touch_system_ = null;
	private HomeCharacterManager manager_ = null;
	private HomeCharacterControl control_ = null;

	private HomeUIManager ui_manager_ = null;

	public static bool LoginBonus { get; set; }


	private void Start() {
		HomeMain main = MenuMainBase.current_scene_main as HomeMain;
		touch_system_ = main.touch_system;
		ui_manager_ = GameObject.Find( "HomeUIManager" ).GetComponent<HomeUIManager>();

		touch_system_.enabled = true;
		touch_system_.OnTapGameObject += TapObject;

		manager_ = main.home_character_manager;
	}

	//オブジェクトをタップしたときの処理
	private void TapObject( GameObject obj ) {
		ButtonSystem button_system = GameSystem.instance.button_system;

		if( !LoginBonus && button_system.isButtonState( ButtonState.Normal ) ) {
			HomeCharacterCollider col_script = obj.GetComponent<HomeCharacterCollider>();
			if( col_script != null ) {
				button_system.state = ButtonState.Window;

				//ランチャーが開いていたら閉じる
				if( ui_manager_.in_launcher == true ) {
					ui_manager_.PlayReverseAnimation();
				}

				// Kept in a field so TapModelCollBack can hand it to the manager after the wait.
				control_ = col_script.GetCharacterControl;

				manager_.AnimPlay();
				StartCoroutine( manager_.WaitAlpha( TapModelCollBack, "model" ) );
			}
		}
	}

	private void TapModelCollBack( string messeage ) {
		NextState( messeage );
		manager_.SetCharacterTop( control_ );
	}

	private void TapCollBack( string messeage ) {
		NextState( messeage );
	}

	/// <summary>
	/// Lets other code run the same path as a real tap on the given object.
	/// </summary>
	public void SetObject( GameObject button ) {
		TapObject( button );
	}
}
