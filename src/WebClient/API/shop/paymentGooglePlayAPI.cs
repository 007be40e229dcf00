/*
 * Sends a purchase to shop/paymentGooglePlay. Request builds a paymentGooglePlayRequest from the
 * session id, a developer_payload string and a receipt string. It wraps that in paymentGooglePlay
 * for the path and calls Send with this object's Success, Failure and TimeOut handlers. The answer
 * holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/paymentGooglePlay.</summary>
	public class paymentGooglePlayRequest
	{
		public string session_id;
		/// <summary>
		/// Unlike paymentAppStoreRequest, this request sends no product_id, transaction_id or
		/// platform. developer_payload and receipt are forwarded as given, without encoding or
		/// checks.
		/// </summary>
		public string developer_payload;
		public string receipt;

		public paymentGooglePlayRequest(string session_id, string developer_payload, string receipt)
		{
			this.session_id = session_id;
			this.developer_payload = developer_payload;
			this.receipt = receipt;
		}
	}

	/// <summary>The call shop/paymentGooglePlay.</summary>
	public class paymentGooglePlay : ApiRequest<paymentGooglePlayRequest, paymentGooglePlayResponse>
	{
		public paymentGooglePlay(paymentGooglePlayRequest in_request, DelegateSuccess<paymentGooglePlayResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/paymentGooglePlay"; } }
	}

	/// <summary>Request of shop/paymentGooglePlay, answered with a paymentGooglePlayResponse.</summary>
	public class paymentGooglePlayAPI : AppAPIRequest<paymentGooglePlayResponse>
	{
		public void Request(string session_id, string developer_payload, string receipt)
		{
			Send(new paymentGooglePlay(new paymentGooglePlayRequest(session_id, developer_payload, receipt), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/paymentGooglePlay.</summary>
	public class paymentGooglePlayResponse : ApiStructBase
	{
		public int result;
	}
}
