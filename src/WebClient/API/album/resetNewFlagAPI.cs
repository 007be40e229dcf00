/*
 * Clears the new flag of one album still. resetNewFlagAPI.Request puts the session id and still id
 * into a resetNewFlagRequest, and resetNewFlag ties that request to this path and to the inherited
 * Success, Failure and TimeOut handlers before Send.
 */
using WebClient.Struct;

namespace WebClient.API.album
{
	/// <summary>POST parameters of album/resetNewFlag.</summary>
	public class resetNewFlagRequest
	{
		public string session_id;
		/// <summary>
		/// Each call clears one still by id, unlike the achievement variant, which takes a type.
		/// </summary>
		public int still_id;

		public resetNewFlagRequest(string session_id, int still_id)
		{
			this.session_id = session_id;
			this.still_id = still_id;
		}
	}

	/// <summary>The call album/resetNewFlag.</summary>
	public class resetNewFlag : ApiRequest<resetNewFlagRequest, resetNewFlagResponse>
	{
		public resetNewFlag(resetNewFlagRequest in_request, DelegateSuccess<resetNewFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "album/resetNewFlag"; } }
	}

	/// <summary>Request of album/resetNewFlag, answered with a resetNewFlagResponse.</summary>
	public class resetNewFlagAPI : AppAPIRequest<resetNewFlagResponse>
	{
		public void Request(string session_id, int still_id)
		{
			Send(new resetNewFlag(new resetNewFlagRequest(session_id, still_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of album/resetNewFlag.</summary>
	public class resetNewFlagResponse : ApiStructBase
	{
		/// <summary>
		/// The answer holds only result.
		/// </summary>
		public int result;
	}
}
