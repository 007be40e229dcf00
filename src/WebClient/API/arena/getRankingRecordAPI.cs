/*
 * Sends arena/getRankingRecord for a session and receives a getRankingRecordResponse whose
 * arena_ranking_record holds an ArenaRankingRecord. Request copies the session id into a
 * getRankingRecordRequest and wraps it in a getRankingRecord call with this object's Success,
 * Failure and TimeOut handlers. It then hands that call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRankingRecord.</summary>
	public class getRankingRecordRequest
	{
		public string session_id;

		/// <summary>
		/// The session id is the only parameter, stored as given with no check for null or empty.
		/// </summary>
		public getRankingRecordRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getRankingRecord.</summary>
	public class getRankingRecord : ApiRequest<getRankingRecordRequest, getRankingRecordResponse>
	{
		public getRankingRecord(getRankingRecordRequest in_request, DelegateSuccess<getRankingRecordResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getRankingRecord"; } }
	}

	/// <summary>Request of arena/getRankingRecord, answered with a getRankingRecordResponse.</summary>
	public class getRankingRecordAPI : AppAPIRequest<getRankingRecordResponse>
	{
		public void Request(string session_id)
		{
			Send(new getRankingRecord(new getRankingRecordRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRankingRecord.</summary>
	public class getRankingRecordResponse : ApiStructBase
	{
		public int result;
		public ArenaRankingRecord arena_ranking_record;
	}
}
