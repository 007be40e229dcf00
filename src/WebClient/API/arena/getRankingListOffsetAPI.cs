/*
 * Sends arena/getRankingListOffset with a session, an offset and a count, and receives a
 * getRankingListOffsetResponse. Request copies the arguments into a getRankingListOffsetRequest
 * and wraps it in a getRankingListOffset call with this object's Success, Failure and TimeOut
 * handlers. It then passes the call to Send. The request and response fields match those of
 * getRankingList field for field.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRankingListOffset.</summary>
	public class getRankingListOffsetRequest
	{
		public string session_id;
		public int offset;
		public int num;

		public getRankingListOffsetRequest(string session_id, int offset, int num)
		{
			this.session_id = session_id;
			this.offset = offset;
			this.num = num;
		}
	}

	/// <summary>The call arena/getRankingListOffset.</summary>
	public class getRankingListOffset : ApiRequest<getRankingListOffsetRequest, getRankingListOffsetResponse>
	{
		public getRankingListOffset(getRankingListOffsetRequest in_request, DelegateSuccess<getRankingListOffsetResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Since the fields match getRankingList, this path string alone decides which of the two
		/// endpoints a request reaches.
		/// </summary>
		public override string Path { get { return "arena/getRankingListOffset"; } }
	}

	/// <summary>Request of arena/getRankingListOffset, answered with a getRankingListOffsetResponse.</summary>
	public class getRankingListOffsetAPI : AppAPIRequest<getRankingListOffsetResponse>
	{
		public void Request(string session_id, int offset, int num)
		{
			// The arguments pass through in the order session_id, offset, num; the two ints share
			// a type, so swapping them still compiles.
			Send(new getRankingListOffset(new getRankingListOffsetRequest(session_id, offset, num), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRankingListOffset.</summary>
	public class getRankingListOffsetResponse : ApiStructBase
	{
		public int result;
		public ArenaRankingList arena_ranking_list;
	}
}
