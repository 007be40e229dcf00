/*
 * Sends gatsha/lineup for one lottery_id. Request builds a lineupRequest and a lineup call whose
 * Path names the endpoint, then hands the call to Send with the inherited Success, Failure and
 * TimeOut handlers. It takes the same parameters as gatsha/getLineUp, but its answer holds
 * GatshaData entries instead of plain ints.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/lineup.</summary>
	public class lineupRequest
	{
		public string session_id;
		public int lottery_id;

		public lineupRequest(string session_id, int lottery_id)
		{
			this.session_id = session_id;
			this.lottery_id = lottery_id;
		}
	}

	/// <summary>The call gatsha/lineup.</summary>
	public class lineup : ApiRequest<lineupRequest, lineupResponse>
	{
		public lineup(lineupRequest in_request, DelegateSuccess<lineupResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/lineup"; } }
	}

	/// <summary>Request of gatsha/lineup, answered with a lineupResponse.</summary>
	public class lineupAPI : AppAPIRequest<lineupResponse>
	{
		public void Request(string session_id, int lottery_id)
		{
			Send(new lineup(new lineupRequest(session_id, lottery_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/lineup.</summary>
	public class lineupResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// gatsha uses the same element type as the answer of gatsha/lotteryDecision.
		/// </summary>
		public List<GatshaData> gatsha;
	}
}
