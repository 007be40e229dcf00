/*
 * Fetches the advent story list. getAdventAPI.Request sends a session id through a getAdvent call
 * bound to the inherited Success, Failure and TimeOut handlers. The getAdventResponse holds a
 * result code and a list of StoryData, the same shape that mission/getEvent returns.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.mission
{
	/// <summary>POST parameters of mission/getAdvent.</summary>
	public class getAdventRequest
	{
		public string session_id;

		public getAdventRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call mission/getAdvent.</summary>
	public class getAdvent : ApiRequest<getAdventRequest, getAdventResponse>
	{
		public getAdvent(getAdventRequest in_request, DelegateSuccess<getAdventResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "mission/getAdvent"; } }
	}

	/// <summary>Request of mission/getAdvent, answered with a getAdventResponse.</summary>
	public class getAdventAPI : AppAPIRequest<getAdventResponse>
	{
		public void Request(string session_id)
		{
			Send(new getAdvent(new getAdventRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of mission/getAdvent.</summary>
	public class getAdventResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Uses the same StoryData list type as getEventResponse, so both answers can be read by
		/// the same code.
		/// </summary>
		public List<StoryData> story_list;
	}
}
