/*
 * Holds the shared state for one quest run: mission id, wave, floor and event counters, the loaded
 * quest and event data, status flags and the rewards in result_data. Init and Reset zero the same
 * five counters. End calls Reset, then clears quest sounds, unloads battle effects and animators,
 * despawns the pooled "Character" objects and turns auto-play off. GetEventData and
 * GetCategoryData only forward to quest_event_data, which must be assigned before either is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestDataSystem : MonoBehaviour
{
	public int mission_id;
	public int party = 0;
	public int quest_wave_id = 0;
	public int quest_wave_max = 0;				// wave数
	public int quest_battle_wave_max = 0;			// バトルルームのwave数
	public int quest_event_id = 0;
	public int quest_floor = 0;
	public int quest_floor_max = 3;
	public QuestData quest_data = null;
	public QuestEventData quest_event_data = null;
	public bool is_event = false;
	public bool is_result = false;
	public bool is_success = false;
	public bool is_mission = false;
	public bool is_quest = false;
	public bool is_start = false;
	public string quest_path = "data/wave/";
	public string quest_file = "wave_00";
	public int	scene_count = 0;
	/// <summary>
	/// Init, Reset and End never clear this object, so rewards stay here until the field is
	/// replaced.
	/// </summary>
	public ResultData result_data = new ResultData();
	public List<string> scene_list = new List<string>();
	public string	friend_data = string.Empty;
	[System.Serializable]
	public class ItemData
	{
		public int		drop_id;
		public int		drop_cnt;
		public int		is_new;
		public int		rarity;
	}
	[System.Serializable]
	public class ResultData
	{
		public bool				is_piece = false;
		public int				exp = 0;
		public int				rank_up = 0;
		public int				gold = 0;
		public int				total_exp = 0;
		public int				material = 0;
		public List<ItemData>	drop = new List<ItemData>();
		public List<WebClient.Struct.ItemInfo> nodeath_reward =
			new List<WebClient.Struct.ItemInfo> ();
	}
	/// <summary>
	/// Zeroes only the wave, event and scene counters. It leaves quest_floor, mission_id, the flags
	/// and result_data unchanged, and does the same work as Reset.
	/// </summary>
	public void Init()
	{
		Debug.Log("++++" + GetType().ToString() + ".Init()");
		quest_wave_id = 0;
		quest_wave_max = 0;
		quest_battle_wave_max = 0;
		quest_event_id = 0;
		scene_count = 0;
	}
	public void Reset()
	{
		Debug.Log("++++" + GetType().ToString() + ".Reset()");
		quest_wave_id = 0;
		quest_wave_max = 0;
		quest_battle_wave_max = 0;
		quest_event_id = 0;
		scene_count = 0;
	}
	public void End()
	{
		Debug.Log("++++" + GetType().ToString() + ".End()");

		GameSystem	game_system = GameSystem.instance;
		// Counters are zeroed first, then the quest's sounds, battle resources and pooled
		// characters are released.
		Reset();

		game_system.sound_ctrl.SoundDataClear("sound_quest");

		game_system.data_system.battle_data_system.effect_resources_manager.Unload();
		game_system.data_system.battle_data_system.resources_manager_.AnimatorAllUnload();
		game_system.pool_system.DespawnAll("Character");

		// Auto-play is switched off and play_time goes back to 1, so the next session does not
		// inherit them.
		game_system.data_system.user_param.play_auto = false;
		game_system.data_system.user_param.play_time = 1;

	}
	public QuestEventData.Event GetEventData()
	{
		// Returns null when no loaded event has this mission id. It throws NullReferenceException
		// if quest_event_data was never set.
		return quest_event_data.GetEventData(mission_id);
	}
	public QuestEventData.CategoryParam GetCategoryData(int in_category_id, int in_type, int in_depth, int in_party, int in_personal, int in_charaid)
	{
		return quest_event_data.GetCategoryData(in_category_id, in_type, in_depth, in_party, in_personal, in_charaid);
	}
}
