/*
 * Sends the memoria/restorationMemoria call. restorationMemoriaAPI.Request builds a
 * restorationMemoriaRequest from a session id and a restoration id, wraps it in a
 * restorationMemoria call with the inherited Success, Failure and TimeOut handlers, and sends it.
 * The answer returns a result code and memoria_list, a list of EquipData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/restorationMemoria.</summary>
	public class restorationMemoriaRequest
	{
		public string session_id;
		/// <summary>
		/// Takes the same int type as the restoration entries that memoria/getRestorationList
		/// returns.
		/// </summary>
		public int restoration_id;

		public restorationMemoriaRequest(string session_id, int restoration_id)
		{
			this.session_id = session_id;
			this.restoration_id = restoration_id;
		}
	}

	/// <summary>The call memoria/restorationMemoria.</summary>
	public class restorationMemoria : ApiRequest<restorationMemoriaRequest, restorationMemoriaResponse>
	{
		public restorationMemoria(restorationMemoriaRequest in_request, DelegateSuccess<restorationMemoriaResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/restorationMemoria"; } }
	}

	/// <summary>Request of memoria/restorationMemoria, answered with a restorationMemoriaResponse.</summary>
	public class restorationMemoriaAPI : AppAPIRequest<restorationMemoriaResponse>
	{
		public void Request(string session_id, int restoration_id)
		{
			Send(new restorationMemoria(new restorationMemoriaRequest(session_id, restoration_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/restorationMemoria.</summary>
	public class restorationMemoriaResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Holds a list rather than a single item, so one restoration can return several EquipData
		/// entries.
		/// </summary>
		public List<EquipData> memoria_list;
	}
}
