/*
 * Sends arena/startArena for a session against one opponent, and receives a startArenaResponse
 * carrying an ArenaStartArena. Request copies the session id and opponent id into a
 * startArenaRequest and wraps it in a startArena call with this object's Success, Failure and
 * TimeOut handlers. It then passes the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/startArena.</summary>
	public class startArenaRequest
	{
		public string session_id;
		/// <summary>
		/// Same int type and name as in getRivalInfoRequest, so one opponent id serves both calls.
		/// </summary>
		public int opponent_user_id;

		public startArenaRequest(string session_id, int opponent_user_id)
		{
			this.session_id = session_id;
			this.opponent_user_id = opponent_user_id;
		}
	}

	/// <summary>The call arena/startArena.</summary>
	public class startArena : ApiRequest<startArenaRequest, startArenaResponse>
	{
		public startArena(startArenaRequest in_request, DelegateSuccess<startArenaResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/startArena"; } }
	}

	/// <summary>Request of arena/startArena, answered with a startArenaResponse.</summary>
	public class startArenaAPI : AppAPIRequest<startArenaResponse>
	{
		public void Request(string session_id, int opponent_user_id)
		{
			Send(new startArena(new startArenaRequest(session_id, opponent_user_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/startArena.</summary>
	public class startArenaResponse : ApiStructBase
	{
		public int result;
		public ArenaStartArena arena_start_arena;
	}
}
