/*
 * Reports the outcome of a battle replayed from a defense record. defenseArenaResultAPI.Request
 * packs the session id, defense record id and battle result into a defenseArenaResultRequest, and
 * defenseArenaResult binds that request to this path and to the inherited Success, Failure and
 * TimeOut handlers before Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/defenseArenaResult.</summary>
	public class defenseArenaResultRequest
	{
		public string session_id;
		/// <summary>
		/// The battle is identified by a defense record id rather than by an opponent user id as in
		/// arena/arenaResult.
		/// </summary>
		public int defense_record_id;
		public int battle_result;

		public defenseArenaResultRequest(string session_id, int defense_record_id, int battle_result)
		{
			this.session_id = session_id;
			this.defense_record_id = defense_record_id;
			this.battle_result = battle_result;
		}
	}

	/// <summary>The call arena/defenseArenaResult.</summary>
	public class defenseArenaResult : ApiRequest<defenseArenaResultRequest, defenseArenaResultResponse>
	{
		public defenseArenaResult(defenseArenaResultRequest in_request, DelegateSuccess<defenseArenaResultResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/defenseArenaResult"; } }
	}

	/// <summary>Request of arena/defenseArenaResult, answered with a defenseArenaResultResponse.</summary>
	public class defenseArenaResultAPI : AppAPIRequest<defenseArenaResultResponse>
	{
		public void Request(string session_id, int defense_record_id, int battle_result)
		{
			Send(new defenseArenaResult(new defenseArenaResultRequest(session_id, defense_record_id, battle_result), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/defenseArenaResult.</summary>
	public class defenseArenaResultResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// This uses the same ArenaBattleResult type and field name as arena/arenaResult, so both
		/// answers can be read the same way.
		/// </summary>
		public ArenaBattleResult arena_arena_result;
	}
}
