/*
 * Wraps user/getEventEpisode: Request sends only a session id, through a getEventEpisode call
 * whose callbacks are this object's inherited handlers. The reply is a result code plus a list of
 * EventEpisodeData, and System.Collections.Generic is imported for that list alone.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/getEventEpisode.</summary>
	public class getEventEpisodeRequest
	{
		public string session_id;

		public getEventEpisodeRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call user/getEventEpisode.</summary>
	public class getEventEpisode : ApiRequest<getEventEpisodeRequest, getEventEpisodeResponse>
	{
		public getEventEpisode(getEventEpisodeRequest in_request, DelegateSuccess<getEventEpisodeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/getEventEpisode"; } }
	}

	/// <summary>Request of user/getEventEpisode, answered with a getEventEpisodeResponse.</summary>
	public class getEventEpisodeAPI : AppAPIRequest<getEventEpisodeResponse>
	{
		public void Request(string session_id)
		{
			// Each call builds a new parameter object and call object, so nothing carries over
			// between requests on this side.
			Send(new getEventEpisode(new getEventEpisodeRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/getEventEpisode.</summary>
	public class getEventEpisodeResponse : ApiStructBase
	{
		public int result;
		public List<EventEpisodeData> event_episode_list;
	}
}
