/*
 * Clears the new flags of one achievement type. resetNewFlagAPI.Request builds a
 * resetNewFlagRequest from the session id and type, and resetNewFlag pairs it with this path and
 * the inherited Success, Failure and TimeOut handlers before Send.
 */
using WebClient.Struct;

namespace WebClient.API.achievement
{
	/// <summary>POST parameters of achievement/resetNewFlag.</summary>
	public class resetNewFlagRequest
	{
		public string session_id;
		/// <summary>
		/// This call is keyed by achievement type rather than by a single achievement id, unlike
		/// getReward.
		/// </summary>
		public int achievement_type;

		public resetNewFlagRequest(string session_id, int achievement_type)
		{
			this.session_id = session_id;
			this.achievement_type = achievement_type;
		}
	}

	/// <summary>The call achievement/resetNewFlag.</summary>
	public class resetNewFlag : ApiRequest<resetNewFlagRequest, resetNewFlagResponse>
	{
		public resetNewFlag(resetNewFlagRequest in_request, DelegateSuccess<resetNewFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "achievement/resetNewFlag"; } }
	}

	/// <summary>Request of achievement/resetNewFlag, answered with a resetNewFlagResponse.</summary>
	public class resetNewFlagAPI : AppAPIRequest<resetNewFlagResponse>
	{
		public void Request(string session_id, int achievement_type)
		{
			Send(new resetNewFlag(new resetNewFlagRequest(session_id, achievement_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of achievement/resetNewFlag.</summary>
	public class resetNewFlagResponse : ApiStructBase
	{
		/// <summary>
		/// Only result comes back, with no list of the cleared entries.
		/// </summary>
		public int result;
	}
}
