/*
 * Sends an arena battle result for an opponent and, on success, clears and saves the in-battle
 * backup flag. It then adds the returned medals and score to the arena totals, syncs the medal
 * item count, and stores exp and stones in the quest result data.
 */
using WebClient.API.arena;
using UnityEngine;
using UnityEngine.UI;
using tm.Extensions;

public class arenaResultAPI : MenuAPIBase<WebClient.API.arena.arenaResultResponse, WebClient.API.arena.arenaResultAPI>
{
	override protected void Success(WebClient.API.arena.arenaResultResponse res)
	{
		//--インバトルoff
		base.Success(res);
		GameSystem.instance.backup_system.battle_backup_system_.SetInTheBattleFlag(BACKUP_SCENE.NONE);
		GameSystem.instance.backup_system.battle_backup_system_.SaveParam();

		if (res.result == 0)
		{
			string err = string.Empty;
			err += "データにエラーがありそうです\n";
			err += res.result.ToString() + "\n";
			var logger = err.Red().Large();
			Debug.Log(logger);
		}

		var arena_system = GameSystem.instance.data_system.arena_system;
		arena_system.add_medal = res.arena_arena_result.battle_medal;
		arena_system.medal += arena_system.add_medal;
		arena_system.add_stone = res.arena_arena_result.stone;
		// The medal item must already be in item_list, because Find returns null otherwise; its
		// count is set to the new medal total, not incremented.
		GameSystem.instance.data_system.user_param.item_list.Find((s_) => s_.id == ArenaSystem.ITEM_ID_MEDAL).item_count = arena_system.medal;

		arena_system.add_score = res.arena_arena_result.battle_score;
		arena_system.self_data.score += arena_system.add_score;
		arena_system.add_exp = res.arena_arena_result.exp;

		var quest = GameSystem.instance.data_system.quest_data_system;
		quest.result_data.exp = res.arena_arena_result.exp;
		quest.result_data.material = res.arena_arena_result.stone;
	}

	public void Request(string in_session_id, int in_opponent_user_id, int in_battle_result)
	{
		Initialize();

		this.API_.Request(in_session_id, in_opponent_user_id, in_battle_result);
	}
}
