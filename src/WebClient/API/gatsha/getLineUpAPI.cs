/*
 * Sends gatsha/getLineUp for one lottery_id. Request builds a getLineUpRequest and a getLineUp
 * call whose Path names the endpoint, then passes the call to Send with the inherited Success,
 * Failure and TimeOut handlers. The answer, getLineUpResponse, holds an int result and a list of
 * ints.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/getLineUp.</summary>
	public class getLineUpRequest
	{
		public string session_id;
		public int lottery_id;

		public getLineUpRequest(string session_id, int lottery_id)
		{
			this.session_id = session_id;
			this.lottery_id = lottery_id;
		}
	}

	/// <summary>The call gatsha/getLineUp.</summary>
	public class getLineUp : ApiRequest<getLineUpRequest, getLineUpResponse>
	{
		public getLineUp(getLineUpRequest in_request, DelegateSuccess<getLineUpResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/getLineUp"; } }
	}

	/// <summary>Request of gatsha/getLineUp, answered with a getLineUpResponse.</summary>
	public class getLineUpAPI : AppAPIRequest<getLineUpResponse>
	{
		public void Request(string session_id, int lottery_id)
		{
			Send(new getLineUp(new getLineUpRequest(session_id, lottery_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/getLineUp.</summary>
	public class getLineUpResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// lineup is a plain list of ints, and as a reference field it stays null until something
		/// assigns it.
		/// </summary>
		public List<int> lineup;
	}
}
