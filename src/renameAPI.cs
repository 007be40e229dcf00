/*
 * Sends a new user name, logging it before Initialize runs. The response log is replaced by one
 * that shows the response's ToString and its result.
 */
using UnityEngine;
using WebClient.API.user;
using tm.Extensions;

public class renameAPI : MenuAPIBase<renameResponse, WebClient.API.user.renameAPI>
{
    public renameAPI() { }

    public void Request(string new_name)
    {
        LogOnRequest(new object[] { "new_name : " + new_name });
        Initialize();
        API_.Request(session_id, new_name);
    }

    protected override void LogResponse(renameResponse response)
    {
        string message = "";
        message += response.ToString().Large().Blue() + "\n";
        message += "response.result: " + response.result + "\n";
        Debug.Log(message);
    }
}
