/*
 * Start caches GameSystem and moves straight to Success without sending a request. When run,
 * Request and QuestStartCoroutine send a quest start built from quest_data_system and pick Success
 * or Failure by is_error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;
using WebClient.API.user;
using WebClient.API.quest;

public class MenuSpeedrunStartAPI : MenuPrefabBase
{
	GameSystem game_system_;
	questStartAPI quest_start_api_ = new questStartAPI();

	// Use this for initialization
	void Start () {
		game_system_ = GameSystem.instance;
		NextState("Success");
	}

	public void Request()
	{
		UserParam user_param = game_system_.data_system.user_param;
		QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
		
		string session_id = user_param.session_id;
		int mission_id = quest_data_system.mission_id;
		int party = quest_data_system.party;
		string friend_data_str = quest_data_system.friend_data;
		
		// Sends the same fields as the mission quest start step, with 3 instead of 7 as the last
		// argument.
		quest_start_api_.Request(session_id, mission_id, party, friend_data_str, 3);
	}

	IEnumerator QuestStartCoroutine()
	{
		Request();
		
		//終了するまで何もしない
		while (true)
		{
			if (quest_start_api_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		if (quest_start_api_.is_error == false)
		{

			NextState("Success");

		}
		else
		{
			NextState("Failure");
		}
		yield return null;

		
	}
}
