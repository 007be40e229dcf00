/*
 * Starts a quest on the server, then charges the mission's stamina locally. It loads the reply's
 * floor data into the battle setup before invoking end_api_. Stamina is taken even when result is
 * 0, which is only logged.
 */
using UnityEngine;
using WebClient.API.quest;
using WebClient.API;
using WebClient.Enum;
using tm;
using tm.Extensions;
using System;

public class questStartAPI : MenuAPIBase<questStartResponse, WebClient.API.quest.questStartAPI>
{
    public Action end_api_;
    public questStartAPI() { }

    public void Request(string in_session_id, int in_mission_id, int in_party, string in_friend_data, int mission_type)
    {
        Initialize();
        API_.Request(in_session_id, in_mission_id, in_party, in_friend_data, mission_type);
    }

    protected override void Success(questStartResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";
            Debug.Log(message.Red().Large());
        }

        // The cost comes from mission_system.mission_stamina, not from the reply, so the deduction
        // uses whatever value mission_system holds when the reply arrives.
        GameSystem.instance.data_system.user_param.stamina -= GameSystem.instance.data_system.mission_system.mission_stamina;

        // バトル情報に必要なものを設定する
        QuestDataSystem quest_data_system = GameSystem.instance.data_system.quest_data_system;
        quest_data_system.quest_data.SetWaveData(res.floorData);

        BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
        Debug.Log(" Kizuna_Gauge_Coefficient = " + res.floorData.kizuna_ratio);
        battle_data_system.Kizuna_Gauge_Coefficient = res.floorData.kizuna_ratio;

        // リトライを使用したフラグをリセット
        GameSystem.instance.data_system.data_param.return_mission_ = 0;

        // Called last, so the callback sees stamina, wave data and the gauge coefficient already
        // updated.
        if (end_api_ != null)
            end_api_();
    }
}
