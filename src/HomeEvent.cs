/*
 * Decides on entering home whether to play an event story. The last played event id is kept in
 * PlayerPrefs, and the first demo in demo_list with a higher demo_id is set up as an adventure and
 * started. Otherwise, or in the newbie tutorial, it moves to the next state.
 */
using UnityEngine;

public class HomeEvent : MenuPrefabBase {
	void Start () {
        var game_system = GameSystem.instance;
		if (!game_system.tutorial_system.is_newbie_tutorial) {
            // A nonzero pending id is written to "View_Home_Event" and reset to 0, so the id set
            // below gets recorded on a later visit.
            if (game_system.data_system.menu_system.home_event_play_id_ != 0) {
                PlayerPrefs.SetInt("View_Home_Event", game_system.data_system.menu_system.home_event_play_id_);
                PlayerPrefs.Save();
                game_system.data_system.menu_system.home_event_play_id_ = 0;
            }

			int view_event_id = 0;
			foreach (var demo in GameSystem.instance.data_system.menu_system.demo_list) {
				if (PlayerPrefs.HasKey ("View_Home_Event")) {
					view_event_id = PlayerPrefs.GetInt ("View_Home_Event");
				} else {
					view_event_id = game_system.data_system.menu_system.home_event_play_id_;
				}
				// E.g. a stored id of 3 with demo ids 2, 3 and 5 in list order selects 5; the
				// first match in list order wins, not the lowest id.
				if (view_event_id < demo.demo_id) {
					game_system.data_system.menu_system.home_event_play_id_ = demo.demo_id;
					game_system.data_system.adventure_data_system.adventure_path = "data/story/event/";
                    game_system.data_system.menu_system.is_event_episode_ = true;
                    game_system.data_system.adventure_data_system.adventure_file = demo.adv_name;
					game_system.data_system.adventure_data_system.voice_id = -1;
					game_system.data_system.quest_data_system.scene_count = 0;
					game_system.data_system.quest_data_system.scene_list.Clear ();
					// The scene list queues "Adventure" then "Home", with scene_count reset to 0
					// above.
					game_system.data_system.quest_data_system.scene_list.Add ("Adventure");
					game_system.data_system.quest_data_system.scene_list.Add ("Home");

					NextState ("Adventure");
					return;
				}
			}
		}
		EndEvent ();
	}

	void EndEvent () {
		NextState ();
	}
}
