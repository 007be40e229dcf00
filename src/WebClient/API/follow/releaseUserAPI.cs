/*
 * Sends follow/releaseUser with a session and a friend_code, the same parameters that
 * follow/addUser takes. Request builds a releaseUserRequest and a releaseUser call whose Path
 * names the endpoint, and Send gets the call with the inherited Success, Failure and TimeOut
 * handlers. releaseUserResponse holds an int result.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/releaseUser.</summary>
	public class releaseUserRequest
	{
		public string session_id;
		public string friend_code;

		public releaseUserRequest(string session_id, string friend_code)
		{
			this.session_id = session_id;
			this.friend_code = friend_code;
		}
	}

	/// <summary>The call follow/releaseUser.</summary>
	public class releaseUser : ApiRequest<releaseUserRequest, releaseUserResponse>
	{
		public releaseUser(releaseUserRequest in_request, DelegateSuccess<releaseUserResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/releaseUser"; } }
	}

	/// <summary>Request of follow/releaseUser, answered with a releaseUserResponse.</summary>
	public class releaseUserAPI : AppAPIRequest<releaseUserResponse>
	{
		/// <summary>
		/// A new request object is built each time, so objects from earlier calls are never reused.
		/// </summary>
		public void Request(string session_id, string friend_code)
		{
			Send(new releaseUser(new releaseUserRequest(session_id, friend_code), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of follow/releaseUser.</summary>
	public class releaseUserResponse : ApiStructBase
	{
		public int result;
	}
}
