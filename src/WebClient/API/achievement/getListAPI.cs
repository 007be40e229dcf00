/*
 * Fetches the achievements of one type. getListAPI.Request builds a getListRequest from the
 * session id and type, wraps it in a getList call bound to this path and to the inherited Success,
 * Failure and TimeOut handlers, and passes it to Send. The answer arrives as a getListResponse
 * holding result and a list of AchievementData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.achievement
{
	/// <summary>POST parameters of achievement/getList.</summary>
	public class getListRequest
	{
		public string session_id;
		public int achievement_type;

		/// <summary>
		/// Both values are stored exactly as given, and nothing is checked here.
		/// </summary>
		public getListRequest(string session_id, int achievement_type)
		{
			this.session_id = session_id;
			this.achievement_type = achievement_type;
		}
	}

	/// <summary>The call achievement/getList.</summary>
	public class getList : ApiRequest<getListRequest, getListResponse>
	{
		public getList(getListRequest in_request, DelegateSuccess<getListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "achievement/getList"; } }
	}

	/// <summary>Request of achievement/getList, answered with a getListResponse.</summary>
	public class getListAPI : AppAPIRequest<getListResponse>
	{
		public void Request(string session_id, int achievement_type)
		{
			Send(new getList(new getListRequest(session_id, achievement_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of achievement/getList.</summary>
	public class getListResponse : ApiStructBase
	{
		public int result;
		public List<AchievementData> achievement_data;
	}
}
