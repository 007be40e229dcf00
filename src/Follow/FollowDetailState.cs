/*
 * Opens the player detail window for the argument's friend code without sending any request. On
 * close it returns to the search result if that was the previous state, otherwise to waiting.
 */
using UnityEngine;
using WebClient.API;

namespace Follow
{
	public class FollowDetailState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			base.OnEnter( context);
			DetailCommunication();
		}

		private void DetailCommunication()
		{
			var detail_wnd = owner.follow_main.detail_window_instance;
			detail_wnd.Open( OnClosed, argument.friend_code);
			/// 通信なしで開けるようになったので、POSTのREQUESTはしてない。
		}

		private void OnSucceeded( WebClient.API.follow.getFriendMainResponse res)
		{
			/// 通信なしで開けるようになったので、POSTのREQUESTはしてない。
		}

		private void OnClosed()
		{
			// Passing the same argument back lets the result window show the same found user
			// again.
			if( owner.PreviousStateIs<FollowFindingResultState>())
			{
				SetState<FollowFindingResultState>( argument);
			} else {
				SetState<FollowWaitingState>();
			}
		}

		private void OnFailed( ErrorClass error)
		{
			loading.end();
			SetState<FollowWaitingState>();
		}
	}
}
