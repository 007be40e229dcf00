/*
 * Reports a quest outcome. questResultAPI.Request packs a session id, a mission action string and
 * a result status into a questResultRequest, wraps it in a questResult call with the inherited
 * Success, Failure and TimeOut handlers, and calls Send. The questResultResponse returns drops,
 * several int counters and lists of reward items and opened ids.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/questResult.</summary>
	public class questResultRequest
	{
		public string session_id;
		/// <summary>
		/// The mission action travels as one string built by the caller; it is passed on unchanged.
		/// </summary>
		public string mission_action;
		public int result_status;

		/// <summary>
		/// No checks are made, so any result_status int is posted unchanged.
		/// </summary>
		public questResultRequest(string session_id, string mission_action, int result_status)
		{
			this.session_id = session_id;
			this.mission_action = mission_action;
			this.result_status = result_status;
		}
	}

	/// <summary>The call quest/questResult.</summary>
	public class questResult : ApiRequest<questResultRequest, questResultResponse>
	{
		public questResult(questResultRequest in_request, DelegateSuccess<questResultResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/questResult"; } }
	}

	/// <summary>Request of quest/questResult, answered with a questResultResponse.</summary>
	public class questResultAPI : AppAPIRequest<questResultResponse>
	{
		public void Request(string session_id, string mission_action, int result_status)
		{
			Send(new questResult(new questResultRequest(session_id, mission_action, result_status), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/questResult.</summary>
	public class questResultResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Drops use GetItemData while nodeath_reward uses ItemInfo, so the two reward lists need
		/// different handling.
		/// </summary>
		public List<GetItemData> drop;
		public int exp;
		public int rank_up;
		public int gold;
		public int total_exp;
		public int material;
		public List<ItemInfo> nodeath_reward;
		/// <summary>
		/// A plain list of ints, in the same form as the mission_list that mission/getNewIcon
		/// returns.
		/// </summary>
		public List<int> open_list;
	}
}
