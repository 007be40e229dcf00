/*
 * Fetches the user's arena defense records. getDefenseRecordListAPI.Request wraps the session id
 * in a getDefenseRecordListRequest, and getDefenseRecordList ties that request to this path and to
 * the Success, Failure and TimeOut handlers inherited from AppAPIRequest before Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getDefenseRecordList.</summary>
	public class getDefenseRecordListRequest
	{
		public string session_id;

		public getDefenseRecordListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getDefenseRecordList.</summary>
	public class getDefenseRecordList : ApiRequest<getDefenseRecordListRequest, getDefenseRecordListResponse>
	{
		public getDefenseRecordList(getDefenseRecordListRequest in_request, DelegateSuccess<getDefenseRecordListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getDefenseRecordList"; } }
	}

	/// <summary>Request of arena/getDefenseRecordList, answered with a getDefenseRecordListResponse.</summary>
	public class getDefenseRecordListAPI : AppAPIRequest<getDefenseRecordListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getDefenseRecordList(new getDefenseRecordListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getDefenseRecordList.</summary>
	public class getDefenseRecordListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Unlike the other arena list answers, the records come back wrapped in a single
		/// ArenaDefenseRecordList object rather than as a List.
		/// </summary>
		public ArenaDefenseRecordList arena_defense_record_list;
	}
}
