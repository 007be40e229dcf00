/*
 * A menu state that settles the arena ranking reward before moving on. When
 * launcher_info[3].pop_up_flag is 1, it requests the reward with a loading spinner and goes to
 * "Success" or "Failure". Otherwise it clears the ranking and the reward list and goes to
 * "Success".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;
using WebClient;

public class HomeArenaRewardConnect : MenuPrefabBase 
{
	/// <summary>
	/// Created once per component, so the same request object is used again if the state is spawned
	/// again.
	/// </summary>
	arenaGetRankingRewardAPI listAPI_ = new arenaGetRankingRewardAPI();
	// Initialize
	void OnSpawned()
	{
        // Requires launcher_info to have at least four entries.
        if (GameSystem.instance.data_system.menu_system.launcher_info[3].pop_up_flag == 1)
        {
            PlayLoadingAnim();
            StartCoroutine(ConnectCoroutine());
        }
        else
        {
            StartCoroutine(NormalCoroutine());
        }
	}

	IEnumerator ConnectCoroutine ()
	{
		listAPI_.Request();

		// Polls is_end once per frame, with no time limit.
		while(true)
		{
			if(listAPI_.is_end == true)
			{
				break;
			}
            yield return null;
        }

		if(listAPI_.is_error == true) {
			StopLoadingAnim();
			// connect_number counts consecutive failed requests. A successful request sets it back
			// to 0.
			GameSystem.instance.data_system.arena_system.connect_number += 1;
			NextState("Failure");
			yield break;
		}

		StopLoadingAnim();

        GameSystem.instance.data_system.arena_system.connect_number = 0;

		NextState("Success");
		yield return null;
	}

	IEnumerator NormalCoroutine ()
	{
		GameSystem game_system = GameSystem.instance;
		ArenaSystem arena_system = game_system.data_system.arena_system;

		yield return null;

		// After one frame, this sets the ranking to 0 and empties the reward list, then reports
		// "Success".
		arena_system.ranking = 0;
		arena_system.reward_prize_list.Clear();

		NextState("Success");
		yield return null;
	}	

	/// <summary>
	/// Sets the ranking to 1 and adds the same ArenaReward instance four times, so the list holds
	/// four references to one medal entry with a count of 1.
	/// </summary>
	void DummyReward () {

		GameSystem game_system = GameSystem.instance;
		ArenaSystem arena_system = game_system.data_system.arena_system;

		// ランキングの整理
		arena_system.ranking = 1;
		arena_system.reward_prize_list.Clear();
		// 報酬を振り分ける
		WebClient.Struct.ArenaReward ar = new WebClient.Struct.ArenaReward();
		ar.reward_master_id = ArenaSystem.ITEM_ID_MEDAL;
		ar.reward_count = 1;
		
		arena_system.reward_prize_list.Add(ar);
		arena_system.reward_prize_list.Add(ar);
		arena_system.reward_prize_list.Add(ar);
		arena_system.reward_prize_list.Add(ar);
		Debug.Log ("ConvReward "+arena_system.ranking);
		Debug.Log ("arena_system.reward_prize_list.Count "+arena_system.reward_prize_list.Count);
	}

	// ローディングスピナ起動
	void PlayLoadingAnim()
	{
		Debug.Log ("GameSystem.instance.button_system.state "+GameSystem.instance.button_system.state);
		GameSystem.instance.loading.play();
		// Buttons are off while the spinner runs, and StopLoadingAnim sets them to All.
		GameSystem.instance.button_system.state = ButtonState.Off;
	}

	// ローディングスピナ停止
	void StopLoadingAnim()
	{
		GameSystem.instance.loading.end();
		GameSystem.instance.button_system.state = ButtonState.All;
	}
}
