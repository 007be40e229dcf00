/*
 * Starts a boss battle and, from the reply, sets the battle seed, one BGM id for both normal and
 * boss music, a 100-turn limit and zeroed chain bonus packages. It then spends one arena point,
 * stamps the pause time and calls end_api_.
 */
using UnityEngine;
using WebClient.API.arena;
using WebClient.Enum;
using tm;
using System;

public class startBossBattleAPI : MenuAPIBase<startBossBattleResponse, WebClient.API.arena.startBossBattleAPI>
{
    public Action end_api_;
    public startBossBattleAPI() { }

    /// <summary>
    /// ボスバトル開始の通信
    /// </summary>
    public void Request(string in_session_id, int in_boss_battle_id)
    {
        Initialize();
        API_.Request(in_session_id, in_boss_battle_id);
    }

    protected override void Success(startBossBattleResponse res)
    {
        base.Success(res);
        GameSystem system = GameSystem.instance;
        QuestDataSystem quest_system = system.data_system.quest_data_system;

        quest_system.quest_data.SetBattleData();

        system.data_system.data_param.seed = res.seed;
        system.data_system.data_param.battle_bgm_id = res.battle_bgm;
        system.data_system.data_param.battle_boss_bgm_id = res.battle_bgm;
        system.data_system.data_param.battle_limited_turn = 100;
        system.data_system.data_param.chain_bonus_package_id_boss = 0;
        system.data_system.data_param.chain_bonus_package_id_normal = 0;

        // Spends from the same arena_point counter that startArenaAPI uses.
        system.data_system.user_param.arena_point -= 1;
        system.data_system.menu_system.pause_time = DateTime.Now;

        // Called last, so the callback sees the updated parameters.
        if (end_api_ != null)
            end_api_();
    }
}
