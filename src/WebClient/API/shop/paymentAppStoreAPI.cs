/*
 * Sends a store purchase to shop/paymentAppStore. Request packs the session id, product id,
 * receipt, transaction id and an int platform into a paymentAppStoreRequest and wraps it in
 * paymentAppStore for the path. It then calls Send with this object's Success, Failure and TimeOut
 * handlers. The answer holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/paymentAppStore.</summary>
	public class paymentAppStoreRequest
	{
		public string session_id;
		public string product_id;
		/// <summary>
		/// receipt and transaction_id are strings forwarded exactly as the caller passes them; this
		/// class neither encodes nor checks them.
		/// </summary>
		public string receipt;
		public string transaction_id;
		/// <summary>
		/// platform is an int chosen by the caller; no values are checked here.
		/// </summary>
		public int platform;

		public paymentAppStoreRequest(string session_id, string product_id, string receipt, string transaction_id, int platform)
		{
			this.session_id = session_id;
			this.product_id = product_id;
			this.receipt = receipt;
			this.transaction_id = transaction_id;
			this.platform = platform;
		}
	}

	/// <summary>The call shop/paymentAppStore.</summary>
	public class paymentAppStore : ApiRequest<paymentAppStoreRequest, paymentAppStoreResponse>
	{
		public paymentAppStore(paymentAppStoreRequest in_request, DelegateSuccess<paymentAppStoreResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/paymentAppStore"; } }
	}

	/// <summary>Request of shop/paymentAppStore, answered with a paymentAppStoreResponse.</summary>
	public class paymentAppStoreAPI : AppAPIRequest<paymentAppStoreResponse>
	{
		public void Request(string session_id, string product_id, string receipt, string transaction_id, int platform)
		{
			Send(new paymentAppStore(new paymentAppStoreRequest(session_id, product_id, receipt, transaction_id, platform), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/paymentAppStore.</summary>
	public class paymentAppStoreResponse : ApiStructBase
	{
		public int result;
	}
}
