/*
 * On start, resets the quest mission id to 0, then moves on to the next state.
 */
using UnityEngine;

public class MissionInit : MenuPrefabBase
{
	private void Start()
	{
		GameSystem.instance.data_system.quest_data_system.mission_id = 0;
		NextState();
	}
}
