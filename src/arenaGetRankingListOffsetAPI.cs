/*
 * Requests in_num ranking entries from in_offset through the offset variant of the ranking API;
 * the response goes to ConvGetRankingListData, the method name arenaGetRankingListAPI also uses.
 */
using WebClient.API.arena;

public class arenaGetRankingListOffsetAPI : MenuAPIBase<WebClient.API.arena.getRankingListOffsetResponse, WebClient.API.arena.getRankingListOffsetAPI>
{
	override protected void Success(WebClient.API.arena.getRankingListOffsetResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetRankingListData(res);
	}

	public void Request(int in_offset, int in_num)
	{
		base.Initialize();

		this.API_.Request(this.session_id, in_offset, in_num);
	}
}
