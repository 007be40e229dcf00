/*
 * Sends arena/getTopInfo for a session and receives a getTopInfoResponse whose arena_info is an
 * ArenaInfo. Request copies the session id into a getTopInfoRequest and wraps it in a getTopInfo
 * call with this object's Success, Failure and TimeOut handlers. It then passes the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getTopInfo.</summary>
	public class getTopInfoRequest
	{
		public string session_id;

		public getTopInfoRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getTopInfo.</summary>
	public class getTopInfo : ApiRequest<getTopInfoRequest, getTopInfoResponse>
	{
		public getTopInfo(getTopInfoRequest in_request, DelegateSuccess<getTopInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getTopInfo"; } }
	}

	/// <summary>Request of arena/getTopInfo, answered with a getTopInfoResponse.</summary>
	public class getTopInfoAPI : AppAPIRequest<getTopInfoResponse>
	{
		public void Request(string session_id)
		{
			// A new request and call object is built on each call, so repeated calls share no
			// request state.
			Send(new getTopInfo(new getTopInfoRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getTopInfo.</summary>
	public class getTopInfoResponse : ApiStructBase
	{
		public int result;
		public ArenaInfo arena_info;
	}
}
