/*
 * Reports the outcome of an arena battle against another user. arenaResultAPI.Request packs the
 * session id, opponent user id and battle result into an arenaResultRequest, and arenaResult ties
 * that request to this path and to the inherited Success, Failure and TimeOut handlers for Send.
 * The answer holds result and an ArenaBattleResult.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/arenaResult.</summary>
	public class arenaResultRequest
	{
		public string session_id;
		/// <summary>
		/// The opponent is identified by user id, whereas the defense call uses a record id.
		/// </summary>
		public int opponent_user_id;
		/// <summary>
		/// The battle result is sent exactly as the caller passed it.
		/// </summary>
		public int battle_result;

		public arenaResultRequest(string session_id, int opponent_user_id, int battle_result)
		{
			this.session_id = session_id;
			this.opponent_user_id = opponent_user_id;
			this.battle_result = battle_result;
		}
	}

	/// <summary>The call arena/arenaResult.</summary>
	public class arenaResult : ApiRequest<arenaResultRequest, arenaResultResponse>
	{
		public arenaResult(arenaResultRequest in_request, DelegateSuccess<arenaResultResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/arenaResult"; } }
	}

	/// <summary>Request of arena/arenaResult, answered with a arenaResultResponse.</summary>
	public class arenaResultAPI : AppAPIRequest<arenaResultResponse>
	{
		public void Request(string session_id, int opponent_user_id, int battle_result)
		{
			Send(new arenaResult(new arenaResultRequest(session_id, opponent_user_id, battle_result), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/arenaResult.</summary>
	public class arenaResultResponse : ApiStructBase
	{
		public int result;
		public ArenaBattleResult arena_arena_result;
	}
}
