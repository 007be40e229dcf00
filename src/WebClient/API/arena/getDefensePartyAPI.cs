/*
 * Fetches the user's arena defense party. getDefensePartyAPI.Request wraps the session id in a
 * getDefensePartyRequest, and getDefenseParty binds that request to this path and to the inherited
 * Success, Failure and TimeOut handlers for Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getDefenseParty.</summary>
	public class getDefensePartyRequest
	{
		public string session_id;

		public getDefensePartyRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getDefenseParty.</summary>
	public class getDefenseParty : ApiRequest<getDefensePartyRequest, getDefensePartyResponse>
	{
		public getDefenseParty(getDefensePartyRequest in_request, DelegateSuccess<getDefensePartyResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getDefenseParty"; } }
	}

	/// <summary>Request of arena/getDefenseParty, answered with a getDefensePartyResponse.</summary>
	public class getDefensePartyAPI : AppAPIRequest<getDefensePartyResponse>
	{
		public void Request(string session_id)
		{
			Send(new getDefenseParty(new getDefensePartyRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getDefenseParty.</summary>
	public class getDefensePartyResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// This is the same response shape as arena/getAttackParty; only the path and class names
		/// differ.
		/// </summary>
		public List<PartyUnitData> party_data;
	}
}
