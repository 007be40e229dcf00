/*
 * Sends an arena boss battle result and, on success, clears and saves the in-battle backup flag,
 * adds the returned medals and gems to the arena totals, and stores exp and stones in the quest
 * result data.
 */
using WebClient.API.arena;
using UnityEngine;
using UnityEngine.UI;
using tm.Extensions;

public class arenaBossBattleResultAPI : MenuAPIBase<WebClient.API.arena.arenaBossBattleResultResponse, WebClient.API.arena.arenaBossBattleResultAPI>
{
	override protected void Success(WebClient.API.arena.arenaBossBattleResultResponse res)
	{
		//--インバトルoff
		base.Success(res);
		
		// The flag is reset to NONE and saved at once, so the stored backup no longer marks a
		// battle in progress.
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
		// add_* hold only this battle's reward, while medal and gem are running totals; stone is
		// recorded but not added to any total here.
		arena_system.add_medal = res.boss_battle_result.battle_medal;
		arena_system.medal += arena_system.add_medal;
		arena_system.add_stone = res.boss_battle_result.stone;
		arena_system.add_gem = res.boss_battle_result.gem;
		arena_system.gem += arena_system.add_gem;

		var quest = GameSystem.instance.data_system.quest_data_system;
		quest.result_data.exp = res.boss_battle_result.exp;
		quest.result_data.material = res.boss_battle_result.stone;
	}

	public void Request(string in_session_id, int in_boss_mission_id, int in_battle_result)
	{
		Initialize();

		this.API_.Request(in_session_id, in_boss_mission_id, in_battle_result);
	}
}
