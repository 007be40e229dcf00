/*
 * Sends the memoria/refreshNew call with only a session id, wrapped in a refreshNew call bound to
 * the inherited Success, Failure and TimeOut handlers. Its refreshNewResponse carries only a
 * result code, so the caller learns nothing from it beyond success or failure.
 */
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/refreshNew.</summary>
	public class refreshNewRequest
	{
		public string session_id;

		/// <summary>
		/// Stores the id as given; a null or empty session id is not rejected here.
		/// </summary>
		public refreshNewRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call memoria/refreshNew.</summary>
	public class refreshNew : ApiRequest<refreshNewRequest, refreshNewResponse>
	{
		public refreshNew(refreshNewRequest in_request, DelegateSuccess<refreshNewResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/refreshNew"; } }
	}

	/// <summary>Request of memoria/refreshNew, answered with a refreshNewResponse.</summary>
	public class refreshNewAPI : AppAPIRequest<refreshNewResponse>
	{
		public void Request(string session_id)
		{
			Send(new refreshNew(new refreshNewRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/refreshNew.</summary>
	public class refreshNewResponse : ApiStructBase
	{
		public int result;
	}
}
