/*
 * Loads the data the follow screen needs before any UI exists. It spawns the settings, fetches the
 * first page of followed users and the follower count, then the recommended users, and hands over
 * to UI construction. Loading stays shown and buttons stay off for the whole state, and OnExit
 * undoes both.
 */
using System.Collections;
using System.Collections.Generic;
using WebClient.API;

namespace Follow
{
	public class FollowInitializeState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			loading.play();
			button_system.state = ButtonState.Off;
			StartCoroutine( StateCoroutine( context));
		}
		public override void OnExit( FollowStateCtrl context)
		{
			loading.end();
			button_system.state = ButtonState.Normal;
		}

		protected IEnumerator StateCoroutine( FollowStateCtrl context)
		{
			context.follow_main.SpawnSetting();
			// Waits frame by frame until the settings instance is reachable, since both requests
			// read the page size from it.
			while( context.follow_main.follow_settings == null) {
				yield return null;
			}
			// Runs the two requests one after another, so the recommended request starts only
			// after the following list is stored.
			yield return StartCoroutine( EnterCommunication( context));
			yield return StartCoroutine( RecommendedListCommunication( context));
		}

		protected IEnumerator EnterCommunication( FollowStateCtrl context)
		{
			int list_unit = follow_settings.api_settings.following_list_unit_;
			var following_api = new FollowAPI.FollowingListAPI();
			following_api.Request( 0, list_unit, false);
			yield return following_api.WaitForEnd();
			context.follow_main.following_users = following_api.response.ToCastedList();
			context.follow_main.follower_count = following_api.response.follower_count;
		}

		protected IEnumerator RecommendedListCommunication( FollowStateCtrl context)
		{
			int list_unit = follow_settings.api_settings.following_list_unit_;
			var recommend_api = new FollowAPI.RecommendedListAPI();
			recommend_api.Request( 0, list_unit);
			yield return recommend_api.WaitForEnd();
			context.follow_main.recommended_users = recommend_api.response.ToCastedList();
			SetState<FollowConstructUIState>();
		}
	}
}
