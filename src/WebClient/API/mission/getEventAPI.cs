/*
 * Fetches the event story list. getEventAPI.Request sends a session id, wrapped in a getEvent call
 * with the inherited Success, Failure and TimeOut handlers, to Send. The answer holds a result
 * code and a StoryData list, shaped like mission/getAdvent.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.mission
{
	/// <summary>POST parameters of mission/getEvent.</summary>
	public class getEventRequest
	{
		public string session_id;

		/// <summary>
		/// Stores the id as given; nothing here rejects a null or empty session id.
		/// </summary>
		public getEventRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call mission/getEvent.</summary>
	public class getEvent : ApiRequest<getEventRequest, getEventResponse>
	{
		public getEvent(getEventRequest in_request, DelegateSuccess<getEventResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "mission/getEvent"; } }
	}

	/// <summary>Request of mission/getEvent, answered with a getEventResponse.</summary>
	public class getEventAPI : AppAPIRequest<getEventResponse>
	{
		public void Request(string session_id)
		{
			Send(new getEvent(new getEventRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of mission/getEvent.</summary>
	public class getEventResponse : ApiStructBase
	{
		public int result;
		public List<StoryData> story_list;
	}
}
