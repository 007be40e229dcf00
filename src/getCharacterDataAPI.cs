/*
 * Requests one character's data. On success it only checks the result code and stores nothing.
 */
using UnityEngine;
using tm.Extensions;
using WebClient.API.character;

public class getCharacterDataAPI : MenuAPIBase<getCharacterDataResponse, WebClient.API.character.getCharacterDataAPI>
{
    //-----------------------------------
    //リクエスト
    //-----------------------------------
    public void Request(string in_session_id, string in_character_id)
    {
        Initialize();

        // Uses the session id passed in by the caller, not the inherited session_id.
        API_.Request(in_session_id, in_character_id);
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    override protected void Success(getCharacterDataResponse res)
    {
        //common処理
        base.Success(res);
        if (res.result == 0)
        {
            // Builds a two-line warning whose second line is the result value, and shows it red
            // and large.
            string s = string.Empty;
            s += "データにエラーがありそうです\n";
            s += res.result.ToString() + "\n";
            Debug.Log(s.Red().Large());
        }
    }
}
