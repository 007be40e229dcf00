/*
 * Sends character/getCharacterData for a session and a character id, and receives a list of
 * CharacterData. Request copies both arguments into a getCharacterDataRequest and wraps it in a
 * getCharacterData call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getCharacterData.</summary>
	public class getCharacterDataRequest
	{
		public string session_id;
		/// <summary>
		/// Here the character id is a string, while getEpisodeList, getPauseData and
		/// resetNewEpisode take an int; callers must convert between the two forms.
		/// </summary>
		public string character_id;

		public getCharacterDataRequest(string session_id, string character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/getCharacterData.</summary>
	public class getCharacterData : ApiRequest<getCharacterDataRequest, getCharacterDataResponse>
	{
		public getCharacterData(getCharacterDataRequest in_request, DelegateSuccess<getCharacterDataResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getCharacterData"; } }
	}

	/// <summary>Request of character/getCharacterData, answered with a getCharacterDataResponse.</summary>
	public class getCharacterDataAPI : AppAPIRequest<getCharacterDataResponse>
	{
		public void Request(string session_id, string character_id)
		{
			Send(new getCharacterData(new getCharacterDataRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getCharacterData.</summary>
	public class getCharacterDataResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Returned as a list even though the request names a single character id, so callers must
		/// handle any count.
		/// </summary>
		public List<CharacterData> character_data;
	}
}
