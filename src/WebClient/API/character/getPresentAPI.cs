/*
 * Sends character/getPresent for a session and receives only a result code. Request copies the
 * session id into a getPresentRequest and wraps it in a getPresent call with this object's
 * Success, Failure and TimeOut handlers. It then hands the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getPresent.</summary>
	public class getPresentRequest
	{
		public string session_id;

		/// <summary>
		/// Only the session id is sent; unlike sendPresent, no character or present id is included.
		/// </summary>
		public getPresentRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call character/getPresent.</summary>
	public class getPresent : ApiRequest<getPresentRequest, getPresentResponse>
	{
		public getPresent(getPresentRequest in_request, DelegateSuccess<getPresentResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getPresent"; } }
	}

	/// <summary>Request of character/getPresent, answered with a getPresentResponse.</summary>
	public class getPresentAPI : AppAPIRequest<getPresentResponse>
	{
		public void Request(string session_id)
		{
			Send(new getPresent(new getPresentRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getPresent.</summary>
	public class getPresentResponse : ApiStructBase
	{
		public int result;
	}
}
