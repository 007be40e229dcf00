/*
 * Requests the arena matching list with the stored session and passes the response to the arena
 * system's ConvGetMatchingListData after the base Success.
 */
using WebClient.API.arena;

public class arenaGetMatchingListAPI : MenuAPIBase<WebClient.API.arena.getMatchingListResponse, WebClient.API.arena.getMatchingListAPI>
{
	override protected void Success(WebClient.API.arena.getMatchingListResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetMatchingListData(res);
	}

	public void Request()
	{
		base.Initialize();

		this.API_.Request(this.session_id);
	}
}
