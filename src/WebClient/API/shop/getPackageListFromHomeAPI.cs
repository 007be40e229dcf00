/*
 * Requests a package list through shop/getPackageListFromHome, selected by an int request_type.
 * Request builds a getPackageListFromHomeRequest, wraps it in getPackageListFromHome for the path,
 * and hands it to Send with this object's Success, Failure and TimeOut handlers. The answer is a
 * list of PackageInfo.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.shop
{
	/// <summary>POST parameters of shop/getPackageListFromHome.</summary>
	public class getPackageListFromHomeRequest
	{
		public string session_id;
		/// <summary>
		/// request_type is passed through as given, and its allowed values are not checked here.
		/// getShopListRequest carries a field of the same name and type.
		/// </summary>
		public int request_type;

		public getPackageListFromHomeRequest(string session_id, int request_type)
		{
			this.session_id = session_id;
			this.request_type = request_type;
		}
	}

	/// <summary>The call shop/getPackageListFromHome.</summary>
	public class getPackageListFromHome : ApiRequest<getPackageListFromHomeRequest, getPackageListFromHomeResponse>
	{
		public getPackageListFromHome(getPackageListFromHomeRequest in_request, DelegateSuccess<getPackageListFromHomeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "shop/getPackageListFromHome"; } }
	}

	/// <summary>Request of shop/getPackageListFromHome, answered with a getPackageListFromHomeResponse.</summary>
	public class getPackageListFromHomeAPI : AppAPIRequest<getPackageListFromHomeResponse>
	{
		public void Request(string session_id, int request_type)
		{
			Send(new getPackageListFromHome(new getPackageListFromHomeRequest(session_id, request_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of shop/getPackageListFromHome.</summary>
	public class getPackageListFromHomeResponse : ApiStructBase
	{
		public int result;
		public List<PackageInfo> package_list;
	}
}
