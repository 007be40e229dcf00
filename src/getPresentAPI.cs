/*
 * Requests present data using a session id the caller passes in, not the stored one. A result of 0
 * is logged in red and large with its value; the response is otherwise unused.
 */
using UnityEngine;

using tm;
using tm.Extensions;
using WebClient.API.character;
using WebClient.Struct;

public class getPresentAPI : MenuAPIBase<getPresentResponse, WebClient.API.character.getPresentAPI>
{	
	public void Request(string in_session_id)
    {
        Initialize();
        API_.Request(in_session_id);
    }

	protected override void Success(getPresentResponse res)
    {
        base.Success(res);

		if(res.result == 0)
		{
			string str = string.Empty;
			str += "データにエラーがありそうです" + "\n";
			str += res.result + "\n";

			Debug.Log(str.Red().Large());
		}
    }
}
