/*
 * Sends a defense record's battle result with the given session and, on success, sets the arena
 * medal and score from the response.
 */
using WebClient.API.arena;
using UnityEngine;
using tm.Extensions;

public class defenseArenaResultAPI : MenuAPIBase<WebClient.API.arena.defenseArenaResultResponse, WebClient.API.arena.defenseArenaResultAPI>
{
	override protected void Success(WebClient.API.arena.defenseArenaResultResponse res)
	{
		base.Success(res);

		if (res.result == 0)
		{
			string err = string.Empty;
			err += "データにエラーがありそうです\n";
			err += res.result.ToString() + "\n";
			var logger = err.Red().Large();
			Debug.Log(logger);
		}

		var arena_system = GameSystem.instance.data_system.arena_system;
		// Unlike arenaResultAPI, these values overwrite medal and score instead of adding to them,
		// and no backup flag is cleared here.
		arena_system.medal = res.arena_arena_result.battle_medal;
		arena_system.self_data.score = res.arena_arena_result.battle_score;
	}

	public void Request( string in_session_id , int in_defense_recoad_id  , int in_battle_result )
	{
		Initialize();

		this.API_.Request(in_session_id , in_defense_recoad_id, in_battle_result);
	}
}
