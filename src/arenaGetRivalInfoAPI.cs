/*
 * Requests an opponent's arena info by user id; Success stores it in the arena system, then runs
 * end_api_, then the base Success.
 */
using WebClient.API.arena;
using UnityEngine;

public class arenaGetRivalInfoAPI : MenuAPIBase<WebClient.API.arena.getRivalInfoResponse, WebClient.API.arena.getRivalInfoAPI>
{
	override protected void Success(WebClient.API.arena.getRivalInfoResponse res)
	{
		GameSystem.instance.data_system.arena_system.ConvGetRivalInfoData(res);

		// end_api_ may be null; when set, it runs only after the data has been stored.
		if (end_api_ != null)
		{
			end_api_();
		}

		base.Success(res);
	}

	public System.Action end_api_;

	public void Request(int opponent_user_id)
	{
		base.Initialize();

		this.API_.Request(this.session_id, opponent_user_id);
	}
}
