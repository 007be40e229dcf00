/*
 * Wraps user/resetNewEventEpisode: Request puts a session id and a character id into a
 * resetNewEventEpisodeRequest. It wraps that in a resetNewEventEpisode call bound to this object's
 * Success, Failure and TimeOut handlers, then sends it. The reply holds only a result code.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/resetNewEventEpisode.</summary>
	public class resetNewEventEpisodeRequest
	{
		public string session_id;
		/// <summary>
		/// This is the one value besides the session id, and it is an int, unlike the string ids of
		/// some other calls here.
		/// </summary>
		public int character_id;

		public resetNewEventEpisodeRequest(string session_id, int character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call user/resetNewEventEpisode.</summary>
	public class resetNewEventEpisode : ApiRequest<resetNewEventEpisodeRequest, resetNewEventEpisodeResponse>
	{
		public resetNewEventEpisode(resetNewEventEpisodeRequest in_request, DelegateSuccess<resetNewEventEpisodeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/resetNewEventEpisode"; } }
	}

	/// <summary>Request of user/resetNewEventEpisode, answered with a resetNewEventEpisodeResponse.</summary>
	public class resetNewEventEpisodeAPI : AppAPIRequest<resetNewEventEpisodeResponse>
	{
		public void Request(string session_id, int character_id)
		{
			// Each call builds new parameter and call objects, so nothing is kept between calls.
			Send(new resetNewEventEpisode(new resetNewEventEpisodeRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/resetNewEventEpisode.</summary>
	public class resetNewEventEpisodeResponse : ApiStructBase
	{
		public int result;
	}
}
