/*
 * Looks up users by friend code through the base class's API_ with the stored session_id. When the
 * response is logged, it writes the result code and then one green warning per returned user with
 * name, code, weapon and costume details.
 */
using WebClient.API.follow;
using UnityEngine;
using tm.Extensions;

namespace FollowAPI
{
	public class FindUserByCodeAPI : MenuAPIBase<findUserResponse, findUserAPI>
	{
		public void Request(string friend_code)
		{
			this.Initialize();
			this.LogOnRequest();
			this.API_.Request(this.session_id, friend_code);
		}

		protected override void LogResponse(findUserResponse response)
		{
			Debug.Log(response.result);
			// Each user gets a three-line message, so an empty user_list logs only the result
			// code.
			foreach (var user_info in response.user_list)
			{
				var str_message = "Name {0} / code {1}" + "\r\n" +
					" Weapon {2} / level {3} / rare {4}" + "\r\n" +
					" costume {5} / level {6} / rare {7}";

				Debug.LogWarning(string.Format(str_message, user_info.name, user_info.friend_code,
					user_info.weapon_item_id, user_info.weapon_level, user_info.weapon_rarity,
					user_info.costume_item_id, user_info.costume_level, user_info.costume_rarity).Green());
			}
		}
	}
}
