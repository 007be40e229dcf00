/*
 * Sends gatsha/lotteryDecision for a gatsha_schedule_id and a lot_count. Request packs them with
 * the session into a lotteryDecisionRequest, the lotteryDecision call names the endpoint through
 * Path, and Send receives the call with the inherited Success, Failure and TimeOut handlers. The
 * answer carries an int result and a list of GatshaData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/lotteryDecision.</summary>
	public class lotteryDecisionRequest
	{
		public string session_id;
		public int gatsha_schedule_id;
		public int lot_count;

		/// <summary>
		/// Unlike gatsha/pull, the target here is a schedule id rather than a lottery id, and no
		/// price_id is sent.
		/// </summary>
		public lotteryDecisionRequest(string session_id, int gatsha_schedule_id, int lot_count)
		{
			this.session_id = session_id;
			this.gatsha_schedule_id = gatsha_schedule_id;
			this.lot_count = lot_count;
		}
	}

	/// <summary>The call gatsha/lotteryDecision.</summary>
	public class lotteryDecision : ApiRequest<lotteryDecisionRequest, lotteryDecisionResponse>
	{
		public lotteryDecision(lotteryDecisionRequest in_request, DelegateSuccess<lotteryDecisionResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/lotteryDecision"; } }
	}

	/// <summary>Request of gatsha/lotteryDecision, answered with a lotteryDecisionResponse.</summary>
	public class lotteryDecisionAPI : AppAPIRequest<lotteryDecisionResponse>
	{
		public void Request(string session_id, int gatsha_schedule_id, int lot_count)
		{
			// lot_count is forwarded unchecked, so zero or a negative value is not rejected here.
			Send(new lotteryDecision(new lotteryDecisionRequest(session_id, gatsha_schedule_id, lot_count), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/lotteryDecision.</summary>
	public class lotteryDecisionResponse : ApiStructBase
	{
		public int result;
		public List<GatshaData> gatsha;
	}
}
