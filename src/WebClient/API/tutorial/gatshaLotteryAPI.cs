/*
 * Sends tutorial/gatshaLottery with only the session id. Request builds a gatshaLotteryRequest,
 * wraps it in gatshaLottery for the path, and calls Send with this object's Success, Failure and
 * TimeOut handlers. Only the session is sent, so the request carries no choice of entry from
 * gatshaList.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.tutorial
{
	/// <summary>POST parameters of tutorial/gatshaLottery.</summary>
	public class gatshaLotteryRequest
	{
		public string session_id;

		public gatshaLotteryRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call tutorial/gatshaLottery.</summary>
	public class gatshaLottery : ApiRequest<gatshaLotteryRequest, gatshaLotteryResponse>
	{
		public gatshaLottery(gatshaLotteryRequest in_request, DelegateSuccess<gatshaLotteryResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "tutorial/gatshaLottery"; } }
	}

	/// <summary>Request of tutorial/gatshaLottery, answered with a gatshaLotteryResponse.</summary>
	public class gatshaLotteryAPI : AppAPIRequest<gatshaLotteryResponse>
	{
		public void Request(string session_id)
		{
			Send(new gatshaLottery(new gatshaLotteryRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of tutorial/gatshaLottery.</summary>
	public class gatshaLotteryResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// gatsha is a List&lt;GatshaData&gt; despite its singular name, so a reply may hold
		/// several entries.
		/// </summary>
		public List<GatshaData> gatsha;
	}
}
