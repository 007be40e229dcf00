/*
 * Shows the found-user window for the argument and routes its callbacks: follow and detail move to
 * their states with the shown data, and closing returns to waiting.
 */
using UnityEngine;

namespace Follow
{
	public class FollowFindingResultState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			ShowWindow();
		}
		private void ShowWindow()
		{
			var show_data = argument;
			var found_wnd = owner.follow_main.found_window_instance;
			// The user counts as already informed if the friend code is in the following list or
			// is the player's own friend id; searching one's own code gives true.
			bool is_informed = ( owner.follow_main.following_users.Find( 
									data => data.friend_code == show_data.friend_code) != null) ||
				( show_data.friend_code == GameSystem.instance.data_system.user_param.friend_id);
			found_wnd.Initialize( show_data, is_informed, Follow, Detail, OnClosed);
			found_wnd.Open();
		}
		private void OnClosed()
		{
			SetState<FollowWaitingState>();
		}
		private void Follow( FollowAPI.FollowCommonData showing_data)
		{
			SetState<FollowFollowState>( showing_data);
		}
		private void Detail( FollowAPI.FollowCommonData showing_data)
		{
			SetState<FollowDetailState>( showing_data);
		}
	}
}
