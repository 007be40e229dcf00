/*
 * Sends the session id to the updateOpenSpeedRunFlag endpoint; Success adds nothing to the base
 * handling.
 */
using UnityEngine;
using WebClient.API.user;

public class updateOpenSpeedRunFlag : MenuAPIBase<updateOpenSpeedRunFlagResponse, updateOpenSpeedRunFlagAPI>
{
    public updateOpenSpeedRunFlag() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id);    
    }

    protected override void Success(updateOpenSpeedRunFlagResponse res)
    {
        base.Success(res);
    }
}
