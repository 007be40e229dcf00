/*
 * Sends the memoria/skillLevel call. skillLevelAPI.Request gathers five values into a
 * skillLevelRequest, wraps it in a skillLevel call with the inherited Success, Failure and TimeOut
 * handlers, and calls Send. The skillLevelResponse returns a result code, the updated EquipData
 * and a DicEvolutionCost list, the same shape as the awake and evolution answers.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/skillLevel.</summary>
	public class skillLevelRequest
	{
		public string session_id;
		public int instance_id;
		/// <summary>
		/// Declared as long while instance_id is an int, so a material id above int's range fits
		/// here but would not fit in instance_id.
		/// </summary>
		public long material_instance_id;
		/// <summary>
		/// Sent without a range check, so zero or a negative count is posted unchanged.
		/// </summary>
		public int lvlup_cnt;
		public int equip_kind;

		/// <summary>
		/// Copies every argument unchanged; the long material id keeps its full 64-bit value.
		/// </summary>
		public skillLevelRequest(string session_id, int instance_id, long material_instance_id, int lvlup_cnt, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.material_instance_id = material_instance_id;
			this.lvlup_cnt = lvlup_cnt;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/skillLevel.</summary>
	public class skillLevel : ApiRequest<skillLevelRequest, skillLevelResponse>
	{
		public skillLevel(skillLevelRequest in_request, DelegateSuccess<skillLevelResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/skillLevel"; } }
	}

	/// <summary>Request of memoria/skillLevel, answered with a skillLevelResponse.</summary>
	public class skillLevelAPI : AppAPIRequest<skillLevelResponse>
	{
		public void Request(string session_id, int instance_id, long material_instance_id, int lvlup_cnt, int equip_kind)
		{
			Send(new skillLevel(new skillLevelRequest(session_id, instance_id, material_instance_id, lvlup_cnt, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/skillLevel.</summary>
	public class skillLevelResponse : ApiStructBase
	{
		public int result;
		public EquipData equip_data;
		public List<DicEvolutionCost> item_info;
	}
}
