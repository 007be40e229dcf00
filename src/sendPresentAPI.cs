/*
 * Sends a present id and a character id for the session to the sendPresent endpoint. Success
 * itself only logs an error message when the result is 0.
 */
using UnityEngine;
using WebClient.API.character;
using tm;
using tm.Extensions;

public class sendPresentAPI : MenuAPIBase<sendPresentResponse, WebClient.API.character.sendPresentAPI>
{
    public sendPresentAPI() { }

    public void Request(string in_session_id, int in_present_id, int in_character_id)
    {
        Initialize();
        API_.Request(in_session_id, in_present_id, in_character_id);
    }

    protected override void Success(sendPresentResponse res)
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
