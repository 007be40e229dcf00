/*
 * Sends the memoria/awake call. awakeAPI.Request packs its four arguments into an awakeRequest,
 * wraps that in an awake call bound to the inherited Success, Failure and TimeOut handlers, and
 * passes the call to Send. Request returns nothing, so the awakeResponse reaches the caller only
 * through those handlers, carrying a result code, an EquipData and a list of DicEvolutionCost
 * entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/awake.</summary>
	public class awakeRequest
	{
		public string session_id;
		public int instance_id;
		/// <summary>
		/// Several material ids travel in this single string, so the caller must build its layout
		/// before calling Request.
		/// </summary>
		public string material_ids;
		public int equip_kind;

		/// <summary>
		/// Copies each argument as given with no checks, so a null session_id or an empty
		/// material_ids is posted unchanged.
		/// </summary>
		public awakeRequest(string session_id, int instance_id, string material_ids, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.material_ids = material_ids;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/awake.</summary>
	public class awake : ApiRequest<awakeRequest, awakeResponse>
	{
		public awake(awakeRequest in_request, DelegateSuccess<awakeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/awake"; } }
	}

	/// <summary>Request of memoria/awake, answered with a awakeResponse.</summary>
	public class awakeAPI : AppAPIRequest<awakeResponse>
	{
		public void Request(string session_id, int instance_id, string material_ids, int equip_kind)
		{
			// The call is built and sent in one step, so each Request starts a new call.
			Send(new awake(new awakeRequest(session_id, instance_id, material_ids, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/awake.</summary>
	public class awakeResponse : ApiStructBase
	{
		public int result;
		public EquipData equip_data;
		public List<DicEvolutionCost> item_info;
	}
}
