/*
 * Sends the quest/equipSymbol call. equipSymbolAPI.Request posts a session id and an equip_place
 * through an equipSymbol call bound to the inherited Success, Failure and TimeOut handlers. The
 * equipSymbolResponse holds only a result code.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/equipSymbol.</summary>
	public class equipSymbolRequest
	{
		public string session_id;
		/// <summary>
		/// Only a place is sent, with no instance id or equip kind, unlike the memoria calls that
		/// act on a single item.
		/// </summary>
		public int equip_place;

		/// <summary>
		/// Stores both values as given with no range check on equip_place.
		/// </summary>
		public equipSymbolRequest(string session_id, int equip_place)
		{
			this.session_id = session_id;
			this.equip_place = equip_place;
		}
	}

	/// <summary>The call quest/equipSymbol.</summary>
	public class equipSymbol : ApiRequest<equipSymbolRequest, equipSymbolResponse>
	{
		public equipSymbol(equipSymbolRequest in_request, DelegateSuccess<equipSymbolResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/equipSymbol"; } }
	}

	/// <summary>Request of quest/equipSymbol, answered with a equipSymbolResponse.</summary>
	public class equipSymbolAPI : AppAPIRequest<equipSymbolResponse>
	{
		public void Request(string session_id, int equip_place)
		{
			Send(new equipSymbol(new equipSymbolRequest(session_id, equip_place), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/equipSymbol.</summary>
	public class equipSymbolResponse : ApiStructBase
	{
		public int result;
	}
}
