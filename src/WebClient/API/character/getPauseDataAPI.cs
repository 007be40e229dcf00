/*
 * Sends character/getPauseData for a session and a character, and receives three lists. The first
 * two are int lists, costume_list and accesary_list, and the third, pause_list, holds
 * CharacterPauseData. Request copies both arguments into a getPauseDataRequest and wraps it in a
 * getPauseData call with this object's Success, Failure and TimeOut handlers. It then hands the
 * call to Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getPauseData.</summary>
	public class getPauseDataRequest
	{
		public string session_id;
		/// <summary>
		/// An int character id, the same type as getEpisodeList uses.
		/// </summary>
		public int character_id;

		public getPauseDataRequest(string session_id, int character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/getPauseData.</summary>
	public class getPauseData : ApiRequest<getPauseDataRequest, getPauseDataResponse>
	{
		public getPauseData(getPauseDataRequest in_request, DelegateSuccess<getPauseDataResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getPauseData"; } }
	}

	/// <summary>Request of character/getPauseData, answered with a getPauseDataResponse.</summary>
	public class getPauseDataAPI : AppAPIRequest<getPauseDataResponse>
	{
		public void Request(string session_id, int character_id)
		{
			Send(new getPauseData(new getPauseDataRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getPauseData.</summary>
	public class getPauseDataResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The two int lists carry bare numbers only, while pause_list carries structured entries;
		/// each list can be empty independently.
		/// </summary>
		public List<int> costume_list;
		public List<int> accesary_list;
		public List<CharacterPauseData> pause_list;
	}
}
