/*
 * Buys a speedrun shop item by id using the session id passed in, not the stored one; Success only
 * logs a red, large data-error message with the result when it is 0.
 */
using WebClient.API.quest;
using UnityEngine;
using tm.Extensions;

public class buySpeedrunShopItemAPI : MenuAPIBase<WebClient.API.quest.buySpeedrunShopItemResponse, WebClient.API.quest.buySpeedrunShopItemAPI>
{
	override protected void Success(WebClient.API.quest.buySpeedrunShopItemResponse res)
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
	public void Request(string in_session_id , int in_item_id )
	{
		Initialize();

		this.API_.Request(in_session_id, in_item_id);
	}
}
