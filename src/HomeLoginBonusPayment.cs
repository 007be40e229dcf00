/*
 * Closes the login bonus: it moves to BonusEnd immediately, then to HomeMain whenever the
 * character manager calls EndCallback.
 */
using UnityEngine;

public class HomeLoginBonusPayment : MenuPrefabBase
{
	void Start()
	{
		HomeMain main = (MenuMainBase.current_scene_main as HomeMain);
		HomeCharacterManager home_character_manager = main.home_character_manager;

		home_character_manager.EndCharacterLogin( EndCallback );

		HomeMenuControl.LoginBonus = false;
		NextState( "BonusEnd" );
	}

	void EndCallback()
	{
		NextState( "HomeMain" );
	}
}
