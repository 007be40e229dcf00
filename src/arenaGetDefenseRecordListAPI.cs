/*
 * Requests the arena defense record list with the stored session and passes the response to the
 * arena system's ConvGetDefenseRecordListData after the base Success.
 */
using WebClient.API.arena;

public class arenaGetDefenseRecordListAPI : MenuAPIBase<WebClient.API.arena.getDefenseRecordListResponse, WebClient.API.arena.getDefenseRecordListAPI>
{
	override protected void Success(WebClient.API.arena.getDefenseRecordListResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetDefenseRecordListData(res);
	}

	public void Request()
	{
		base.Initialize();
		this.API_.Request(this.session_id);
	}
}
