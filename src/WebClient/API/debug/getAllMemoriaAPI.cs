/*
 * Sends debug/getAllMemoria with a session id and a friend id. Request builds a
 * getAllMemoriaRequest and wraps it in a getAllMemoria call whose Path names the endpoint, then
 * hands it to Send with the inherited Success, Failure and TimeOut handlers. The answer is read as
 * a getAllMemoriaResponse holding an int result.
 */
using WebClient.Struct;

namespace WebClient.API.debug
{
	/// <summary>POST parameters of debug/getAllMemoria.</summary>
	public class getAllMemoriaRequest
	{
		public string session_id;
		public string friend_id;

		/// <summary>
		/// Both strings are kept as given, including null or empty values.
		/// </summary>
		public getAllMemoriaRequest(string session_id, string friend_id)
		{
			this.session_id = session_id;
			this.friend_id = friend_id;
		}
	}

	/// <summary>The call debug/getAllMemoria.</summary>
	public class getAllMemoria : ApiRequest<getAllMemoriaRequest, getAllMemoriaResponse>
	{
		public getAllMemoria(getAllMemoriaRequest in_request, DelegateSuccess<getAllMemoriaResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "debug/getAllMemoria"; } }
	}

	/// <summary>Request of debug/getAllMemoria, answered with a getAllMemoriaResponse.</summary>
	public class getAllMemoriaAPI : AppAPIRequest<getAllMemoriaResponse>
	{
		public void Request(string session_id, string friend_id)
		{
			Send(new getAllMemoria(new getAllMemoriaRequest(session_id, friend_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of debug/getAllMemoria.</summary>
	public class getAllMemoriaResponse : ApiStructBase
	{
		public int result;
	}
}
