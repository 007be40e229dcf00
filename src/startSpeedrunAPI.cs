using UnityEngine;
using WebClient.API.quest;
using WebClient.Enum;
using tm.Extensions;
using System;

/// <summary>
/// Starts a speed run floor, takes stamina and keeps the reply as the current floor data.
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
        // Stamina is taken from the stored mission value, as in questStartAPI.
        GameSystem.instance.data_system.user_param.stamina -= GameSystem.instance.data_system.mission_system.mission_stamina;

        var speedrun_sys = system.data_system.speedrun_system;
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
