/*
 * Fetches the party for a mission. getPartyAPI.Request builds a getPartyRequest from a session id
 * and a mission id, wraps it in a getParty call with the inherited Success, Failure and TimeOut
 * handlers, and sends it. The answer returns a result code and three separate PartyUnitData lists.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/getParty.</summary>
	public class getPartyRequest
	{
		public string session_id;
		public int mission_id;

		/// <summary>
		/// Copies both values unchanged; the mission id is not checked here.
		/// </summary>
		public getPartyRequest(string session_id, int mission_id)
		{
			this.session_id = session_id;
			this.mission_id = mission_id;
		}
	}

	/// <summary>The call quest/getParty.</summary>
	public class getParty : ApiRequest<getPartyRequest, getPartyResponse>
	{
		public getParty(getPartyRequest in_request, DelegateSuccess<getPartyResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/getParty"; } }
	}

	/// <summary>Request of quest/getParty, answered with a getPartyResponse.</summary>
	public class getPartyAPI : AppAPIRequest<getPartyResponse>
	{
		public void Request(string session_id, int mission_id)
		{
			Send(new getParty(new getPartyRequest(session_id, mission_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/getParty.</summary>
	public class getPartyResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The party comes back as three parallel lists of the same type, so code reading it must
		/// handle all three.
		/// </summary>
		public List<PartyUnitData> party_data;
		public List<PartyUnitData> party_data2;
		public List<PartyUnitData> party_data3;
	}
}
