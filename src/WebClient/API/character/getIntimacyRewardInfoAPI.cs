/*
 * Sends character/getIntimacyRewardInfo for a session and a character id, and receives only a
 * result code. Request copies both arguments into a getIntimacyRewardInfoRequest and wraps it in a
 * getIntimacyRewardInfo call with this object's Success, Failure and TimeOut handlers. It then
 * hands the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getIntimacyRewardInfo.</summary>
	public class getIntimacyRewardInfoRequest
	{
		public string session_id;
		/// <summary>
		/// Typed as a string, matching getCharacterData and resetNewCharacter rather than the int
		/// used by getEpisodeList.
		/// </summary>
		public string character_id;

		public getIntimacyRewardInfoRequest(string session_id, string character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/getIntimacyRewardInfo.</summary>
	public class getIntimacyRewardInfo : ApiRequest<getIntimacyRewardInfoRequest, getIntimacyRewardInfoResponse>
	{
		public getIntimacyRewardInfo(getIntimacyRewardInfoRequest in_request, DelegateSuccess<getIntimacyRewardInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getIntimacyRewardInfo"; } }
	}

	/// <summary>Request of character/getIntimacyRewardInfo, answered with a getIntimacyRewardInfoResponse.</summary>
	public class getIntimacyRewardInfoAPI : AppAPIRequest<getIntimacyRewardInfoResponse>
	{
		public void Request(string session_id, string character_id)
		{
			Send(new getIntimacyRewardInfo(new getIntimacyRewardInfoRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getIntimacyRewardInfo.</summary>
	public class getIntimacyRewardInfoResponse : ApiStructBase
	{
		/// <summary>
		/// No reward data is declared on the response; the result code is the only field a Success
		/// handler can read.
		/// </summary>
		public int result;
	}
}
