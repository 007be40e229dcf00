/*
 * Requests the achievement list for the given session and achievement type; Success only forwards
 * the response to the base class.
 */
using UnityEngine;

public class achievementGetListAPI : MenuAPIBase<WebClient.API.achievement.getListResponse, WebClient.API.achievement.getListAPI>
{
	override protected void Success(WebClient.API.achievement.getListResponse res)
	{
		base.Success(res);
	}

	public void Request(string in_session_id, int in_achievement_type)
	{
		Initialize();
		this.API_.Request(in_session_id, in_achievement_type);
	}
}
