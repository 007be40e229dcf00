/*
 * Wraps user/getUserInfo: Request sends a session id together with a friend_id, through a
 * getUserInfo call whose callbacks are this object's inherited handlers. The reply carries a
 * result code and one UserInfo.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/getUserInfo.</summary>
	public class getUserInfoRequest
	{
		public string session_id;
		/// <summary>
		/// friend_id is a string, unlike the int ids in several other requests here, so callers
		/// pass it as text.
		/// </summary>
		public string friend_id;

		public getUserInfoRequest(string session_id, string friend_id)
		{
			this.session_id = session_id;
			this.friend_id = friend_id;
		}
	}

	/// <summary>The call user/getUserInfo.</summary>
	public class getUserInfo : ApiRequest<getUserInfoRequest, getUserInfoResponse>
	{
		public getUserInfo(getUserInfoRequest in_request, DelegateSuccess<getUserInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/getUserInfo"; } }
	}

	/// <summary>Request of user/getUserInfo, answered with a getUserInfoResponse.</summary>
	public class getUserInfoAPI : AppAPIRequest<getUserInfoResponse>
	{
		public void Request(string session_id, string friend_id)
		{
			// Arguments keep the order of Request's own parameters.
			Send(new getUserInfo(new getUserInfoRequest(session_id, friend_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/getUserInfo.</summary>
	public class getUserInfoResponse : ApiStructBase
	{
		public int result;
		public UserInfo user_info;
	}
}
