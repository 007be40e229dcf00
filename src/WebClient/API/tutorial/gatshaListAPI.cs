/*
 * Fetches the tutorial list through tutorial/gatshaList with only the session id. Request builds a
 * gatshaListRequest, wraps it in gatshaList for the path, and calls Send with this object's
 * Success, Failure and TimeOut handlers. The answer is a list of GatshaListData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.tutorial
{
	/// <summary>POST parameters of tutorial/gatshaList.</summary>
	public class gatshaListRequest
	{
		public string session_id;

		public gatshaListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call tutorial/gatshaList.</summary>
	public class gatshaList : ApiRequest<gatshaListRequest, gatshaListResponse>
	{
		public gatshaList(gatshaListRequest in_request, DelegateSuccess<gatshaListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "tutorial/gatshaList"; } }
	}

	/// <summary>Request of tutorial/gatshaList, answered with a gatshaListResponse.</summary>
	public class gatshaListAPI : AppAPIRequest<gatshaListResponse>
	{
		public void Request(string session_id)
		{
			Send(new gatshaList(new gatshaListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of tutorial/gatshaList.</summary>
	public class gatshaListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Entries are GatshaListData, a different type from the GatshaData that
		/// tutorial/gatshaLottery returns.
		/// </summary>
		public List<GatshaListData> gatsha_list;
	}
}
