/*
 * Fetches the restoration list. getRestorationListAPI.Request sends a session id through a
 * getRestorationList call bound to the inherited Success, Failure and TimeOut handlers. The answer
 * holds a result code and a list of RestorationData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/getRestorationList.</summary>
	public class getRestorationListRequest
	{
		public string session_id;

		public getRestorationListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call memoria/getRestorationList.</summary>
	public class getRestorationList : ApiRequest<getRestorationListRequest, getRestorationListResponse>
	{
		public getRestorationList(getRestorationListRequest in_request, DelegateSuccess<getRestorationListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/getRestorationList"; } }
	}

	/// <summary>Request of memoria/getRestorationList, answered with a getRestorationListResponse.</summary>
	public class getRestorationListAPI : AppAPIRequest<getRestorationListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getRestorationList(new getRestorationListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/getRestorationList.</summary>
	public class getRestorationListResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The restoration_id that memoria/restorationMemoria expects is passed to that call as an
		/// int.
		/// </summary>
		public List<RestorationData> restoration_list;
	}
}
