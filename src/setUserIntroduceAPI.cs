/*
 * Sends a new introduction text and logs it before Initialize runs. The response log is replaced
 * by one that shows the response's ToString and its result.
 */
using UnityEngine;
using WebClient.API.user;
using tm;
using tm.Extensions;

public class setUserIntroduceAPI : MenuAPIBase<setUserIntroduceResponse, WebClient.API.user.setUserIntroduceAPI>
{
    public setUserIntroduceAPI() { }

    public void Request(string new_introduce)
    {
        LogOnRequest(new object[] { "send_comment : " + new_introduce });
        Initialize();
        API_.Request(session_id, new_introduce);
    }

    protected override void LogResponse(setUserIntroduceResponse response)
    {
        string message = "";
        message += response.ToString().Large().Blue() + "\n";
        message += "response.result: " + response.result + "\n";
        Debug.Log(message);
    }
}
