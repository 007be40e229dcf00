/*
 * Requests the arena ranking record with the stored session and passes the response to the arena
 * system's ConvGetRankingRecordData.
 */
using WebClient.API.arena;

public class arenaGetRankingRecordAPI : MenuAPIBase<WebClient.API.arena.getRankingRecordResponse, WebClient.API.arena.getRankingRecordAPI>
{
	override protected void Success(WebClient.API.arena.getRankingRecordResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetRankingRecordData(res);
	}

	public void Request()
	{
		base.Initialize();

		this.API_.Request(this.session_id);
	}
}
