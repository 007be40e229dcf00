/*
 * Sends arena/setDefenseParty with a session and four members, each given as a cos value and a
 * weapon value. Request copies the nine arguments into a setDefensePartyRequest and wraps it in a
 * setDefenseParty call with this object's Success, Failure and TimeOut handlers. It then hands the
 * call to Send. The layout matches setAttackParty; only the path and the type names differ.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/setDefenseParty.</summary>
	public class setDefensePartyRequest
	{
		public string session_id;
		/// <summary>
		/// Paired per member, cos before weapon, members 1 to 4, the same layout as
		/// setAttackPartyRequest.
		/// </summary>
		public int member1_cos;
		public int member1_weapon;
		public int member2_cos;
		public int member2_weapon;
		public int member3_cos;
		public int member3_weapon;
		public int member4_cos;
		public int member4_weapon;

		/// <summary>
		/// Eight int parameters in a row mean a misordered call compiles silently; each argument
		/// lands in the field of the same name and position.
		/// </summary>
		public setDefensePartyRequest(string session_id, int member1_cos, int member1_weapon, int member2_cos, int member2_weapon, int member3_cos, int member3_weapon, int member4_cos, int member4_weapon)
		{
			this.session_id = session_id;
			this.member1_cos = member1_cos;
			this.member1_weapon = member1_weapon;
			this.member2_cos = member2_cos;
			this.member2_weapon = member2_weapon;
			this.member3_cos = member3_cos;
			this.member3_weapon = member3_weapon;
			this.member4_cos = member4_cos;
			this.member4_weapon = member4_weapon;
		}
	}

	/// <summary>The call arena/setDefenseParty.</summary>
	public class setDefenseParty : ApiRequest<setDefensePartyRequest, setDefensePartyResponse>
	{
		public setDefenseParty(setDefensePartyRequest in_request, DelegateSuccess<setDefensePartyResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// This path alone routes the request to the defense party rather than the attack party
		/// endpoint.
		/// </summary>
		public override string Path { get { return "arena/setDefenseParty"; } }
	}

	/// <summary>Request of arena/setDefenseParty, answered with a setDefensePartyResponse.</summary>
	public class setDefensePartyAPI : AppAPIRequest<setDefensePartyResponse>
	{
		public void Request(string session_id, int member1_cos, int member1_weapon, int member2_cos, int member2_weapon, int member3_cos, int member3_weapon, int member4_cos, int member4_weapon)
		{
			// The arguments are passed in the order received, so a caller's mistake in ordering
			// reaches the request unchanged.
			Send(new setDefenseParty(new setDefensePartyRequest(session_id, member1_cos, member1_weapon, member2_cos, member2_weapon, member3_cos, member3_weapon, member4_cos, member4_weapon), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/setDefenseParty.</summary>
	public class setDefensePartyResponse : ApiStructBase
	{
		/// <summary>
		/// Only a result code comes back.
		/// </summary>
		public int result;
	}
}
