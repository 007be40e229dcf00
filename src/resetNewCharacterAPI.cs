/*
 * Sends a session id and a character id, given as a string, to the resetNewCharacter endpoint.
 * Success itself only logs an error message, including the result, when result is 0.
 */
using UnityEngine;
using WebClient.API.character;
using tm;
using tm.Extensions;

public class resetNewCharacterAPI : MenuAPIBase<resetNewCharacterResponse, WebClient.API.character.resetNewCharacterAPI>
{
    public resetNewCharacterAPI() { }

    public void Request(string in_session_id, string in_character_id)
    {
        Initialize();
        API_.Request(in_session_id, in_character_id);
    }

    protected override void Success(resetNewCharacterResponse res)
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
