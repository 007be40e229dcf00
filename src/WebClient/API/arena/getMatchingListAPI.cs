/*
 * Fetches the users offered as arena opponents. getMatchingListAPI.Request wraps the session id in
 * a getMatchingListRequest, and getMatchingList binds that request to this path and to the
 * inherited Success, Failure and TimeOut handlers before Send. The answer carries result and a
 * list of ArenaMatchUser.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getMatchingList.</summary>
	public class getMatchingListRequest
	{
		/// <summary>
		/// The session id is the only parameter sent.
		/// </summary>
		public string session_id;

		public getMatchingListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getMatchingList.</summary>
	public class getMatchingList : ApiRequest<getMatchingListRequest, getMatchingListResponse>
	{
		public getMatchingList(getMatchingListRequest in_request, DelegateSuccess<getMatchingListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getMatchingList"; } }
	}

	/// <summary>Request of arena/getMatchingList, answered with a getMatchingListResponse.</summary>
	public class getMatchingListAPI : AppAPIRequest<getMatchingListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getMatchingList(new getMatchingListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getMatchingList.</summary>
	public class getMatchingListResponse : ApiStructBase
	{
		public int result;
		public List<ArenaMatchUser> match_user_list;
	}
}
