/*
 * Fetches the followed-user list and then the recommended-user list, in that order, and stores
 * both on owner.follow_main. While this state is active, the loading indicator plays and the
 * buttons are off; OnExit undoes both. Success and both failure handlers end in
 * FollowWaitingState. The second request is sent only after the first one succeeds.
 */
using UnityEngine;
using WebClient;

namespace Follow
{
	/// <summary>
	/// ソーシャル、リスト更新
	/// </summary>
	public class FollowUpdateListState : FollowStateBase {

		public FollowUpdateListState() : base() {}


		public override void OnEnter(FollowStateCtrl context)
		{
			base.OnEnter(context);
			
			loading.play();
			button_system.state = ButtonState.Off;
			
			SendRequestFollowingList();
		}


		public override void OnExit(FollowStateCtrl context)
		{
			base.OnExit(context);
			
			loading.end();
			button_system.state = ButtonState.Normal;
		}

		#region フォローしているユーザ情報取得
		
		/// <summary>フォローしているユーザの情報取得リクエスト送信</summary>
		void SendRequestFollowingList()
		{
			// The same following_list_unit_ setting also limits the recommended request below.
			int limit = follow_settings.api_settings.following_list_unit_;
			FollowAPI.FollowingListAPI api = new FollowAPI.FollowingListAPI();
			
			api.on_succeeded += OnFollowingListSucceeded;
			api.on_failed += OnFollowingListFailed;
			api.Request(0,limit,false);
		}
		
		
		/// <summary>フォローしているユーザ情報取得到達</summary>
		void OnFollowingListSucceeded(WebClient.API.follow.getUserListResponse response)
		{
			// follower_count also comes from this response, so it updates only when the following
			// list succeeds.
			owner.follow_main.following_users = response.ToCastedList();
			owner.follow_main.follower_count = response.follower_count;
			SendRequestRecommendedList();
		}
		
		
		/// <summary>フォローしているユーザ情報取得失敗</summary>
		void OnFollowingListFailed(WebClient.API.ErrorClass error)
		{
			// After this failure the recommended request is never sent, and recommended_users
			// keeps whatever it held before.
			Debug.LogWarning("COMMUNICATION ERROR");
			SetState<FollowWaitingState>();
		}
		#endregion
		#region　おすすめユーザ情報取得
		/// <summary>おすすめユーザの情報取得リクエスト送信</summary>
		void SendRequestRecommendedList()
		{
			int limit = follow_settings.api_settings.following_list_unit_;
			FollowAPI.RecommendedListAPI api = new FollowAPI.RecommendedListAPI();
			
			api.on_succeeded += OnRecommendedListSucceeded;
			api.on_failed += OnRecommendedListFailed;
			api.Request(0,limit);
		}
		
		
		/// <summary>おすすめユーザ情報取得到達</summary>
		void OnRecommendedListSucceeded(WebClient.API.follow.getRecommendUserListResponse response)
		{
			owner.follow_main.recommended_users = response.ToCastedList();
			SetState<FollowWaitingState>();
		}
		
		
		/// <summary>おすすめユーザ情報取得失敗</summary>
		void OnRecommendedListFailed(WebClient.API.ErrorClass error)
		{
			Debug.LogWarning("COMMUNICATION ERROR");
			SetState<FollowWaitingState>();
		}
		#endregion
	}
}
