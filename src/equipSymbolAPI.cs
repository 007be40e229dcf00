/*
 * Equips a symbol at the given place using the session id passed in; Success only logs a red,
 * large data-error message with the result when it is 0.
 */
using WebClient.API.quest;
using UnityEngine;
using tm.Extensions;

public class equipSymbolAPI : MenuAPIBase<WebClient.API.quest.equipSymbolResponse, WebClient.API.quest.equipSymbolAPI>
{
	override protected void Success(WebClient.API.quest.equipSymbolResponse res)
	{
		base.Success(res);

		if (res.result == 0)
		{
			string err = string.Empty;
			err += "データにエラーがありそうです\n";
			err += res.result.ToString() + "\n";
			var logger = err.Red().Large();
			Debug.Log(logger);
		}
	}
	public void Request(string in_session_id, int in_equip_place)
	{
		Initialize();

		this.API_.Request(in_session_id, in_equip_place);
	}
}
