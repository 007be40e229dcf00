/*
 * Wraps user/updateOpenArenaFlag: Request takes only a session id and wraps it in an
 * updateOpenArenaFlagRequest and an updateOpenArenaFlag call. That call is bound to this object's
 * Success, Failure and TimeOut and then sent. The request names no flag value, and the reply holds
 * only result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/updateOpenArenaFlag.</summary>
	public class updateOpenArenaFlagRequest
	{
		public string session_id;

		public updateOpenArenaFlagRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call user/updateOpenArenaFlag.</summary>
	public class updateOpenArenaFlag : ApiRequest<updateOpenArenaFlagRequest, updateOpenArenaFlagResponse>
	{
		public updateOpenArenaFlag(updateOpenArenaFlagRequest in_request, DelegateSuccess<updateOpenArenaFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Overrides the base's Path. This string and the generic types are all that set this call
		/// apart from its two sibling flag calls.
		/// </summary>
		public override string Path { get { return "user/updateOpenArenaFlag"; } }
	}

	/// <summary>Request of user/updateOpenArenaFlag, answered with a updateOpenArenaFlagResponse.</summary>
	public class updateOpenArenaFlagAPI : AppAPIRequest<updateOpenArenaFlagResponse>
	{
		public void Request(string session_id)
		{
			Send(new updateOpenArenaFlag(new updateOpenArenaFlagRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/updateOpenArenaFlag.</summary>
	public class updateOpenArenaFlagResponse : ApiStructBase
	{
		public int result;
	}
}
