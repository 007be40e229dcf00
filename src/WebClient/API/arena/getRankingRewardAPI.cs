/*
 * Sends arena/getRankingReward for a session and receives a getRankingRewardResponse carrying an
 * ArenaRankingReward. Request puts the session id into a getRankingRewardRequest and wraps it in a
 * getRankingReward call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRankingReward.</summary>
	public class getRankingRewardRequest
	{
		public string session_id;

		public getRankingRewardRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call arena/getRankingReward.</summary>
	public class getRankingReward : ApiRequest<getRankingRewardRequest, getRankingRewardResponse>
	{
		public getRankingReward(getRankingRewardRequest in_request, DelegateSuccess<getRankingRewardResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getRankingReward"; } }
	}

	/// <summary>Request of arena/getRankingReward, answered with a getRankingRewardResponse.</summary>
	public class getRankingRewardAPI : AppAPIRequest<getRankingRewardResponse>
	{
		/// <summary>
		/// Each call builds a new request and call object; only the session id varies between
		/// calls.
		/// </summary>
		public void Request(string session_id)
		{
			Send(new getRankingReward(new getRankingRewardRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRankingReward.</summary>
	public class getRankingRewardResponse : ApiStructBase
	{
		public int result;
		public ArenaRankingReward arena_ranking_reward;
	}
}
