/*
 * Sends one achievement/getInfo call. Request packs the session id, achievement id and achievement
 * type into a getInfoRequest, and getInfo ties that request to this path and to the Success,
 * Failure and TimeOut handlers that AppAPIRequest supplies.
 */
using WebClient.Struct;

namespace WebClient.API.achievement
{
	/// <summary>The call achievement/getInfo.</summary>
	public class getInfo : ApiRequest<getInfoRequest, getInfoResponse>
	{
		public getInfo(getInfoRequest in_request, DelegateSuccess<getInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "achievement/getInfo"; } }
	}

	/// <summary>Request of achievement/getInfo, answered with a getInfoResponse.</summary>
	public class getInfoAPI : AppAPIRequest<getInfoResponse>
	{
		public void Request(string session_id, int achievement_id, int achievement_type)
		{
			Send(new getInfo(new getInfoRequest(session_id, achievement_id, achievement_type), Success, Failure, TimeOut));
		}
	}
}
