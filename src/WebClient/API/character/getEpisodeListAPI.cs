/*
 * Sends character/getEpisodeList for a session and a character, and receives a list of
 * EpisodeAndStillData. Request copies both arguments into a getEpisodeListRequest and wraps it in
 * a getEpisodeList call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getEpisodeList.</summary>
	public class getEpisodeListRequest
	{
		public string session_id;
		/// <summary>
		/// An int here, unlike the string character id of getCharacterData and getCharacterList, so
		/// the same character must be passed in the matching form.
		/// </summary>
		public int character_id;

		public getEpisodeListRequest(string session_id, int character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/getEpisodeList.</summary>
	public class getEpisodeList : ApiRequest<getEpisodeListRequest, getEpisodeListResponse>
	{
		public getEpisodeList(getEpisodeListRequest in_request, DelegateSuccess<getEpisodeListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getEpisodeList"; } }
	}

	/// <summary>Request of character/getEpisodeList, answered with a getEpisodeListResponse.</summary>
	public class getEpisodeListAPI : AppAPIRequest<getEpisodeListResponse>
	{
		public void Request(string session_id, int character_id)
		{
			Send(new getEpisodeList(new getEpisodeListRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getEpisodeList.</summary>
	public class getEpisodeListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// A list, so an empty result means no entries rather than a failed call.
		/// </summary>
		public List<EpisodeAndStillData> episode_list;
	}
}
