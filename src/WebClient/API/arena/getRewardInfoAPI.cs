/*
 * Sends arena/getRewardInfo for a session and receives a getRewardInfoResponse holding an
 * ArenaRewardInfo. Request places the session id in a getRewardInfoRequest and wraps it in a
 * getRewardInfo call with this object's Success, Failure and TimeOut handlers. It then passes the
 * call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRewardInfo.</summary>
	public class getRewardInfoRequest
	{
		public string session_id;

		/// <summary>
		/// Stores the session id unchanged; nothing here rejects null or empty values.
		/// </summary>
		public getRewardInfoRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getRewardInfo.</summary>
	public class getRewardInfo : ApiRequest<getRewardInfoRequest, getRewardInfoResponse>
	{
		public getRewardInfo(getRewardInfoRequest in_request, DelegateSuccess<getRewardInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getRewardInfo"; } }
	}

	/// <summary>Request of arena/getRewardInfo, answered with a getRewardInfoResponse.</summary>
	public class getRewardInfoAPI : AppAPIRequest<getRewardInfoResponse>
	{
		public void Request(string session_id)
		{
			Send(new getRewardInfo(new getRewardInfoRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRewardInfo.</summary>
	public class getRewardInfoResponse : ApiStructBase
	{
		public int result;
		public ArenaRewardInfo arena_reward_info;
	}
}
