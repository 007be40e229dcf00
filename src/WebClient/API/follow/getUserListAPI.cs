/*
 * Sends follow/getUserList with a session, a paging window and an is_party flag. Request builds a
 * getUserListRequest, the getUserList call supplies the endpoint through Path, and Send receives
 * the call with the inherited Success, Failure and TimeOut handlers. The answer type is
 * getUserListResponse.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/getUserList.</summary>
	public class getUserListRequest
	{
		public string session_id;
		public int offset;
		public int count;
		/// <summary>
		/// is_party is an int rather than a bool, so any integer, not just 0 or 1, is stored and
		/// sent.
		/// </summary>
		public int is_party;

		public getUserListRequest(string session_id, int offset, int count, int is_party)
		{
			this.session_id = session_id;
			this.offset = offset;
			this.count = count;
			this.is_party = is_party;
		}
	}

	/// <summary>The call follow/getUserList.</summary>
	public class getUserList : ApiRequest<getUserListRequest, getUserListResponse>
	{
		public getUserList(getUserListRequest in_request, DelegateSuccess<getUserListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/getUserList"; } }
	}

	/// <summary>Request of follow/getUserList, answered with a getUserListResponse.</summary>
	public class getUserListAPI : AppAPIRequest<getUserListResponse>
	{
		public void Request(string session_id, int offset, int count, int is_party)
		{
			Send(new getUserList(new getUserListRequest(session_id, offset, count, is_party), Success, Failure, TimeOut));
		}
	}
}
