/*
 * Wraps user/getUserData: Request takes only a session id and wraps it in a getUserDataRequest and
 * a getUserData call. That call is bound to this object's Success, Failure and TimeOut and then
 * sent. The reply is a result code and a UserData.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/getUserData.</summary>
	public class getUserDataRequest
	{
		public string session_id;

		public getUserDataRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call user/getUserData.</summary>
	public class getUserData : ApiRequest<getUserDataRequest, getUserDataResponse>
	{
		public getUserData(getUserDataRequest in_request, DelegateSuccess<getUserDataResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/getUserData"; } }
	}

	/// <summary>Request of user/getUserData, answered with a getUserDataResponse.</summary>
	public class getUserDataAPI : AppAPIRequest<getUserDataResponse>
	{
		public void Request(string session_id)
		{
			Send(new getUserData(new getUserDataRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/getUserData.</summary>
	public class getUserDataResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// This is the same UserData type that createUserResponse returns.
		/// </summary>
		public UserData user_data;
	}
}
