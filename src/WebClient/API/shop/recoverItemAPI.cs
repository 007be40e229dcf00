/*
 * Sends shop/recoverItem for a sale_item_id and a count num. Request builds a recoverItemRequest,
 * wraps it in recoverItem for the path, and calls Send with this object's Success, Failure and
 * TimeOut handlers. The answer holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/recoverItem.</summary>
	public class recoverItemRequest
	{
		public string session_id;
		public int sale_item_id;
		/// <summary>
		/// num is sent as given, and zero or negative counts are not rejected here, so a caller
		/// that needs a range check has to do it before calling Request.
		/// </summary>
		public int num;

		public recoverItemRequest(string session_id, int sale_item_id, int num)
		{
			this.session_id = session_id;
			this.sale_item_id = sale_item_id;
			this.num = num;
		}
	}

	/// <summary>The call shop/recoverItem.</summary>
	public class recoverItem : ApiRequest<recoverItemRequest, recoverItemResponse>
	{
		public recoverItem(recoverItemRequest in_request, DelegateSuccess<recoverItemResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/recoverItem"; } }
	}

	/// <summary>Request of shop/recoverItem, answered with a recoverItemResponse.</summary>
	public class recoverItemAPI : AppAPIRequest<recoverItemResponse>
	{
		public void Request(string session_id, int sale_item_id, int num)
		{
			Send(new recoverItem(new recoverItemRequest(session_id, sale_item_id, num), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/recoverItem.</summary>
	public class recoverItemResponse : ApiStructBase
	{
		public int result;
	}
}
