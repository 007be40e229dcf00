/*
 * Fetches one package by package_id through shop/getPackageInfo. Request builds a
 * getPackageInfoRequest from the session id and package id, wraps it in getPackageInfo for the
 * path, and calls Send with this object's Success, Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/getPackageInfo.</summary>
	public class getPackageInfoRequest
	{
		public string session_id;
		public int package_id;

		public getPackageInfoRequest(string session_id, int package_id)
		{
			this.session_id = session_id;
			this.package_id = package_id;
		}
	}

	/// <summary>The call shop/getPackageInfo.</summary>
	public class getPackageInfo : ApiRequest<getPackageInfoRequest, getPackageInfoResponse>
	{
		public getPackageInfo(getPackageInfoRequest in_request, DelegateSuccess<getPackageInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/getPackageInfo"; } }
	}

	/// <summary>Request of shop/getPackageInfo, answered with a getPackageInfoResponse.</summary>
	public class getPackageInfoAPI : AppAPIRequest<getPackageInfoResponse>
	{
		public void Request(string session_id, int package_id)
		{
			Send(new getPackageInfo(new getPackageInfoRequest(session_id, package_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/getPackageInfo.</summary>
	public class getPackageInfoResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// A single ShopItemData comes back here; getProductListResponse returns the same type as a
		/// list in shop_item_list.
		/// </summary>
		public ShopItemData shop_item_data;
	}
}
