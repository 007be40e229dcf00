/*
 * Requests the contents of one shop, chosen by manage_shop_id, through shop/getProductList.
 * Request builds a getProductListRequest, wraps it in getProductList for the path, and calls Send
 * with this object's Success, Failure and TimeOut handlers.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/getProductList.</summary>
	public class getProductListRequest
	{
		public string session_id;
		public int manage_shop_id;

		public getProductListRequest(string session_id, int manage_shop_id)
		{
			this.session_id = session_id;
			this.manage_shop_id = manage_shop_id;
		}
	}

	/// <summary>The call shop/getProductList.</summary>
	public class getProductList : ApiRequest<getProductListRequest, getProductListResponse>
	{
		public getProductList(getProductListRequest in_request, DelegateSuccess<getProductListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/getProductList"; } }
	}

	/// <summary>Request of shop/getProductList, answered with a getProductListResponse.</summary>
	public class getProductListAPI : AppAPIRequest<getProductListResponse>
	{
		public void Request(string session_id, int manage_shop_id)
		{
			Send(new getProductList(new getProductListRequest(session_id, manage_shop_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/getProductList.</summary>
	public class getProductListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The answer carries two separate lists: ShopItemData entries in shop_item_list and
		/// ShopListData entries in shop_list. Nothing here links one list to the other.
		/// </summary>
		public List<ShopItemData> shop_item_list;
		public List<ShopListData> shop_list;
	}
}
