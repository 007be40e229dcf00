/*
 * Sends the session id and access token to the register endpoint; Success adds nothing to the base
 * handling.
 */
using UnityEngine;
using WebClient.API.user;
using tm;

public class registerAPI : MenuAPIBase<registerResponse, WebClient.API.user.registerAPI>
{
    public registerAPI() { }

    public void Request(string in_session_id, string in_access_token)
    {
        Initialize();
        API_.Request(in_session_id, in_access_token);
    }

    protected override void Success(registerResponse res)
    {
        base.Success(res);
    }
}
