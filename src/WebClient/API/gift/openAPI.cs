/*
 * Sends gift/open for one gift_id. Request builds an openRequest and an open call whose Path names
 * the endpoint, then hands the call to Send with the inherited Success, Failure and TimeOut
 * handlers. The answer carries an int result and a MailData value.
 */
using WebClient.Struct;

namespace WebClient.API.gift
{
	/// <summary>POST parameters of gift/open.</summary>
	public class openRequest
	{
		public string session_id;
		public int gift_id;

		public openRequest(string session_id, int gift_id)
		{
			this.session_id = session_id;
			this.gift_id = gift_id;
		}
	}

	/// <summary>The call gift/open.</summary>
	public class open : ApiRequest<openRequest, openResponse>
	{
		public open(openRequest in_request, DelegateSuccess<openResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gift/open"; } }
	}

	/// <summary>Request of gift/open, answered with a openResponse.</summary>
	public class openAPI : AppAPIRequest<openResponse>
	{
		public void Request(string session_id, int gift_id)
		{
			// A new request is built for each call, and gift_id is forwarded unchecked.
			Send(new open(new openRequest(session_id, gift_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gift/open.</summary>
	public class openResponse : ApiStructBase
	{
		public int result;
		public MailData mail_data;
	}
}
