/*
 * Starts an arena match against an opponent user. From the reply, it sets up the battle
 * parameters, the victory bonus flag and one enemy entry per opponent memoria. It then spends one
 * arena point, stamps the pause time and calls the Init callback, followed by end_api_. An empty
 * opponent list is only logged, and setup continues with an empty enemy list.
 */
using System.Collections.Generic;
using UnityEngine;
using WebClient.API.arena;
using WebClient.Enum;
using tm;
using tm.Extensions;
using WebClient.Struct;
using System;

public class startArenaAPI : MenuAPIBase<startArenaResponse, WebClient.API.arena.startArenaAPI>
{
    /// <summary>
    /// Set through Init; it stays null when Init is not called or is given no callback.
    /// </summary>
    private Action end_call_back_;

    public Action end_api_;

    public startArenaAPI() { }

    public void Init(Action end_api_call_back = null)
    {
        end_call_back_ = end_api_call_back;
    }

    /// <summary>
    /// アリーナ開始の通信
    /// </summary>
    public void Request(string in_session_id, int opponent_user_id)
    {
        Initialize();
        API_.Request(in_session_id, opponent_user_id);
    }

    protected override void Success(startArenaResponse res)
    {
        base.Success(res);
        if (res.arena_start_arena.opponent_memorias.Count == 0)
        {
            Debug.Log("データにエラーがありそうです\n" .Red().Large());
        }

        GameSystem system = GameSystem.instance;
        QuestDataSystem quest_system = system.data_system.quest_data_system;

        quest_system.quest_data.SetBattleData();

        system.data_system.data_param.seed = res.arena_start_arena.seed;
        system.data_system.data_param.quest_bgm_id = 0;
        system.data_system.data_param.battle_bgm_id = res.arena_start_arena.battle_bgm;
        system.data_system.data_param.battle_boss_bgm_id = res.arena_start_arena.battle_bgm;
        system.data_system.data_param.battle_limited_turn = 100;
        system.data_system.data_param.chain_bonus_package_id_boss = 0;
        system.data_system.data_param.chain_bonus_package_id_normal = 0;

        // True only when victory_effect_flag is exactly 1; 0, 2 or any other value gives false.
        GameSystem.instance.data_system.arena_system.bonus_add_parameter =
            (res.arena_start_arena.victory_effect_flag == 1) ? true : false;


        // A new list is made each time, so enemies from a previous match never carry over.
        system.data_system.arena_system.battle_pvpenemy_equip_data = new List<BattlePvPEnemyData>();

        //memoria Data
        foreach (OpponentMemoria enemy in res.arena_start_arena.opponent_memorias)
        {
            SetMemoriaData(enemy); 
        }

        system.data_system.user_param.arena_point -= 1;
        system.data_system.menu_system.pause_time = DateTime.Now;
        // Init's callback runs before end_api_, and both run after all the state above is set.
        if (end_call_back_ != null)
            end_call_back_();

        if (end_api_ != null)
            end_api_();
    }

    private void SetMemoriaData(OpponentMemoria enemy)
    {
        BattlePvPEnemyData add_data = new BattlePvPEnemyData();
        add_data.costume_ = new UserEquipParam(enemy.costume_equip_data);

        add_data.weapon_ = new UserEquipParam(enemy.weapon_equip_data);

        GameSystem.instance.data_system.arena_system.battle_pvpenemy_equip_data.Add(add_data);

    }

    /// <summary>
    /// Logs the error code and message, then defers to the base failure handling.
    /// </summary>
    protected override void Failure(WebClient.API.ErrorClass in_error)
    {
        Debug.Log("API Error code = " + in_error.code + " / msg = " + in_error.message);
        base.Failure(in_error);
    }
}
