/*
 * Decides, after each spawn, whether another new character must be introduced. OnSpawned takes the
 * next waiting id off the shared list. The first Update then moves to "NewCharacter", or, when
 * none remain, ends any running introduction and goes to "HomeMain".
 */
using UnityEngine;

public class HomeNewCharacterCheck : MenuPrefabBase
{
	private bool new_flag_ = false;
	private bool move_state_ = false;

	private HomeCharacterManager home_character_manager_;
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
	// 新規フラグのチェック
	//==========================================================================
	void NewFlagCheck()
{
		// The flag is cleared first so that an empty list leads to the "HomeMain" path.
		new_flag_ = false;

		MenuSystem menu_system = GameSystem.instance.data_system.menu_system;

        // Only the first id is taken; it becomes introduce_character_id and is then removed. For
        // example, the list [5, 8] yields id 5 and leaves [8].
        foreach (int id in menu_system.introduce_character_id_list)
        {
            new_flag_ = true;
            menu_system.introduce_character_id = id;
            break;
        }

        if (new_flag_)
        {
            menu_system.introduce_character_id_list.Remove(menu_system.introduce_character_id);
        }
    }

	//==========================================================================
	// スポーン開始
	//==========================================================================
	void OnSpawned()
	{
		// Resetting move_state_ lets Update choose a state once for this spawn.
		move_state_ = false;

		NewFlagCheck();
	}

	//==========================================================================
	// 更新
	//==========================================================================
	void Update()
	{
		// move_state_ is set after the choice, so the transition runs on just one frame per spawn.
		if (!move_state_)
		{
			if (new_flag_)
			{
				NextState("NewCharacter");
			}
			else
			{
				// While an introduction is still playing, it is ended first, and NextCallback then
				// moves to "HomeMain".
				if (HomeCharacterManager.is_adv_play)
				{
					//新キャラ紹介中はログイン処理を止めず配置された位置に帰らせる
					HomeCharacterManager.EndCharacterIntroduce(NextCallback);
				}
				else
				{
                    NextState("HomeMain");
				}

                // The tutorial system is notified only when no character is waiting, using this
                // class name as the key.
                GameSystem.instance.tutorial_system.Call_OnCommunicationEnded(typeof(HomeNewCharacterCheck).Name);
			}
			move_state_ = true;
		}
	}

	//==========================================================================
	// 終了コールバック
	//==========================================================================
	private void NextCallback()
	{
		// The handler is removed from all_login_end_callback_ before moving on so that it does not
		// fire again.
		HomeCharacterManager.all_login_end_callback_ -= NextCallback;

		NextState("HomeMain");
	}
}
