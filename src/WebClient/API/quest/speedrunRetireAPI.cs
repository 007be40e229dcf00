/*
 * Sends quest/speedrunRetire with the session id and a result_status int, using the same chain as
 * the other calls. Request builds a speedrunRetireRequest, wraps it in speedrunRetire for the
 * path, and hands it to Send with this object's Success, Failure and TimeOut handlers. The answer
 * holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/speedrunRetire.</summary>
	public class speedrunRetireRequest
	{
		public string session_id;
		/// <summary>
		/// result_status has the same name and type as the field speedRunResultRequest sends.
		/// </summary>
		public int result_status;

		public speedrunRetireRequest(string session_id, int result_status)
		{
			this.session_id = session_id;
			this.result_status = result_status;
		}
	}

	/// <summary>The call quest/speedrunRetire.</summary>
	public class speedrunRetire : ApiRequest<speedrunRetireRequest, speedrunRetireResponse>
	{
		public speedrunRetire(speedrunRetireRequest in_request, DelegateSuccess<speedrunRetireResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/speedrunRetire"; } }
	}

	/// <summary>Request of quest/speedrunRetire, answered with a speedrunRetireResponse.</summary>
	public class speedrunRetireAPI : AppAPIRequest<speedrunRetireResponse>
	{
		public void Request(string session_id, int result_status)
		{
			Send(new speedrunRetire(new speedrunRetireRequest(session_id, result_status), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/speedrunRetire.</summary>
	public class speedrunRetireResponse : ApiStructBase
	{
		public int result;
	}
}
