/*
 * Sends follow/getRecommendUserList with a session and a paging window. Request packs session_id,
 * offset and count into a getRecommendUserListRequest, and the getRecommendUserList call names the
 * endpoint through Path and getRecommendUserListResponse as the answer type. Send then takes the
 * call with the inherited Success, Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/getRecommendUserList.</summary>
	public class getRecommendUserListRequest
	{
		public string session_id;
		public int offset;
		public int count;

		/// <summary>
		/// offset and count pass through unchecked: Request(s, 20, 10) gives offset 20 and count
		/// 10, and negative values are not clamped.
		/// </summary>
		public getRecommendUserListRequest(string session_id, int offset, int count)
		{
			this.session_id = session_id;
			this.offset = offset;
			this.count = count;
		}
	}

	/// <summary>The call follow/getRecommendUserList.</summary>
	public class getRecommendUserList : ApiRequest<getRecommendUserListRequest, getRecommendUserListResponse>
	{
		public getRecommendUserList(getRecommendUserListRequest in_request, DelegateSuccess<getRecommendUserListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/getRecommendUserList"; } }
	}

	/// <summary>Request of follow/getRecommendUserList, answered with a getRecommendUserListResponse.</summary>
	public class getRecommendUserListAPI : AppAPIRequest<getRecommendUserListResponse>
	{
		public void Request(string session_id, int offset, int count)
		{
			Send(new getRecommendUserList(new getRecommendUserListRequest(session_id, offset, count), Success, Failure, TimeOut));
		}
	}
}
