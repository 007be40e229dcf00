/*
 * Loading step for the party screen. Start picks BGM by battle type and starts a chain of
 * coroutines, each polling its API request once per frame. User data comes first; on success the
 * stamina bar is refreshed and GetStart chooses the defense party, arena attack party or mission
 * party request. Normal battles then also fetch the following list and append the recommended list
 * to menu_system.follow_list. Every ending calls loading.end, matching the single loading.play,
 * before moving to Success or Failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API;
using WebClient.API.user;
using System.Security.Cryptography;
using FollowAPI;

public class MenuGetPartyAPI : MenuPrefabBase
{
	getPartyAPI getPartyAPI_ = new getPartyAPI();
	arenaGetDefensePartyAPI arenaGetDefensePartyAPI_ = new arenaGetDefensePartyAPI();
	arenaGetAttackPartyAPI arenaGetAttackPartyAPI_ = new arenaGetAttackPartyAPI();

	FollowingListAPI followingListAPI_ = new FollowingListAPI();
	RecommendedListAPI recommendedListAPI_ = new RecommendedListAPI();
	getUserDataAPI getUserDataAPI_ = new getUserDataAPI();

	void Start()
	{
        if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
            GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_speedrun_0001", true);
        }
        else
        {
            GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_mission_0001", true);
        }

		if (GameSystem.instance.data_system.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.ARENA)
		{
			// Outside arena battles defense_team is reset to false before GetStart reads it.
			GameSystem.instance.data_system.arena_system.defense_team = false;
		}
		StartCoroutine(GetAllInventoryCoroutine());
	}

	IEnumerator GetAllInventoryCoroutine()
	{
		GameSystem.instance.loading.play();

		getUserDataAPI_.Request();
		
		while (true)
		{
			if (getUserDataAPI_.is_end)
			{
				break;
			}
			
			// Checks is_end once per frame; the extra yield after the loop waits one more frame
			// before reading is_error.
			yield return null;
		}

		//1フレーム開けて
		yield return null;
		
		//成功したら、続く
		if (getUserDataAPI_.is_error == false)
		{
            // Needs an active scene object named StaminaWindow that has a MenuStatusBar.
            GameObject.Find("StaminaWindow").GetComponent<MenuStatusBar>().SetParam(GameSystem.instance.data_system.user_param);
			GetStart();

		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}
		
	}

	private void GetStart()
	{
		DataSystem data_system = GameSystem.instance.data_system;

		// defense_team is checked before battle type, so an arena battle with defense_team set
		// fetches the defense party, not the attack party.
		if (data_system.arena_system.defense_team)
		{
			StartCoroutine(GetDefensePartyCoroutine());
		}
		else if (data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
		{
			StartCoroutine(GetAttackPartyCoroutine());
		}
		else
		{
			StartCoroutine(GetPartyCoroutine());
		}
	}

	IEnumerator GetAttackPartyCoroutine()
	{
		arenaGetAttackPartyAPI_.Request();

		while (true)
		{
			if (arenaGetAttackPartyAPI_.is_end)
			{
				break;
			}

			yield return null;
		}

		yield return null;

		if (arenaGetAttackPartyAPI_.is_error == false)
		{
			GameSystem.instance.loading.end();
			NextState("Success");
		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}

	}

	IEnumerator GetDefensePartyCoroutine()
	{
		arenaGetDefensePartyAPI_.Request();
		
		while (true)
		{
			if (arenaGetDefensePartyAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		yield return null;
		
		if (arenaGetDefensePartyAPI_.is_error == false)
		{
			GameSystem.instance.loading.end();
			NextState("Success");
		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}

	}
	
	public void GetPartyRequest()
	{
		// Speed runs always send 2001. Missions whose third decimal digit is 1, 5 or 6 send 1000,
		// and all others send their own id; e.g. 10512 has digit 5 and sends 1000.
		int mission_id = GameSystem.instance.data_system.quest_data_system.mission_id;
		
		if(GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN) {
			mission_id = 2001;
		} else if (CheckMainMission(mission_id)) {
			mission_id = 1000;
		}

		getPartyAPI_.Request(mission_id);
	}

	IEnumerator GetPartyCoroutine()
	{
		GetPartyRequest();
		
		while (true)
		{
			if (getPartyAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		yield return null;
		
		if (getPartyAPI_.is_error == false)
		{
			// Only NORMAL battles go on to the follow and recommended lists; other types finish
			// here with Success.
			if(GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL) {
				StartCoroutine(GetFollowCoroutine());
			}

			else
			{
				// とりあえずフォロー一覧は映してないので、かくが
				GameSystem.instance.loading.end();
				NextState("Success");	
			}

		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}
		

	}

	IEnumerator GetFollowCoroutine()
	{
		followingListAPI_.Request(0, 10, true);

		while (true)
		{
			if (followingListAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		yield return null;
		
		if (followingListAPI_.is_error == false)
		{
			GameSystem.instance.data_system.menu_system.follow_list = followingListAPI_.response.ToCastedList();
			// follow_num_ is taken before recommended entries are appended, so it counts only the
			// following list.
			GameSystem.instance.data_system.menu_system.follow_num_ = GameSystem.instance.data_system.menu_system.follow_list.Count;

			StartCoroutine(GetRecommendedCoroutine());
		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}
		
	}

	IEnumerator GetRecommendedCoroutine()
	{
		recommendedListAPI_.Request(0, 10);

		while (true)
		{
			if (recommendedListAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		yield return null;
		
		
		if (recommendedListAPI_.is_error == false)
		{
			foreach(var data in recommendedListAPI_.response.ToCastedList())
			{
				// Recommended entries go after the following entries, without merging or removing
				// repeats.
				GameSystem.instance.data_system.menu_system.follow_list.Add(data);
			}
			
			GameSystem.instance.loading.end();
			NextState("Success");
		}
		else
		{
			GameSystem.instance.loading.end();
			NextState("Failure");
		}

	}

	private bool CheckMainMission(int id){
		// Reads the character at index 2 of the decimal id, e.g. "5" from 10512; an id with fewer
		// than three characters makes Substring throw.
		int chapter_number = int.Parse (id.ToString().Substring(2, 1));

		switch (chapter_number) { 
		case 1:
		case 5:
		case 6:
				return true;
		}

		return false;
	}
}
