/*
 * Sends character/resetNewCharacter for a session and a character id, and receives only a result
 * code. Request copies both arguments into a resetNewCharacterRequest and wraps it in a
 * resetNewCharacter call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/resetNewCharacter.</summary>
	public class resetNewCharacterRequest
	{
		public string session_id;
		/// <summary>
		/// A string, unlike the int character id of resetNewEpisode; the two reset calls take the
		/// id in different forms.
		/// </summary>
		public string character_id;

		public resetNewCharacterRequest(string session_id, string character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/resetNewCharacter.</summary>
	public class resetNewCharacter : ApiRequest<resetNewCharacterRequest, resetNewCharacterResponse>
	{
		public resetNewCharacter(resetNewCharacterRequest in_request, DelegateSuccess<resetNewCharacterResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/resetNewCharacter"; } }
	}

	/// <summary>Request of character/resetNewCharacter, answered with a resetNewCharacterResponse.</summary>
	public class resetNewCharacterAPI : AppAPIRequest<resetNewCharacterResponse>
	{
		public void Request(string session_id, string character_id)
		{
			Send(new resetNewCharacter(new resetNewCharacterRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/resetNewCharacter.</summary>
	public class resetNewCharacterResponse : ApiStructBase
	{
		/// <summary>
		/// Only a result code is returned, so no updated character data comes back with it.
		/// </summary>
		public int result;
	}
}
