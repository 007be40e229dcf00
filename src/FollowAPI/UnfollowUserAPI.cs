/*
 * Sends an unfollow request for the given friend code with the stored session_id and logs the
 * returned result in green bold text.
 */
using WebClient.API.follow;
using UnityEngine;
using tm.Extensions;

namespace FollowAPI
{
	public class UnfollowUserAPI : MenuAPIBase<releaseUserResponse, releaseUserAPI>
	{
		public void Request(string friend_code)
		{
			this.Initialize();
			this.LogOnRequest();
			this.API_.Request(this.session_id, friend_code);
		}

		protected override void LogResponse(releaseUserResponse response)
		{
			Debug.Log("UN_FOLLOW RESULT = " + response.result.ToString().Green().Bold());
		}
	}
}
