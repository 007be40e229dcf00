/*
 * Sends shop/paymentLogSet with the session id and a product_id string. Request builds a
 * paymentLogSetRequest, wraps it in paymentLogSet for the path, and hands it to Send with this
 * object's Success, Failure and TimeOut handlers. The answer holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/paymentLogSet.</summary>
	public class paymentLogSetRequest
	{
		public string session_id;
		/// <summary>
		/// product_id is a string here, as in paymentAppStoreRequest, not an int like the ids in
		/// the other shop calls.
		/// </summary>
		public string product_id;

		public paymentLogSetRequest(string session_id, string product_id)
		{
			this.session_id = session_id;
			this.product_id = product_id;
		}
	}

	/// <summary>The call shop/paymentLogSet.</summary>
	public class paymentLogSet : ApiRequest<paymentLogSetRequest, paymentLogSetResponse>
	{
		public paymentLogSet(paymentLogSetRequest in_request, DelegateSuccess<paymentLogSetResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/paymentLogSet"; } }
	}

	/// <summary>Request of shop/paymentLogSet, answered with a paymentLogSetResponse.</summary>
	public class paymentLogSetAPI : AppAPIRequest<paymentLogSetResponse>
	{
		public void Request(string session_id, string product_id)
		{
			Send(new paymentLogSet(new paymentLogSetRequest(session_id, product_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/paymentLogSet.</summary>
	public class paymentLogSetResponse : ApiStructBase
	{
		public int result;
	}
}
