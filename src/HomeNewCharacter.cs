/*
 * Plays the introduction of one newly obtained character in the home room, then chooses the next
 * state. It returns to "Check" while more characters are waiting, otherwise it goes to "End". The
 * introduction starts in OnSpawned, which also subscribes OnIntroduceEnd to the character
 * manager's end callback. OnIntroduceEnd removes itself when it runs.
 */
using UnityEngine;

public class HomeNewCharacter : MenuPrefabBase
{
	private HomeCharacterManager home_character_manager_;
	/// <summary>
	/// Fetched lazily from the current scene main, which must be a HomeMain for the cast to
	/// succeed.
	/// </summary>
	private HomeCharacterManager HomeCharacterManager
	{
		get
		{
			if (home_character_manager_ == null)
			{
				home_character_manager_ = (MenuMainBase.current_scene_main as HomeMain).home_character_manager;
			}

			return home_character_manager_;
		}
	}

	//==========================================================================
	// 新規キャラ紹介シーン終了処理
	//==========================================================================
	private void OnIntroduceEnd()
	{
		Debug.Log("HomeNewCharacter OnIntroduceEnd ");

		// Unsubscribing first keeps a later introduction from calling this handler again.
		HomeCharacterManager.introduce_end_callback_ -= OnIntroduceEnd;

		MenuSystem menu_system = GameSystem.instance.data_system.menu_system;

        if (menu_system.introduce_character_id_list.Count > 0)
        {
            NextState("Check");
        }
        else
        {
            // The value -2 makes the first launcher button show a "New" badge in HomeUIButton.
            menu_system.launcher_info[0].new_badge = -2;
            NextCallback();
        }
	}

   //==========================================================================
	// コールバック定義
	//==========================================================================
    private void NextCallback()
    {
        NextState("End");
    }

	//==========================================================================
	// スポーン開始
	//==========================================================================
	void OnSpawned()
	{
		Debug.Log("HomeNewCharacter OnSpawned ");
		MenuSystem menu_system = GameSystem.instance.data_system.menu_system;
        // The id to introduce was chosen earlier and stored in introduce_character_id.
        HomeCharacterManager.SetCharacterIntroduce(menu_system.introduce_character_id);
		HomeCharacterManager.StartCharacterIntroduce();

		HomeCharacterManager.introduce_end_callback_ += OnIntroduceEnd;
	}
}
