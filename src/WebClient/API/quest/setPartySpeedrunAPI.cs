/*
 * Sends quest/setPartySpeedrun, which stores three parties of four members each in one call, with
 * every member given as a cos and a wea value. Request forwards its 25 arguments in the same order
 * to the setPartySpeedrunRequest constructor and wraps the result in setPartySpeedrun for the
 * path. It then passes the call to Send with this object's Success, Failure and TimeOut handlers.
 * Unlike setParty, no mission_id is sent, and slots are numbered 0 to 3 rather than 1 to 4. The
 * answer holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/setPartySpeedrun.</summary>
	public class setPartySpeedrunRequest
	{
		public string session_id;
		/// <summary>
		/// Field names follow party_p_cos_s and party_p_wea_s, with p from 1 to 3 and s from 0 to
		/// 3, giving 24 ints ordered by party first, then slot.
		/// </summary>
		public int party_1_cos_0;
		public int party_1_wea_0;
		public int party_1_cos_1;
		public int party_1_wea_1;
		public int party_1_cos_2;
		public int party_1_wea_2;
		public int party_1_cos_3;
		public int party_1_wea_3;
		public int party_2_cos_0;
		public int party_2_wea_0;
		public int party_2_cos_1;
		public int party_2_wea_1;
		public int party_2_cos_2;
		public int party_2_wea_2;
		public int party_2_cos_3;
		public int party_2_wea_3;
		public int party_3_cos_0;
		public int party_3_wea_0;
		public int party_3_cos_1;
		public int party_3_wea_1;
		public int party_3_cos_2;
		public int party_3_wea_2;
		public int party_3_cos_3;
		public int party_3_wea_3;

		/// <summary>
		/// The constructor takes the 24 ints by position: for party p and slot s, the cos value is
		/// int argument 8*(p-1)+2*s+1 and the wea value is the one after it. So party_2_cos_1 is
		/// the 11th int (8+2+1), and party_3_wea_3 is the 24th (16+6+1, plus one). All are ints, so
		/// a misordered call still compiles.
		/// </summary>
		public setPartySpeedrunRequest(string session_id, int party_1_cos_0, int party_1_wea_0, int party_1_cos_1, int party_1_wea_1, int party_1_cos_2, int party_1_wea_2, int party_1_cos_3, int party_1_wea_3, int party_2_cos_0, int party_2_wea_0, int party_2_cos_1, int party_2_wea_1, int party_2_cos_2, int party_2_wea_2, int party_2_cos_3, int party_2_wea_3, int party_3_cos_0, int party_3_wea_0, int party_3_cos_1, int party_3_wea_1, int party_3_cos_2, int party_3_wea_2, int party_3_cos_3, int party_3_wea_3)
		{
			this.session_id = session_id;
			this.party_1_cos_0 = party_1_cos_0;
			this.party_1_wea_0 = party_1_wea_0;
			this.party_1_cos_1 = party_1_cos_1;
			this.party_1_wea_1 = party_1_wea_1;
			this.party_1_cos_2 = party_1_cos_2;
			this.party_1_wea_2 = party_1_wea_2;
			this.party_1_cos_3 = party_1_cos_3;
			this.party_1_wea_3 = party_1_wea_3;
			this.party_2_cos_0 = party_2_cos_0;
			this.party_2_wea_0 = party_2_wea_0;
			this.party_2_cos_1 = party_2_cos_1;
			this.party_2_wea_1 = party_2_wea_1;
			this.party_2_cos_2 = party_2_cos_2;
			this.party_2_wea_2 = party_2_wea_2;
			this.party_2_cos_3 = party_2_cos_3;
			this.party_2_wea_3 = party_2_wea_3;
			this.party_3_cos_0 = party_3_cos_0;
			this.party_3_wea_0 = party_3_wea_0;
			this.party_3_cos_1 = party_3_cos_1;
			this.party_3_wea_1 = party_3_wea_1;
			this.party_3_cos_2 = party_3_cos_2;
			this.party_3_wea_2 = party_3_wea_2;
			this.party_3_cos_3 = party_3_cos_3;
			this.party_3_wea_3 = party_3_wea_3;
		}
	}

	/// <summary>The call quest/setPartySpeedrun.</summary>
	public class setPartySpeedrun : ApiRequest<setPartySpeedrunRequest, setPartySpeedrunResponse>
	{
		public setPartySpeedrun(setPartySpeedrunRequest in_request, DelegateSuccess<setPartySpeedrunResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/setPartySpeedrun"; } }
	}

	/// <summary>Request of quest/setPartySpeedrun, answered with a setPartySpeedrunResponse.</summary>
	public class setPartySpeedrunAPI : AppAPIRequest<setPartySpeedrunResponse>
	{
		public void Request(string session_id, int party_1_cos_0, int party_1_wea_0, int party_1_cos_1, int party_1_wea_1, int party_1_cos_2, int party_1_wea_2, int party_1_cos_3, int party_1_wea_3, int party_2_cos_0, int party_2_wea_0, int party_2_cos_1, int party_2_wea_1, int party_2_cos_2, int party_2_wea_2, int party_2_cos_3, int party_2_wea_3, int party_3_cos_0, int party_3_wea_0, int party_3_cos_1, int party_3_wea_1, int party_3_cos_2, int party_3_wea_2, int party_3_cos_3, int party_3_wea_3)
		{
			// This call must keep the same order as the Request parameters. The two lists are
			// written out separately, so adding or moving a slot means editing the fields, both
			// parameter lists and this call together.
			Send(new setPartySpeedrun(new setPartySpeedrunRequest(session_id, party_1_cos_0, party_1_wea_0, party_1_cos_1, party_1_wea_1, party_1_cos_2, party_1_wea_2, party_1_cos_3, party_1_wea_3, party_2_cos_0, party_2_wea_0, party_2_cos_1, party_2_wea_1, party_2_cos_2, party_2_wea_2, party_2_cos_3, party_2_wea_3, party_3_cos_0, party_3_wea_0, party_3_cos_1, party_3_wea_1, party_3_cos_2, party_3_wea_2, party_3_cos_3, party_3_wea_3), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/setPartySpeedrun.</summary>
	public class setPartySpeedrunResponse : ApiStructBase
	{
		public int result;
	}
}
