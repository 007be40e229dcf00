/*
 * Sends the memoria/setMain call. setMainAPI.Request builds a setMainRequest from a session id, an
 * instance id and an equip kind, wraps it in a setMain call with the inherited Success, Failure
 * and TimeOut handlers, and calls Send. The answer carries only a result code.
 */
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/setMain.</summary>
	public class setMainRequest
	{
		public string session_id;
		public int instance_id;
		public int equip_kind;

		/// <summary>
		/// Takes the same parameters as setFavoriteRequest, so each call needs the instance id and
		/// its equip kind together.
		/// </summary>
		public setMainRequest(string session_id, int instance_id, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/setMain.</summary>
	public class setMain : ApiRequest<setMainRequest, setMainResponse>
	{
		public setMain(setMainRequest in_request, DelegateSuccess<setMainResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/setMain"; } }
	}

	/// <summary>Request of memoria/setMain, answered with a setMainResponse.</summary>
	public class setMainAPI : AppAPIRequest<setMainResponse>
	{
		public void Request(string session_id, int instance_id, int equip_kind)
		{
			Send(new setMain(new setMainRequest(session_id, instance_id, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/setMain.</summary>
	public class setMainResponse : ApiStructBase
	{
		public int result;
	}
}
