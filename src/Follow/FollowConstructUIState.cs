/*
 * Builds the follow screen UI from the loaded data, stops the loading tips and moves to the
 * waiting state.
 */
using UnityEngine;

namespace Follow
{
	public class FollowConstructUIState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			base.OnEnter( context);
			context.follow_main.ConstructUI();
			GameSystem.instance.loading_tips_ctrl.stop();
			SetState<FollowWaitingState>();
		}
	}
}
