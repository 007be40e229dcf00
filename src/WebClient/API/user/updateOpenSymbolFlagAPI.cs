/*
 * Wraps user/updateOpenSymbolFlag: Request wraps a lone session id in an
 * updateOpenSymbolFlagRequest and an updateOpenSymbolFlag call bound to this object's Success,
 * Failure and TimeOut, then sends it. The reply carries only result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/updateOpenSymbolFlag.</summary>
	public class updateOpenSymbolFlagRequest
	{
		/// <summary>
		/// This is the only parameter; no flag value is part of this request.
		/// </summary>
		public string session_id;

		public updateOpenSymbolFlagRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call user/updateOpenSymbolFlag.</summary>
	public class updateOpenSymbolFlag : ApiRequest<updateOpenSymbolFlagRequest, updateOpenSymbolFlagResponse>
	{
		public updateOpenSymbolFlag(updateOpenSymbolFlagRequest in_request, DelegateSuccess<updateOpenSymbolFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Overrides the base's Path with this call's route.
		/// </summary>
		public override string Path { get { return "user/updateOpenSymbolFlag"; } }
	}

	/// <summary>Request of user/updateOpenSymbolFlag, answered with a updateOpenSymbolFlagResponse.</summary>
	public class updateOpenSymbolFlagAPI : AppAPIRequest<updateOpenSymbolFlagResponse>
	{
		public void Request(string session_id)
		{
			Send(new updateOpenSymbolFlag(new updateOpenSymbolFlagRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/updateOpenSymbolFlag.</summary>
	public class updateOpenSymbolFlagResponse : ApiStructBase
	{
		public int result;
	}
}
