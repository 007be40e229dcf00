/*
 * Sends debug/openAllStill with only the session id. Request wraps the id in an
 * openAllStillRequest and an openAllStill call whose Path names the endpoint, then passes the call
 * to Send with the inherited Success, Failure and TimeOut handlers. openAllStillResponse carries
 * an int result.
 */
using WebClient.Struct;

namespace WebClient.API.debug
{
	/// <summary>POST parameters of debug/openAllStill.</summary>
	public class openAllStillRequest
	{
		public string session_id;

		public openAllStillRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call debug/openAllStill.</summary>
	public class openAllStill : ApiRequest<openAllStillRequest, openAllStillResponse>
	{
		public openAllStill(openAllStillRequest in_request, DelegateSuccess<openAllStillResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "debug/openAllStill"; } }
	}

	/// <summary>Request of debug/openAllStill, answered with a openAllStillResponse.</summary>
	public class openAllStillAPI : AppAPIRequest<openAllStillResponse>
	{
		public void Request(string session_id)
		{
			// Each call builds new objects, so repeated requests stay independent of one another.
			Send(new openAllStill(new openAllStillRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of debug/openAllStill.</summary>
	public class openAllStillResponse : ApiStructBase
	{
		public int result;
	}
}
