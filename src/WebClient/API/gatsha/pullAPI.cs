/*
 * Sends gatsha/pull. Request packs the session, lottery_id, price_id and lot_count into a
 * pullRequest, the pull call names the endpoint through Path, and Send takes the call with the
 * inherited Success, Failure and TimeOut handlers. The answer, pullResponse, carries an int result
 * and a list of LotteryPull entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gatsha
{
	/// <summary>POST parameters of gatsha/pull.</summary>
	public class pullRequest
	{
		public string session_id;
		public int lottery_id;
		public int price_id;
		public int lot_count;

		public pullRequest(string session_id, int lottery_id, int price_id, int lot_count)
		{
			this.session_id = session_id;
			this.lottery_id = lottery_id;
			this.price_id = price_id;
			this.lot_count = lot_count;
		}
	}

	/// <summary>The call gatsha/pull.</summary>
	public class pull : ApiRequest<pullRequest, pullResponse>
	{
		public pull(pullRequest in_request, DelegateSuccess<pullResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gatsha/pull"; } }
	}

	/// <summary>Request of gatsha/pull, answered with a pullResponse.</summary>
	public class pullAPI : AppAPIRequest<pullResponse>
	{
		/// <summary>
		/// The three ints are matched by position: Request(s, 5, 2, 10) gives lottery_id 5,
		/// price_id 2 and lot_count 10. Swapping two arguments therefore silently swaps the fields
		/// they fill.
		/// </summary>
		public void Request(string session_id, int lottery_id, int price_id, int lot_count)
		{
			Send(new pull(new pullRequest(session_id, lottery_id, price_id, lot_count), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gatsha/pull.</summary>
	public class pullResponse : ApiStructBase
	{
		public int result;
		public List<LotteryPull> pull_list;
	}
}
