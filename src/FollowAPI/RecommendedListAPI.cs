/*
 * Fetches a page of recommended users from offset, up to count entries, with the stored
 * session_id, and logs each one with name, code, weapon and costume details and the time since
 * last login.
 */
using WebClient.API.follow;
using UnityEngine;
using tm.Extensions;

namespace FollowAPI
{
	public class RecommendedListAPI : MenuAPIBase<getRecommendUserListResponse, getRecommendUserListAPI>
	{
		public void Request(int offset, int count)
		{
			this.Initialize();
			this.LogOnRequest();
			this.API_.Request(this.session_id, offset, count);
		}

		protected override void LogResponse(getRecommendUserListResponse response)
		{
			foreach (var user_info in response.user_list)
			{
				var str_message = "Name {0} / code {1}" + "\r\n" +
					"last_login {2}" + "\r\n" +
					" Weapon {3} / level {4} / rare {5}" + "\r\n" +
					" costume {6} / level {7} / rare {8}";

				// Example: 90061 seconds gives 1 day, 1 hour and 1 minute.
				var seconds = response.current_unix_time - user_info.last_login;
				// The age is split from one seconds total: whole days come from / 86400, the
				// remainder below a day gives hours, and the remainder below an hour gives
				// minutes.
				var minutesLeft = seconds % 3600 / 60;
				var hoursLeft = seconds % 86400 / 3600;
				var daysLeft = seconds / 86400;

				Debug.Log(string.Format(str_message, user_info.name, user_info.friend_code,
					user_info.last_login.ToString() + "秒前 = " + daysLeft.ToString() + "日" + hoursLeft.ToString() + "時間" + minutesLeft.ToString() + "分前",
					user_info.weapon_item_id, user_info.weapon_level, user_info.weapon_rarity,
					user_info.costume_item_id, user_info.costume_level, user_info.costume_rarity).Green());
			}

		}
	}
}
