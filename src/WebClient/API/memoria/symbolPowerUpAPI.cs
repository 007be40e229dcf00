/*
 * Sends the memoria/symbolPowerUp call. symbolPowerUpAPI.Request packs a session id, a long
 * instance id, a power-up count and an equip kind into a symbolPowerUpRequest, wraps it in a
 * symbolPowerUp call with the inherited Success, Failure and TimeOut handlers, and sends it. The
 * answer returns a result code, one SymbolData and a list of SymbolResult.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/symbolPowerUp.</summary>
	public class symbolPowerUpRequest
	{
		public string session_id;
		/// <summary>
		/// Declared as long, while powerupRequest uses an int, so callers of the two calls pass
		/// different id types.
		/// </summary>
		public long instance_id;
		public int powerup_times;
		public int equip_kind;

		public symbolPowerUpRequest(string session_id, long instance_id, int powerup_times, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.powerup_times = powerup_times;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/symbolPowerUp.</summary>
	public class symbolPowerUp : ApiRequest<symbolPowerUpRequest, symbolPowerUpResponse>
	{
		public symbolPowerUp(symbolPowerUpRequest in_request, DelegateSuccess<symbolPowerUpResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/symbolPowerUp"; } }
	}

	/// <summary>Request of memoria/symbolPowerUp, answered with a symbolPowerUpResponse.</summary>
	public class symbolPowerUpAPI : AppAPIRequest<symbolPowerUpResponse>
	{
		public void Request(string session_id, long instance_id, int powerup_times, int equip_kind)
		{
			Send(new symbolPowerUp(new symbolPowerUpRequest(session_id, instance_id, powerup_times, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/symbolPowerUp.</summary>
	public class symbolPowerUpResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The field name is used as it stands, and any code that reads this answer must use the
		/// same spelling.
		/// </summary>
		public SymbolData symblo_data;
		/// <summary>
		/// Held as a list, so one call with several power-up times can return more than one
		/// SymbolResult.
		/// </summary>
		public List<SymbolResult> result_list;
	}
}
