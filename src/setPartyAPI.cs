/*
 * Saves a mission's four-member party, with a costume and a weapon per member, on the server and
 * then calls SaveParam locally. SaveParam runs even when result is 0, which is only logged.
 */
using UnityEngine;
using WebClient.API.quest;
using tm;
using System;

public class setPartyAPI : MenuAPIBase<setPartyResponse, WebClient.API.quest.setPartyAPI>
{
    public Action end_api_;
    public setPartyAPI() { }

    public void Request(int mission_id,
        int member1_cos, int member1_weapon,
        int member2_cos, int member2_weapon,
        int member3_cos, int member3_weapon,
        int member4_cos, int member4_weapon)
    {
        Initialize();
        // Arguments go in member order, with costume before weapon, matching the parameter list.
        API_.Request(session_id, mission_id,
             member1_cos, member1_weapon,
             member2_cos, member2_weapon,
             member3_cos, member3_weapon,
             member4_cos, member4_weapon);
    }

    protected override void Success(setPartyResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            Debug.Log("データにエラーがありそうです");
        }
        GameSystem.instance.data_system.SaveParam();
    }
}
