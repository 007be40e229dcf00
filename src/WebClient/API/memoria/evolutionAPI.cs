/*
 * Sends the memoria/evolution call. evolutionAPI.Request takes a session id, an instance id and an
 * equip kind, builds an evolutionRequest and an evolution call around it with the inherited
 * Success, Failure and TimeOut handlers, then calls Send. The evolutionResponse returns a result
 * code, the updated EquipData and a DicEvolutionCost list.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/evolution.</summary>
	public class evolutionRequest
	{
		public string session_id;
		public int instance_id;
		/// <summary>
		/// The same equip_kind field appears in the awake, powerup, setFavorite, setMain,
		/// skillLevel and symbolPowerUp requests beside an instance id.
		/// </summary>
		public int equip_kind;

		/// <summary>
		/// No validation is done here, so any int, including zero or a negative value, is sent as
		/// the instance id.
		/// </summary>
		public evolutionRequest(string session_id, int instance_id, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/evolution.</summary>
	public class evolution : ApiRequest<evolutionRequest, evolutionResponse>
	{
		public evolution(evolutionRequest in_request, DelegateSuccess<evolutionResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/evolution"; } }
	}

	/// <summary>Request of memoria/evolution, answered with a evolutionResponse.</summary>
	public class evolutionAPI : AppAPIRequest<evolutionResponse>
	{
		public void Request(string session_id, int instance_id, int equip_kind)
		{
			Send(new evolution(new evolutionRequest(session_id, instance_id, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/evolution.</summary>
	public class evolutionResponse : ApiStructBase
	{
		public int result;
		public EquipData equip_data;
		public List<DicEvolutionCost> item_info;
	}
}
