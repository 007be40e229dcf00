/*
 * Sends the memoria/dismantle call. dismantleAPI.Request builds a dismantleRequest from a session
 * id and two strings, wraps it in a dismantle call with the inherited Success, Failure and TimeOut
 * handlers, and hands it to Send. The dismantleResponse holds a result code and a list of
 * DicEvolutionCost entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/dismantle.</summary>
	public class dismantleRequest
	{
		public string session_id;
		/// <summary>
		/// Costume and weapon ids are each passed as one string rather than as a list, so the
		/// caller builds both strings.
		/// </summary>
		public string costumes;
		public string weapons;

		/// <summary>
		/// Stores the three values unchanged; an empty costumes or weapons string is still sent as
		/// a parameter.
		/// </summary>
		public dismantleRequest(string session_id, string costumes, string weapons)
		{
			this.session_id = session_id;
			this.costumes = costumes;
			this.weapons = weapons;
		}
	}

	/// <summary>The call memoria/dismantle.</summary>
	public class dismantle : ApiRequest<dismantleRequest, dismantleResponse>
	{
		public dismantle(dismantleRequest in_request, DelegateSuccess<dismantleResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/dismantle"; } }
	}

	/// <summary>Request of memoria/dismantle, answered with a dismantleResponse.</summary>
	public class dismantleAPI : AppAPIRequest<dismantleResponse>
	{
		public void Request(string session_id, string costumes, string weapons)
		{
			Send(new dismantle(new dismantleRequest(session_id, costumes, weapons), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/dismantle.</summary>
	public class dismantleResponse : ApiStructBase
	{
		public int result;
		public List<DicEvolutionCost> item_info;
	}
}
