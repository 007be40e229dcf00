/*
 * Reports the outcome of an arena boss battle. arenaBossBattleResultAPI.Request packs the session
 * id, boss mission id and battle result into an arenaBossBattleResultRequest, and
 * arenaBossBattleResult binds that request to this path and to the Success, Failure and TimeOut
 * handlers inherited from AppAPIRequest before Send. The answer returns result together with an
 * ArenaBossBattleResult.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/arenaBossBattleResult.</summary>
	public class arenaBossBattleResultRequest
	{
		public string session_id;
		public int boss_mission_id;
		/// <summary>
		/// The battle result is passed through from Request as the caller's int, without any check
		/// here.
		/// </summary>
		public int battle_result;

		public arenaBossBattleResultRequest(string session_id, int boss_mission_id, int battle_result)
		{
			this.session_id = session_id;
			this.boss_mission_id = boss_mission_id;
			this.battle_result = battle_result;
		}
	}

	/// <summary>The call arena/arenaBossBattleResult.</summary>
	public class arenaBossBattleResult : ApiRequest<arenaBossBattleResultRequest, arenaBossBattleResultResponse>
	{
		public arenaBossBattleResult(arenaBossBattleResultRequest in_request, DelegateSuccess<arenaBossBattleResultResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/arenaBossBattleResult"; } }
	}

	/// <summary>Request of arena/arenaBossBattleResult, answered with a arenaBossBattleResultResponse.</summary>
	public class arenaBossBattleResultAPI : AppAPIRequest<arenaBossBattleResultResponse>
	{
		public void Request(string session_id, int boss_mission_id, int battle_result)
		{
			Send(new arenaBossBattleResult(new arenaBossBattleResultRequest(session_id, boss_mission_id, battle_result), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/arenaBossBattleResult.</summary>
	public class arenaBossBattleResultResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// The server's boss battle summary comes back here, next to result.
		/// </summary>
		public ArenaBossBattleResult boss_battle_result;
	}
}
