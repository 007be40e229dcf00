/*
 * Fetches the whole memoria inventory in one call. getAllInventoryAPI.Request sends only a session
 * id, wrapped in a getAllInventory call with the inherited Success, Failure and TimeOut handlers.
 * The getAllInventoryResponse returns weapons and costumes as separate EquipData lists, along with
 * CharacterData and a defence party made of PartyUnitData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/getAllInventory.</summary>
	public class getAllInventoryRequest
	{
		public string session_id;

		public getAllInventoryRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call memoria/getAllInventory.</summary>
	public class getAllInventory : ApiRequest<getAllInventoryRequest, getAllInventoryResponse>
	{
		public getAllInventory(getAllInventoryRequest in_request, DelegateSuccess<getAllInventoryResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/getAllInventory"; } }
	}

	/// <summary>Request of memoria/getAllInventory, answered with a getAllInventoryResponse.</summary>
	public class getAllInventoryAPI : AppAPIRequest<getAllInventoryResponse>
	{
		public void Request(string session_id)
		{
			Send(new getAllInventory(new getAllInventoryRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/getAllInventory.</summary>
	public class getAllInventoryResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Weapons and costumes share the EquipData type but arrive in separate lists, so code that
		/// handles both must read both.
		/// </summary>
		public List<EquipData> weapons;
		public List<EquipData> costumes;
		public List<CharacterData> characters;
		/// <summary>
		/// The defence party uses the same PartyUnitData type as the party lists that
		/// quest/getParty returns.
		/// </summary>
		public List<PartyUnitData> defence_party;
	}
}
