/*
 * Requests the arena boss list with the stored session and passes the response to the arena
 * system's ConvGetBossListData after the base Success.
 */
using WebClient.API.arena;

public class arenaGetBossListAPI : MenuAPIBase<WebClient.API.arena.getBossListResponse, WebClient.API.arena.getBossListAPI>
{
	override protected void Success(WebClient.API.arena.getBossListResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetBossListData(res);
	}

	public void Request()
	{
		base.Initialize();

		this.API_.Request(this.session_id);
	}
}
