/*
 * Sends follow/addUser with a session and a friend_code. Request wraps them in an addUserRequest
 * and an addUser call whose Path names the endpoint, then hands the call to Send with the
 * inherited Success, Failure and TimeOut handlers. The answer is an addUserResponse with an int
 * result.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/addUser.</summary>
	public class addUserRequest
	{
		public string session_id;
		public string friend_code;

		/// <summary>
		/// The friend code is kept exactly as given, with no trimming or format check.
		/// </summary>
		public addUserRequest(string session_id, string friend_code)
		{
			this.session_id = session_id;
			this.friend_code = friend_code;
		}
	}

	/// <summary>The call follow/addUser.</summary>
	public class addUser : ApiRequest<addUserRequest, addUserResponse>
	{
		public addUser(addUserRequest in_request, DelegateSuccess<addUserResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/addUser"; } }
	}

	/// <summary>Request of follow/addUser, answered with a addUserResponse.</summary>
	public class addUserAPI : AppAPIRequest<addUserResponse>
	{
		public void Request(string session_id, string friend_code)
		{
			Send(new addUser(new addUserRequest(session_id, friend_code), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of follow/addUser.</summary>
	public class addUserResponse : ApiStructBase
	{
		public int result;
	}
}
