/*
 * Sends gatsha/getLotteryList with only a session id. Request builds a getLotteryListRequest and a
 * getLotteryList call whose Path names the endpoint, then passes the call to Send with the
 * inherited Success, Failure and TimeOut handlers. getLotteryListResponse returns an int result
 * and a List of LotteryList entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/getLotteryList.</summary>
	public class getLotteryListRequest
	{
		public string session_id;

		public getLotteryListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call gatsha/getLotteryList.</summary>
	public class getLotteryList : ApiRequest<getLotteryListRequest, getLotteryListResponse>
	{
		public getLotteryList(getLotteryListRequest in_request, DelegateSuccess<getLotteryListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/getLotteryList"; } }
	}

	/// <summary>Request of gatsha/getLotteryList, answered with a getLotteryListResponse.</summary>
	public class getLotteryListAPI : AppAPIRequest<getLotteryListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getLotteryList(new getLotteryListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/getLotteryList.</summary>
	public class getLotteryListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// lottery_list starts as null, because a reference field gets no default list.
		/// </summary>
		public List<LotteryList> lottery_list;
	}
}
