/*
 * Requests the arena ranking reward and copies the returned ranking and reward list into the arena
 * system.
 */
using WebClient.API.arena;
using WebClient.Struct;

public class arenaGetRankingRewardAPI : MenuAPIBase<WebClient.API.arena.getRankingRewardResponse, WebClient.API.arena.getRankingRewardAPI>
{
	override protected void Success(WebClient.API.arena.getRankingRewardResponse res)
	{
		base.Success(res);
		ConvGetRankingReward(res);
	}

	public void Request()
	{
		base.Initialize();
		this.API_.Request(this.session_id);
	}

	private bool ConvGetRankingReward(WebClient.API.arena.getRankingRewardResponse res)
	{
		var arena_system = GameSystem.instance.data_system.arena_system;

		arena_system.ranking = res.arena_ranking_reward.ranking;

		// The list is cleared and refilled, so it mirrors only the latest response;
		// ConvGetRankingReward always returns true, and Success ignores that value.
		arena_system.reward_prize_list.Clear();
		foreach (WebClient.Struct.ArenaReward a in res.arena_ranking_reward.arena_reward)
		{
			arena_system.reward_prize_list.Add(a);
		}

		return true;
	}
}
