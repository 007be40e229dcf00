/*
 * Sends character/sendPresent for a session with a present id and a character id, and receives
 * only a result code. Request copies the three arguments into a sendPresentRequest and wraps it in
 * a sendPresent call with this object's Success, Failure and TimeOut handlers. It then hands the
 * call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/sendPresent.</summary>
	public class sendPresentRequest
	{
		public string session_id;
		public int present_id;
		public int character_id;

		/// <summary>
		/// present_id comes before character_id and both are ints, so swapping them compiles
		/// without complaint.
		/// </summary>
		public sendPresentRequest(string session_id, int present_id, int character_id)
		{
			this.session_id = session_id;
			this.present_id = present_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/sendPresent.</summary>
	public class sendPresent : ApiRequest<sendPresentRequest, sendPresentResponse>
	{
		public sendPresent(sendPresentRequest in_request, DelegateSuccess<sendPresentResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/sendPresent"; } }
	}

	/// <summary>Request of character/sendPresent, answered with a sendPresentResponse.</summary>
	public class sendPresentAPI : AppAPIRequest<sendPresentResponse>
	{
		public void Request(string session_id, int present_id, int character_id)
		{
			// Arguments are forwarded in the order received, present id first, then character id.
			Send(new sendPresent(new sendPresentRequest(session_id, present_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/sendPresent.</summary>
	public class sendPresentResponse : ApiStructBase
	{
		public int result;
	}
}
