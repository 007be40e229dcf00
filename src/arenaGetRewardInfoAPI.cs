/*
 * Requests arena reward info with the stored session and passes the response to the arena system's
 * ConvGetRewardInfoData after the base Success.
 */
using WebClient.API.arena;

public class arenaGetRewardInfoAPI : MenuAPIBase<WebClient.API.arena.getRewardInfoResponse , WebClient.API.arena.getRewardInfoAPI>
{
	override protected void Success(WebClient.API.arena.getRewardInfoResponse res)
	{
		base.Success(res);
		GameSystem.instance.data_system.arena_system.ConvGetRewardInfoData(res);
	}

	public void Request()
	{
		base.Initialize();

		this.API_.Request(this.session_id);
	}
}
