/*
 * Requests in_num ranking entries starting at in_offset with the stored session, then passes the
 * response to the arena system's ConvGetRankingListData.
 */
using WebClient.API.arena;

public class arenaGetRankingListAPI : MenuAPIBase<WebClient.API.arena.getRankingListResponse, WebClient.API.arena.getRankingListAPI>
{
	override protected void Success(WebClient.API.arena.getRankingListResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetRankingListData(res);
	}

	public void Request( int in_offset , int in_num)
	{
		base.Initialize();

		this.API_.Request(this.session_id, in_offset, in_num );
	}

}
