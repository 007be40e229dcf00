/*
 * Sends gift/openGachaMail for one gift_id. Request builds an openGachaMailRequest and an
 * openGachaMail call whose Path names the endpoint, and Send gets the call with the inherited
 * Success, Failure and TimeOut handlers. The parameters and the answer shape match gift/open, and
 * only the endpoint differs.
 */
using WebClient.Struct;

namespace WebClient.API.gift
{
	/// <summary>POST parameters of gift/openGachaMail.</summary>
	public class openGachaMailRequest
	{
		public string session_id;
		public int gift_id;

		public openGachaMailRequest(string session_id, int gift_id)
		{
			this.session_id = session_id;
			this.gift_id = gift_id;
		}
	}

	/// <summary>The call gift/openGachaMail.</summary>
	public class openGachaMail : ApiRequest<openGachaMailRequest, openGachaMailResponse>
	{
		public openGachaMail(openGachaMailRequest in_request, DelegateSuccess<openGachaMailResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gift/openGachaMail"; } }
	}

	/// <summary>Request of gift/openGachaMail, answered with a openGachaMailResponse.</summary>
	public class openGachaMailAPI : AppAPIRequest<openGachaMailResponse>
	{
		public void Request(string session_id, int gift_id)
		{
			Send(new openGachaMail(new openGachaMailRequest(session_id, gift_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gift/openGachaMail.</summary>
	public class openGachaMailResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// mail_data is a reference field, so it stays null unless something assigns it.
		/// </summary>
		public MailData mail_data;
	}
}
