/*
 * Requests the arena top info with the stored session and, after the base Success, passes the
 * response to the arena system's ConvGetTopInfoData.
 */
using WebClient.API.arena;
using UnityEngine;
using WebClient.Struct;

public class arenaGetTopInfoAPI : MenuAPIBase<WebClient.API.arena.getTopInfoResponse, WebClient.API.arena.getTopInfoAPI>
{
	override protected void Success(WebClient.API.arena.getTopInfoResponse res)
	{
		base.Success(res);

		GameSystem.instance.data_system.arena_system.ConvGetTopInfoData(res);

	}

	public void Request()
	{
		base.Initialize();
		this.API_.Request(this.session_id);
	}
}
