/*
 * Saves three speed run parties of four slots each on the server, then calls SaveParam locally.
 * SaveParam runs even when result is 0, which is only logged.
 */
using UnityEngine;
using WebClient.API.quest;
using tm;
using System;

public class setSpeedRunPartyAPI : MenuAPIBase<setPartySpeedrunResponse, setPartySpeedrunAPI>
{
    public Action end_api_;
    public setSpeedRunPartyAPI() { }

    /// <summary>
    /// Takes twenty-four ints, ordered party 1 to 3, then slot 0 to 3 within each party, then cos
    /// before wea within each slot. Parties are numbered from 1 and slots from 0.
    /// </summary>
    public void Request(
        int party_1_cos_0,
        int party_1_wea_0,
        int party_1_cos_1,
        int party_1_wea_1,
        int party_1_cos_2,
        int party_1_wea_2,
        int party_1_cos_3,
        int party_1_wea_3,
        int party_2_cos_0,
        int party_2_wea_0,
        int party_2_cos_1,
        int party_2_wea_1,
        int party_2_cos_2,
        int party_2_wea_2,
        int party_2_cos_3,
        int party_2_wea_3,
        int party_3_cos_0,
        int party_3_wea_0,
        int party_3_cos_1,
        int party_3_wea_1,
        int party_3_cos_2,
        int party_3_wea_2,
        int party_3_cos_3,
        int party_3_wea_3)
    {
        Initialize();
        // Values are forwarded in exactly the parameter order after session_id, so any reordering
        // here shifts every later value into the wrong slot.
        API_.Request(session_id,

        party_1_cos_0,
        party_1_wea_0,
        party_1_cos_1,
        party_1_wea_1,
        party_1_cos_2,
        party_1_wea_2,
        party_1_cos_3,
        party_1_wea_3,
        party_2_cos_0,
        party_2_wea_0,
        party_2_cos_1,
        party_2_wea_1,
        party_2_cos_2,
        party_2_wea_2,
        party_2_cos_3,
        party_2_wea_3,
        party_3_cos_0,
        party_3_wea_0,
        party_3_cos_1,
        party_3_wea_1,
        party_3_cos_2,
        party_3_wea_2,
        party_3_cos_3,
        party_3_wea_3);
    }

    protected override void Success(setPartySpeedrunResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            Debug.Log("データにエラーがありそうです");
        }
        GameSystem.instance.data_system.SaveParam();
    }
}
