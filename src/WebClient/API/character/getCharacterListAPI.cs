/*
 * Sends character/getCharacterList for a session and a character id, and receives a list of
 * CharacterListData. Request copies both arguments into a getCharacterListRequest and wraps it in
 * a getCharacterList call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send. The request fields match getCharacterDataRequest.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/getCharacterList.</summary>
	public class getCharacterListRequest
	{
		public string session_id;
		/// <summary>
		/// A string, as in getCharacterDataRequest, and passed on without any check.
		/// </summary>
		public string character_id;

		public getCharacterListRequest(string session_id, string character_id)
		{
			this.session_id = session_id;
			this.character_id = character_id;
		}
	}

	/// <summary>The call character/getCharacterList.</summary>
	public class getCharacterList : ApiRequest<getCharacterListRequest, getCharacterListResponse>
	{
		public getCharacterList(getCharacterListRequest in_request, DelegateSuccess<getCharacterListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/getCharacterList"; } }
	}

	/// <summary>Request of character/getCharacterList, answered with a getCharacterListResponse.</summary>
	public class getCharacterListAPI : AppAPIRequest<getCharacterListResponse>
	{
		public void Request(string session_id, string character_id)
		{
			Send(new getCharacterList(new getCharacterListRequest(session_id, character_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/getCharacterList.</summary>
	public class getCharacterListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Same field name as in getCharacterDataResponse but a different element type,
		/// CharacterListData, so the two responses are not interchangeable.
		/// </summary>
		public List<CharacterListData> character_data;
	}
}
