/*
 * Sends the session id to the updateOpenArenaFlag endpoint; Success adds nothing to the base
 * handling.
 */
using UnityEngine;
using WebClient.API.user;

public class updateOpenArenaFlagAPI : MenuAPIBase<updateOpenArenaFlagResponse, WebClient.API.user.updateOpenArenaFlagAPI>
{
    public updateOpenArenaFlagAPI() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id);    
    }

    protected override void Success(updateOpenArenaFlagResponse res)
    {
        base.Success(res);
    }
}
