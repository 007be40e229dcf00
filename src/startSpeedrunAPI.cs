using UnityEngine;
using WebClient.API.quest;
using WebClient.Enum;
using tm.Extensions;
using System;

/// <summary>
/// Starts a speed run floor (the first one takes the area's stamina) and keeps the reply as the
/// current floor data.
/// </summary>
public class startSpeedrunAPI : MenuAPIBase<startSpeedrunResponse, WebClient.API.quest.startSpeedrunAPI>{

    public Action end_api_;

    public startSpeedrunAPI() { }

    public void Request(string in_session_id, int in_mission_id)
    {
        Initialize();

        API_.Request(in_session_id, in_mission_id);
    }

    protected override void Success(startSpeedrunResponse res)
    {
        base.Success(res);
        // A next_floor of 0 is only logged.
        if (res.next_floor == 0)
        {
            string _message = string.Empty;
            _message += "データにエラーがありそうです\n";

            Debug.Log(_message.Red().Large());
        }

        GameSystem system = GameSystem.instance;
        var speedrun_sys = system.data_system.speedrun_system;

        // The run's first floor costs the area's stamina (none on a free day, flee_flag 1), as the
        // party screen showed and checked; the later floors of the run cost nothing.
        if (speedrun_sys.is_first_floor && speedrun_sys.flee_flag == 0
            && speedrun_sys.select_area_data < speedrun_sys.area_data_list.Count)
        {
            system.data_system.user_param.stamina -= speedrun_sys.area_data_list[speedrun_sys.select_area_data].stamina;
        }

        // The whole reply becomes the floor data that returnSpeedrunAPI later overwrites.
        speedrun_sys.floor_data = res;

        // バトル情報に必要なものを設定する
        QuestDataSystem quest_data_system = system.data_system.quest_data_system;
        quest_data_system.quest_data.SetWaveData(res.floorData);

        BattleDataSystem battle_data_system = system.data_system.battle_data_system;
        battle_data_system.Kizuna_Gauge_Coefficient = res.floorData.kizuna_ratio;

        if (end_api_ != null) end_api_();
    }
}
