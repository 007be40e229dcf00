/*
 * Reports a speedrun result through quest/speedRunResult. Request packs the session id, a
 * mission_action string and an int result_status into a speedRunResultRequest and wraps it in
 * speedRunResult for the path. It then calls Send with this object's Success, Failure and TimeOut
 * handlers. The typed answer carries next_floor, experience and point values, three bonus ints and
 * an ItemInfo list.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/speedRunResult.</summary>
	public class speedRunResultRequest
	{
		public string session_id;
		/// <summary>
		/// mission_action is sent as whatever string the caller supplies; nothing here builds or
		/// checks its format.
		/// </summary>
		public string mission_action;
		public int result_status;

		public speedRunResultRequest(string session_id, string mission_action, int result_status)
		{
			this.session_id = session_id;
			this.mission_action = mission_action;
			this.result_status = result_status;
		}
	}

	/// <summary>The call quest/speedRunResult.</summary>
	public class speedRunResult : ApiRequest<speedRunResultRequest, speedRunResultResponse>
	{
		public speedRunResult(speedRunResultRequest in_request, DelegateSuccess<speedRunResultResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/speedRunResult"; } }
	}

	/// <summary>Request of quest/speedRunResult, answered with a speedRunResultResponse.</summary>
	public class speedRunResultAPI : AppAPIRequest<speedRunResultResponse>
	{
		public void Request(string session_id, string mission_action, int result_status)
		{
			Send(new speedRunResult(new speedRunResultRequest(session_id, mission_action, result_status), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/speedRunResult.</summary>
	public class speedRunResultResponse : ApiStructBase
	{
		public int result;
		public int next_floor;
		public int exp;
		public int total_exp;
		public int rank_up;
		public int point;
		public int speed_bonus;
		public int chain_bonus;
		public int damage_bonus;
		public List<ItemInfo> item_list;
	}
}
