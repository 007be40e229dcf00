/*
 * On Start, sends a quest start with the session id, mission id, party and friend data from
 * quest_data_system. It polls until the request ends, then moves to Success or Failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;
using WebClient.API.user;
using WebClient.API.quest;

public class MenuMissionStartQuestAPI : MenuPrefabBase
{
	GameSystem game_system_;
	questStartAPI quest_start_api_ = new questStartAPI();

	// Use this for initialization
	void Start () {
		// Cached before the coroutine starts because Request reads it.
		game_system_ = GameSystem.instance;
		StartCoroutine(QuestStartCoroutine());
	}

	public void Request()
	{
		UserParam user_param = game_system_.data_system.user_param;
		QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

		string session_id = user_param.session_id;
		int mission_id = quest_data_system.mission_id;
		int party = quest_data_system.party;
		string friend_data_str = quest_data_system.friend_data;

		quest_start_api_.Request(session_id, mission_id, party, friend_data_str, 7);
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
		
		// The result is read on the frame is_end is seen, with no extra frame first; the last
		// yield runs after NextState.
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
