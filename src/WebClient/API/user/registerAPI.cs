/*
 * Wraps user/register: Request sends a session id and an access token through a register call
 * bound to this object's Success, Failure and TimeOut. The reply holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/register.</summary>
	public class registerRequest
	{
		public string session_id;
		/// <summary>
		/// This is the same access_token field that inheritRequest sends alone; here it goes
		/// together with a session id.
		/// </summary>
		public string access_token;

		public registerRequest(string session_id, string access_token)
		{
			this.session_id = session_id;
			this.access_token = access_token;
		}
	}

	/// <summary>The call user/register.</summary>
	public class register : ApiRequest<registerRequest, registerResponse>
	{
		public register(registerRequest in_request, DelegateSuccess<registerResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/register"; } }
	}

	/// <summary>Request of user/register, answered with a registerResponse.</summary>
	public class registerAPI : AppAPIRequest<registerResponse>
	{
		public void Request(string session_id, string access_token)
		{
			// A new parameter object and call object are built on each call.
			Send(new register(new registerRequest(session_id, access_token), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/register.</summary>
	public class registerResponse : ApiStructBase
	{
		public int result;
	}
}
