/*
 * Requests the return-mission data for the current session and keeps the latest reply in data. A
 * result of 0 is logged, but the reply is still stored.
 */
using UnityEngine;
using WebClient.API.quest;
using tm;

public class returnMissionAPI : MenuAPIBase<returnMissionResponse, WebClient.API.quest.returnMissionAPI>
{
    /// <summary>
    /// Starts as an empty response, so data is not null before the first reply.
    /// </summary>
    returnMissionResponse data_ = new returnMissionResponse();

    public returnMissionResponse data
    {
        set { data_ = value; }
        get { return data_; }
    }

    public returnMissionAPI() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id);
    }

    protected override void Success(returnMissionResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            Debug.Log("データにエラーがありそうです");
        }

        data = res;
    }
}
