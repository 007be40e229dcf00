/*
 * Sends arena/startBossBattle for a session and a boss battle id, and receives a
 * startBossBattleResponse. Request copies both arguments into a startBossBattleRequest and wraps
 * it in a startBossBattle call with this object's Success, Failure and TimeOut handlers. It then
 * hands the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/startBossBattle.</summary>
	public class startBossBattleRequest
	{
		public string session_id;
		/// <summary>
		/// Sent unchanged; zero or negative ids are not rejected here.
		/// </summary>
		public int boss_battle_id;

		public startBossBattleRequest(string session_id, int boss_battle_id)
		{
			this.session_id = session_id;
			this.boss_battle_id = boss_battle_id;
		}
	}

	/// <summary>The call arena/startBossBattle.</summary>
	public class startBossBattle : ApiRequest<startBossBattleRequest, startBossBattleResponse>
	{
		public startBossBattle(startBossBattleRequest in_request, DelegateSuccess<startBossBattleResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/startBossBattle"; } }
	}

	/// <summary>Request of arena/startBossBattle, answered with a startBossBattleResponse.</summary>
	public class startBossBattleAPI : AppAPIRequest<startBossBattleResponse>
	{
		public void Request(string session_id, int boss_battle_id)
		{
			Send(new startBossBattle(new startBossBattleRequest(session_id, boss_battle_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/startBossBattle.</summary>
	public class startBossBattleResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Two plain ints, seed and battle_bgm, are returned beside the result code, with no
		/// wrapping struct as in startArenaResponse.
		/// </summary>
		public int seed;
		public int battle_bgm;
	}
}
