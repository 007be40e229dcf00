/*
 * Start moves straight to Success without a request. Request sends the session and mission id to
 * startSpeedrunAPI; the parameterless StartCoroutine method calls it, polls until is_end and picks
 * Success or Failure by is_error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;

public class MenuStartSpeedrunAPI : MenuPrefabBase
{
	GameSystem game_system_;
	startSpeedrunAPI start_speedrun_api_ = new startSpeedrunAPI();

	// Use this for initialization
	void Start () {
		NextState("Success");
	}

	void Request()
	{
		UserParam user_param = game_system_.data_system.user_param;
		QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

		string session_id = user_param.session_id;
		int mission_id = quest_data_system.mission_id;

		start_speedrun_api_.Request(session_id, mission_id);
	}

	IEnumerator StartCoroutine()
	{
		Request();
		
		//終了するまで何もしない
		while (true)
		{
			if (start_speedrun_api_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		if (start_speedrun_api_.is_error == false)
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
