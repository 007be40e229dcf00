/*
 * Sends update_type with the stored session to set the arena matching list, then passes the
 * response to the arena system's ConvSetMatchingListData.
 */
using WebClient.API.arena;

public class arenaSetMatchingListAPI : MenuAPIBase<WebClient.API.arena.setMatchingListResponse, WebClient.API.arena.setMatchingListAPI>
{
	override protected void Success(WebClient.API.arena.setMatchingListResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvSetMatchingListData(res);
	}

	public void Request(int update_type )
	{
		base.Initialize();

		this.API_.Request(this.session_id, update_type);
	}
}
