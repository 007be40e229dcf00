/*
 * Asks for confirmation before unfollowing the argument's user. Cancel returns to waiting, and OK
 * sends the request. Either outcome shows a result popup; its OK reloads the lists on success or
 * returns to waiting on failure.
 */
using UnityEngine;
using WebClient.API;

namespace Follow
{
	public class FollowUnfollowState : FollowStateBase
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			base.OnEnter( context);
			ShowAgreement();
		}
		private void ShowAgreement()
		{
			var unfollow_keys = follow_settings.text_keys.unfollow;
			var parms = new PopupParam();
			// Select mode is used here because the popup is given both an OK and a no callback.
			parms.popup_mode_ = PopupMode.Select;
			parms.header_text_key_ = unfollow_keys.agreement_title_;
			parms.popup_text_key_ = unfollow_keys.agreement_body_;
			parms.ok_call_back_ = () => {
				// The request is sent only after the popup finishes closing, so loading starts
				// with no popup open.
				popup_system.Close( SendUnfollowRequest);
			};
			parms.no_call_back_ = () => {
				popup_system.Close( OnDisagreed);
			};
			popup_system.param_ = parms;
			popup_system.OpenWindow();
		}

		private void OnDisagreed()
		{
			SetState<FollowWaitingState>();
		}

		/// <summary>
		/// Loading stays shown and buttons stay off until one of the two callbacks runs.
		/// </summary>
		private void SendUnfollowRequest()
		{
			loading.play();
			button_system.state = ButtonState.Off;
			var unfollow = new FollowAPI.UnfollowUserAPI();
			unfollow.on_succeeded += OnSucceeded;
			unfollow.on_failed += OnFailed;
			unfollow.Request( argument.friend_code);
		}

		private void OnSucceeded( WebClient.API.follow.releaseUserResponse response)
		{
			loading.end();
			button_system.state = ButtonState.Normal;
			var unfollow_keys = follow_settings.text_keys.unfollow;
			var parms = new PopupParam();
			parms.popup_mode_ = PopupMode.Normal;
			parms.header_text_key_ = unfollow_keys.result_title_;
			parms.popup_text_key_ = unfollow_keys.succeeded_;
			parms.ok_call_back_ = () => {
				popup_system.Close( () => {
					SetState<FollowUpdateListState>();
				});
			};
			popup_system.param_ = parms;
			popup_system.OpenWindow();
		}
		/// <summary>
		/// Failure shows the same result title with the general failure key, whatever the error.
		/// </summary>
		private void OnFailed( ErrorClass error)
		{
			loading.end();
			button_system.state = ButtonState.Normal;
			var unfollow_keys = follow_settings.text_keys.unfollow;
			var parms = new PopupParam();
			parms.popup_mode_ = PopupMode.Normal;
			parms.header_text_key_ = unfollow_keys.result_title_;
			parms.popup_text_key_ = unfollow_keys.failed_;
			parms.ok_call_back_ = () => {
				popup_system.Close( () => {
					SetState<FollowWaitingState>();
				});
			};
			popup_system.param_ = parms;
			popup_system.OpenWindow();
		}
	}
}
