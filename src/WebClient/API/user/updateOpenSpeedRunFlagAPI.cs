/*
 * Wraps user/updateOpenSpeedRunFlag: Request sends a session id alone through an
 * updateOpenSpeedRunFlag call whose callbacks are this object's inherited handlers, and the reply
 * holds only result. No flag value is sent, so every call for one session carries the same
 * content.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/updateOpenSpeedRunFlag.</summary>
	public class updateOpenSpeedRunFlagRequest
	{
		public string session_id;

		public updateOpenSpeedRunFlagRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call user/updateOpenSpeedRunFlag.</summary>
	public class updateOpenSpeedRunFlag : ApiRequest<updateOpenSpeedRunFlagRequest, updateOpenSpeedRunFlagResponse>
	{
		public updateOpenSpeedRunFlag(updateOpenSpeedRunFlagRequest in_request, DelegateSuccess<updateOpenSpeedRunFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/updateOpenSpeedRunFlag"; } }
	}

	/// <summary>Request of user/updateOpenSpeedRunFlag, answered with a updateOpenSpeedRunFlagResponse.</summary>
	public class updateOpenSpeedRunFlagAPI : AppAPIRequest<updateOpenSpeedRunFlagResponse>
	{
		public void Request(string session_id)
		{
			// Each call builds fresh parameter and call objects, so nothing is kept between calls
			// on this side.
			Send(new updateOpenSpeedRunFlag(new updateOpenSpeedRunFlagRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/updateOpenSpeedRunFlag.</summary>
	public class updateOpenSpeedRunFlagResponse : ApiStructBase
	{
		public int result;
	}
}
