/*
 * Fetches the user's arena attack party. getAttackPartyAPI.Request wraps the session id alone in a
 * getAttackPartyRequest, and getAttackParty binds that request to this path and to the Success,
 * Failure and TimeOut handlers inherited from AppAPIRequest before Send. The answer carries result
 * and a list of PartyUnitData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getAttackParty.</summary>
	public class getAttackPartyRequest
	{
		/// <summary>
		/// The session id is the only parameter sent.
		/// </summary>
		public string session_id;

		public getAttackPartyRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getAttackParty.</summary>
	public class getAttackParty : ApiRequest<getAttackPartyRequest, getAttackPartyResponse>
	{
		public getAttackParty(getAttackPartyRequest in_request, DelegateSuccess<getAttackPartyResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getAttackParty"; } }
	}

	/// <summary>Request of arena/getAttackParty, answered with a getAttackPartyResponse.</summary>
	public class getAttackPartyAPI : AppAPIRequest<getAttackPartyResponse>
	{
		public void Request(string session_id)
		{
			Send(new getAttackParty(new getAttackPartyRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getAttackParty.</summary>
	public class getAttackPartyResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// There is one PartyUnitData entry per party member returned.
		/// </summary>
		public List<PartyUnitData> party_data;
	}
}
