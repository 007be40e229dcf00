/*
 * Requests event episodes with a session id the caller passes in. On success it only checks the
 * result and stores nothing.
 */
using UnityEngine;
using tm.Extensions;
using WebClient.API.user;
using WebClient.Struct;

public class getEventEpisodeAPI : MenuAPIBase<getEventEpisodeResponse, WebClient.API.user.getEventEpisodeAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request(string in_session_id)
	{
		Initialize();

		API_.Request(in_session_id);
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success( getEventEpisodeResponse res )
	{
		//common処理
		base.Success( res );
		// A result of 0 gives a red, large two-line log that includes the value.
		if (res.result == 0)
		{
			string s = string.Empty;
			s += "データにエラーがありそうです\n";
			s += res.result.ToString() + "\n";
			Debug.Log(s.Red().Large());
		}
	}
}
