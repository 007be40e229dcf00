/*
 * Idle state that shows the lists and waits for a user action from follow_main. It then switches
 * to the matching follow, unfollow, detail or find state and passes on the chosen user's data.
 */
using UnityEngine;
using WebClient;

namespace Follow
{
	/// <summary>
	/// ソーシャル、リスト表示
	/// </summary>
	public class FollowWaitingState : FollowStateBase {
		
		public FollowWaitingState() : base() {}


		/// <summary>
		/// ソーシャル画面メインに返信を待つ
		/// </summary>
		/// <param name="context">Context.</param>
		public override void OnEnter(FollowStateCtrl context)
		{
			// Reaction stays subscribed only while this state is active. OnExit removes it, so
			// actions that arrive after a transition are not handled here.
			context.follow_main.callback_for_wait_state += Reaction;
			GameSystem.instance.button_system.back_key.enabled = true;
		}

		/// <summary>
		/// ステートを抜ける
		/// </summary>
		/// <param name="context">Context.</param>
		public override void OnExit(FollowStateCtrl context)
		{
			context.follow_main.callback_for_wait_state -= Reaction;
		}
		
		/// <summary>
		/// ソーシャル画面メインから行動
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="friend_data">Friend data.</param>
		void Reaction(FollowMain.UserAction action, FollowAPI.FollowCommonData friend_data)
		{
			// The back key is turned off as soon as any action arrives, before the switch picks
			// the next state.
			GameSystem.instance.button_system.back_key.enabled = false;
			
			switch(action)
			{
			case FollowMain.UserAction.Follow:
				SetState<FollowFollowState>(friend_data);
				break;
			case FollowMain.UserAction.UnFollow:
				SetState<FollowUnfollowState>(friend_data);
				break;
			case FollowMain.UserAction.Detail:
				SetState<FollowDetailState>(friend_data);
				break;
			case FollowMain.UserAction.Find:
				SetState<FollowFindingState>(friend_data);
				break;
			}
		}
	}
}
