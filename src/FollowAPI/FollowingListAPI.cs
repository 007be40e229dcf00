/*
 * Fetches a page of followed users from offset, up to count entries, with the stored session_id,
 * and logs each one with a last-login age split into days, hours and minutes.
 */
using WebClient.API.follow;
using UnityEngine;
using tm.Extensions;

namespace FollowAPI
{
	public class FollowingListAPI : MenuAPIBase<getUserListResponse, getUserListAPI>
	{

		public void Request(int offset, int count, bool is_party)
		{
			this.Initialize();
			this.LogOnRequest();
			// The server takes the party filter as an integer, so true is sent as 1 and false as
			// 0.
			this.API_.Request(this.session_id, offset, count, is_party ? 1 : 0);
		}

		protected override void LogResponse(getUserListResponse response)
		{
			foreach (var user_info in response.user_list)
			{
				var str_message = "Name {0} / code {1}" + "\r\n" +
					"last_login {2}" + "\r\n" +
					" Weapon {3} / level {4} / rare {5}" + "\r\n" +
					" costume {6} / level {7} / rare {8}";

				// Example: 93784 seconds gives 1 day, 2 hours and 3 minutes.
				var seconds = response.current_unix_time - user_info.last_login;
				// Each part is cut from the same total: % 3600 removes whole hours so minutes stay
				// 0 to 59, and % 86400 removes whole days so hours stay 0 to 23.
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
