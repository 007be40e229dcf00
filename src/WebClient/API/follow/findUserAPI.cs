/*
 * Sends follow/findUser with a session and a friend_code. Request puts both into a
 * findUserRequest, and the findUser call provides the endpoint through Path and names
 * findUserResponse as its answer type. Send then takes the call with the inherited Success,
 * Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/findUser.</summary>
	public class findUserRequest
	{
		public string session_id;
		public string friend_code;

		public findUserRequest(string session_id, string friend_code)
		{
			this.session_id = session_id;
			this.friend_code = friend_code;
		}
	}

	/// <summary>The call follow/findUser.</summary>
	public class findUser : ApiRequest<findUserRequest, findUserResponse>
	{
		public findUser(findUserRequest in_request, DelegateSuccess<findUserResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/findUser"; } }
	}

	/// <summary>Request of follow/findUser, answered with a findUserResponse.</summary>
	public class findUserAPI : AppAPIRequest<findUserResponse>
	{
		public void Request(string session_id, string friend_code)
		{
			// Nothing is checked before sending, so an empty friend code is forwarded as it is.
			Send(new findUser(new findUserRequest(session_id, friend_code), Success, Failure, TimeOut));
		}
	}
}
