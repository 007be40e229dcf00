/*
 * Fetches the arena boss battles. getBossListAPI.Request wraps the session id in a
 * getBossListRequest, and getBossList pairs that request with this path and the inherited Success,
 * Failure and TimeOut handlers before Send. The answer is a getBossListResponse carrying result
 * and a list of ArenaBossBattle.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getBossList.</summary>
	public class getBossListRequest
	{
		/// <summary>
		/// The session id is the only parameter sent.
		/// </summary>
		public string session_id;

		public getBossListRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getBossList.</summary>
	public class getBossList : ApiRequest<getBossListRequest, getBossListResponse>
	{
		public getBossList(getBossListRequest in_request, DelegateSuccess<getBossListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getBossList"; } }
	}

	/// <summary>Request of arena/getBossList, answered with a getBossListResponse.</summary>
	public class getBossListAPI : AppAPIRequest<getBossListResponse>
	{
		public void Request(string session_id)
		{
			Send(new getBossList(new getBossListRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getBossList.</summary>
	public class getBossListResponse : ApiStructBase
	{
		public int result;
		public List<ArenaBossBattle> boss_battle_list;
	}
}
