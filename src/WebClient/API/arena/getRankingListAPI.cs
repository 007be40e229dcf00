/*
 * Sends arena/getRankingList for one session, asking for a window of the ranking given by an
 * offset and a count. Request packs its three arguments into a getRankingListRequest and wraps
 * that in a getRankingList call with this object's Success, Failure and TimeOut handlers. It then
 * hands the call to Send. The reply arrives typed as getRankingListResponse.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRankingList.</summary>
	public class getRankingListRequest
	{
		public string session_id;
		public int offset;
		public int num;

		/// <summary>
		/// Copies the arguments unchanged and checks nothing, so a null session_id, a negative
		/// offset or a zero num goes out exactly as given.
		/// </summary>
		public getRankingListRequest(string session_id, int offset, int num)
		{
			this.session_id = session_id;
			this.offset = offset;
			this.num = num;
		}
	}

	/// <summary>The call arena/getRankingList.</summary>
	public class getRankingList : ApiRequest<getRankingListRequest, getRankingListResponse>
	{
		public getRankingList(getRankingListRequest in_request, DelegateSuccess<getRankingListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getRankingList"; } }
	}

	/// <summary>Request of arena/getRankingList, answered with a getRankingListResponse.</summary>
	public class getRankingListAPI : AppAPIRequest<getRankingListResponse>
	{
		public void Request(string session_id, int offset, int num)
		{
			// Every call builds a fresh request and call object, so earlier calls leave nothing
			// behind in them.
			Send(new getRankingList(new getRankingListRequest(session_id, offset, num), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRankingList.</summary>
	public class getRankingListResponse : ApiStructBase
	{
		public int result;
		public ArenaRankingList arena_ranking_list;
	}
}
