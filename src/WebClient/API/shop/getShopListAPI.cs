/*
 * Requests shop information through shop/getShopList for a given int request_type. Request builds
 * a getShopListRequest, wraps it in getShopList for the path, and passes it to Send with this
 * object's Success, Failure and TimeOut handlers.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/getShopList.</summary>
	public class getShopListRequest
	{
		public string session_id;
		public int request_type;

		public getShopListRequest(string session_id, int request_type)
		{
			this.session_id = session_id;
			this.request_type = request_type;
		}
	}

	/// <summary>The call shop/getShopList.</summary>
	public class getShopList : ApiRequest<getShopListRequest, getShopListResponse>
	{
		public getShopList(getShopListRequest in_request, DelegateSuccess<getShopListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/getShopList"; } }
	}

	/// <summary>Request of shop/getShopList, answered with a getShopListResponse.</summary>
	public class getShopListAPI : AppAPIRequest<getShopListResponse>
	{
		public void Request(string session_id, int request_type)
		{
			Send(new getShopList(new getShopListRequest(session_id, request_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/getShopList.</summary>
	public class getShopListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// shop_info is a List&lt;ShopInfo&gt; despite its singular name, so callers get a list of
		/// entries rather than one.
		/// </summary>
		public List<ShopInfo> shop_info;
	}
}
