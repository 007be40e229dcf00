/*
 * Sends character/checkIntimacy for a session and receives a list of IntimacyResult in add_result.
 * Request copies the session id into a checkIntimacyRequest and wraps it in a checkIntimacy call
 * with this object's Success, Failure and TimeOut handlers. It then hands the call to Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/checkIntimacy.</summary>
	public class checkIntimacyRequest
	{
		/// <summary>
		/// No character is named in the request; the session id is all that is sent.
		/// </summary>
		public string session_id;

		public checkIntimacyRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call character/checkIntimacy.</summary>
	public class checkIntimacy : ApiRequest<checkIntimacyRequest, checkIntimacyResponse>
	{
		public checkIntimacy(checkIntimacyRequest in_request, DelegateSuccess<checkIntimacyResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/checkIntimacy"; } }
	}

	/// <summary>Request of character/checkIntimacy, answered with a checkIntimacyResponse.</summary>
	public class checkIntimacyAPI : AppAPIRequest<checkIntimacyResponse>
	{
		public void Request(string session_id)
		{
			Send(new checkIntimacy(new checkIntimacyRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/checkIntimacy.</summary>
	public class checkIntimacyResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// A list, so any number of results, including none, may come back for one call.
		/// </summary>
		public List<IntimacyResult> add_result;
	}
}
