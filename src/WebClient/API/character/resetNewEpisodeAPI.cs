/*
 * Sends character/resetNewEpisode for a session and a character, and receives only a result code.
 * Request copies both arguments into a resetNewEpisodeRequest and wraps it in a resetNewEpisode
 * call with this object's Success, Failure and TimeOut handlers. It then hands the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/resetNewEpisode.</summary>
	public class resetNewEpisodeRequest
	{
		public string session_id;
		/// <summary>
		/// An int, unlike the string character id of resetNewCharacter, so callers must not reuse
		/// one form for both.
		/// </summary>
		public int character_id;

		public resetNewEpisodeRequest(string session_id, int character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/resetNewEpisode.</summary>
	public class resetNewEpisode : ApiRequest<resetNewEpisodeRequest, resetNewEpisodeResponse>
	{
		public resetNewEpisode(resetNewEpisodeRequest in_request, DelegateSuccess<resetNewEpisodeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/resetNewEpisode"; } }
	}

	/// <summary>Request of character/resetNewEpisode, answered with a resetNewEpisodeResponse.</summary>
	public class resetNewEpisodeAPI : AppAPIRequest<resetNewEpisodeResponse>
	{
		public void Request(string session_id, int character_id)
		{
			Send(new resetNewEpisode(new resetNewEpisodeRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/resetNewEpisode.</summary>
	public class resetNewEpisodeResponse : ApiStructBase
	{
		/// <summary>
		/// The result code is the only field returned.
		/// </summary>
		public int result;
	}
}
