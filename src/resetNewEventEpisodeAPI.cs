/*
 * Sends a session id and an integer character id to the resetNewEventEpisode endpoint. Success
 * logs the request object and the result on every reply, and adds an error message when result is
 * 0; it sets no data itself.
 */
using UnityEngine;
using WebClient.API.user;
using tm;
using tm.Extensions;

public class resetNewEventEpisodeAPI : MenuAPIBase<resetNewEventEpisodeResponse, WebClient.API.user.resetNewEventEpisodeAPI>
{
    public resetNewEventEpisodeAPI() { }

	public void Request(string in_session_id, int in_character_id)
    {
        Initialize();
	    API_.Request(in_session_id, in_character_id);
    }

    protected override void Success(resetNewEventEpisodeResponse res)
    {
        base.Success(res);
        Debug.Log(API_.ToString().Large().Blue() + " Result : " + res.result);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";

            Debug.Log(message.Red().Large());
        }
    }
}
