/*
 * Searches for a user by the argument's friend code while loading is shown and buttons are off.
 * Success opens the result state with the first returned entry; failure goes back to waiting.
 */
using UnityEngine;
using WebClient.API;

namespace Follow
{
	public class FollowFindingState : FollowStateBase 
	{
		public override void OnEnter( FollowStateCtrl context)
		{
			base.OnEnter( context);
			SendFindRequest();
		}
		private void SendFindRequest()
		{
			loading.play();
			button_system.state = ButtonState.Off;
			var find_api = new FollowAPI.FindUserByCodeAPI();
			find_api.on_succeeded += OnSuceeded;
			find_api.on_failed += OnFailed;
			find_api.Request( argument.friend_code);
		}

		/// <summary>
		/// Shared by both outcomes so loading ends and buttons come back before any state change.
		/// </summary>
		private void OnCommunicationEnded()
		{
			loading.end();
			button_system.state = ButtonState.Normal;
		}

		private void OnSuceeded( WebClient.API.follow.findUserResponse response)
		{
			OnCommunicationEnded();
			var finded_data = response.ToCastedList()[ 0];
			SetState<FollowFindingResultState>( finded_data);
		}

		private void OnFailed( ErrorClass error)
		{
			OnCommunicationEnded();
			SetState<FollowWaitingState>();
		}
	}
}
