/*
 * Handles the party screen's back button. When no window is open, a push plays a sound and turns
 * button input off. It then fades to black, loads the menu scene for the current battle type, and
 * despawns the pooled "Menu" and "Character" objects. When a window is open, the push only invokes
 * call_back_. SetWindow switches between these two modes and sets the button's look.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuPartyBackButton : MonoBehaviour
{
	[SerializeField]
	Common.UI.ButtonObj button_ = null;
	bool is_open_window_ = false;
	IEnumerator Enumerator_;
	GameSystem game_system_;
	public Action call_back_;

	void PushBackButton()
	{
		game_system_ = GameSystem.instance;
		if ( !is_open_window_ ){
			// Only SPEED_RUN, ARENA and NORMAL assign a new coroutine here; any other battle type
			// leaves Enumerator_ as it was.
			switch (GameSystem.instance.data_system.battle_data_system.battle_type)
			{
				case BattleDataSystem.BATTLE_TYPE.SPEED_RUN:
					Enumerator_		= Coroutine( "Menu_Speedrun_Top" );
					break;
				case BattleDataSystem.BATTLE_TYPE.ARENA:
					Enumerator_		= Coroutine( "Menu_Arena" );
					break;
				case BattleDataSystem.BATTLE_TYPE.NORMAL:
					Enumerator_		= Coroutine( "Menu_Mission" );
					break;
			}
            game_system_.sound_ctrl.PlaySE("se_co_0003");
			game_system_.button_system.state = ButtonState.Off;
			StartCoroutine(Enumerator_);
		}else{
			if( call_back_ != null ){
				call_back_();
			}
		}
	}

	public void SetWindow( bool is_open, ButtonState state = ButtonState.Popup )
	{
		// The flag chosen here decides whether the next PushBackButton leaves the scene or only
		// runs call_back_.
		is_open_window_ = is_open;

		if( is_open_window_ ){
			button_.state = state;
		}else{
			button_.state = ButtonState.Normal;
		}
	}

	IEnumerator Coroutine( string message )
	{
		// Fades with duration 0 and then polls is_end each frame, so the scene switch happens only
		// once the fade reports it has finished.
		Fade.instance.fade_out(Color.black,0);
		while( !Fade.instance.is_end ){
			yield return null;
		}
		game_system_.scene_ctrl.setScene( message );
		game_system_.pool_system.DespawnAll("Menu");
		game_system_.pool_system.DespawnAll("Character");
	}
}
