/*
 * Sends a session id and an integer character id to the resetNewEpisode endpoint. Success itself
 * only logs an error message, including the result, when result is 0.
 */
using UnityEngine;
using WebClient.API.character;
using tm;
using tm.Extensions;

public class resetNewEpisodeAPI : MenuAPIBase<resetNewEpisodeResponse, WebClient.API.character.resetNewEpisodeAPI>
{
    public resetNewEpisodeAPI() { }

    public void Request(string in_session_id, int in_character_id)
    {
        Initialize();
        API_.Request(in_session_id, in_character_id);
    }

    protected override void Success(resetNewEpisodeResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";

            Debug.Log(message.Red().Large());
        }
    }
}
