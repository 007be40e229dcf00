/*
 * Sends gatsha/getList with only a session id. Request wraps the id in a getListRequest and a
 * getList call whose Path names the endpoint, and Send gets the call with the inherited Success,
 * Failure and TimeOut handlers. The answer carries a list of GatshaListData plus a
 * GatshaUserItemList. These types share names with the gift getList types and are kept apart only
 * by namespace.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/getList.</summary>
	public class getListRequest
	{
		public string session_id;

		public getListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call gatsha/getList.</summary>
	public class getList : ApiRequest<getListRequest, getListResponse>
	{
		public getList(getListRequest in_request, DelegateSuccess<getListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/getList"; } }
	}

	/// <summary>Request of gatsha/getList, answered with a getListResponse.</summary>
	public class getListAPI : AppAPIRequest<getListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getList(new getListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/getList.</summary>
	public class getListResponse : ApiStructBase
	{
		public int result;
		public List<GatshaListData> gatsha_list;
		public GatshaUserItemList user_item_list;
	}
}
