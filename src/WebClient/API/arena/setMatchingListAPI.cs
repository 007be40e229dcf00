/*
 * Sends arena/setMatchingList with a session and an update type, and receives a list of
 * ArenaMatchUser entries. Request copies both arguments into a setMatchingListRequest and wraps it
 * in a setMatchingList call with this object's Success, Failure and TimeOut handlers. It then
 * hands the call to Send. The List import is needed only for the response's match_user_list.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/setMatchingList.</summary>
	public class setMatchingListRequest
	{
		public string session_id;
		/// <summary>
		/// Passed through as a plain int with no range check; the values accepted are not enforced
		/// here.
		/// </summary>
		public int update_type;

		public setMatchingListRequest(string session_id, int update_type)
		{
			this.session_id = session_id;
			this.update_type = update_type;
		}
	}

	/// <summary>The call arena/setMatchingList.</summary>
	public class setMatchingList : ApiRequest<setMatchingListRequest, setMatchingListResponse>
	{
		public setMatchingList(setMatchingListRequest in_request, DelegateSuccess<setMatchingListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/setMatchingList"; } }
	}

	/// <summary>Request of arena/setMatchingList, answered with a setMatchingListResponse.</summary>
	public class setMatchingListAPI : AppAPIRequest<setMatchingListResponse>
	{
		public void Request(string session_id, int update_type)
		{
			Send(new setMatchingList(new setMatchingListRequest(session_id, update_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/setMatchingList.</summary>
	public class setMatchingListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// A list rather than a single entry, so callers must handle any number of users, including
		/// none.
		/// </summary>
		public List<ArenaMatchUser> match_user_list;
	}
}
