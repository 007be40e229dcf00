/*
 * Sends a follow request for the argument's friend code. On success, a result popup appears, and
 * its OK closes the popup and then reloads the lists. On failure, the state returns to waiting or
 * to the search result, whichever preceded this one.
 */
using UnityEngine;
using WebClient.API;

namespace Follow
{
	public class FollowFollowState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			base.OnEnter( context);
			SendFollowRequest();
		}
		private void SendFollowRequest()
		{
			loading.play();
			button_system.state = ButtonState.Off;
			var follow_api = new FollowAPI.FollowUserAPI();
			follow_api.on_succeeded += OnFollowSucceeded;
			follow_api.on_failed += OnFollowFailed;
			follow_api.Request( argument.friend_code);
		}
		public void OnFollowSucceeded( WebClient.API.follow.addUserResponse response)
		{
			loading.end();
			button_system.state = ButtonState.Normal;

			var follow_keys = follow_settings.text_keys.follow;
			var parms = new PopupParam();
			parms.popup_mode_ = PopupMode.Normal;
			parms.header_text_key_ = follow_keys.follow_result_title_;
			parms.popup_text_key_ = follow_keys.follow_succeeded_;
			parms.ok_call_back_ = () => {
				// The state change waits for the popup's close callback, so the list update starts
				// after the popup is gone.
				popup_system.Close( ()=>{
					SetState<FollowUpdateListState>();
				});
			};
			popup_system.param_ = parms;
			popup_system.OpenWindow();
		}
		public void OnFollowFailed( ErrorClass error)
		{
			loading.end();
			button_system.state = ButtonState.Normal;
			// Checks the previous state so that a failed follow from the search result reopens
			// that window with the same user.
			if( owner.PreviousStateIs<FollowWaitingState>()) {
				SetState<FollowWaitingState>();
			} else if( owner.PreviousStateIs<FollowFindingResultState>()) {
				SetState<FollowFindingResultState>( argument);
			}
		}
	}
}
