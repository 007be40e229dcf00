/*
 * Sends arena/getRivalInfo for a session and one opponent, and receives a getRivalInfoResponse
 * holding an ArenaRivalInfo. Request copies both arguments into a getRivalInfoRequest and wraps it
 * in a getRivalInfo call with this object's Success, Failure and TimeOut handlers. It then hands
 * the call to Send.
 */
using WebClient.Struct;

namespace WebClient.API.arena
{
	/// <summary>POST parameters of arena/getRivalInfo.</summary>
	public class getRivalInfoRequest
	{
		public string session_id;
		/// <summary>
		/// An int here, as in startArenaRequest, so the same opponent id value can be passed to
		/// both calls.
		/// </summary>
		public int opponent_user_id;

		public getRivalInfoRequest(string session_id, int opponent_user_id)
		{
			this.session_id = session_id;
			this.opponent_user_id = opponent_user_id;
		}
	}

	/// <summary>The call arena/getRivalInfo.</summary>
	public class getRivalInfo : ApiRequest<getRivalInfoRequest, getRivalInfoResponse>
	{
		public getRivalInfo(getRivalInfoRequest in_request, DelegateSuccess<getRivalInfoResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "arena/getRivalInfo"; } }
	}

	/// <summary>Request of arena/getRivalInfo, answered with a getRivalInfoResponse.</summary>
	public class getRivalInfoAPI : AppAPIRequest<getRivalInfoResponse>
	{
		public void Request(string session_id, int opponent_user_id)
		{
			Send(new getRivalInfo(new getRivalInfoRequest(session_id, opponent_user_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of arena/getRivalInfo.</summary>
	public class getRivalInfoResponse : ApiStructBase
	{
		public int result;
		public ArenaRivalInfo arena_rival_info;
	}
}
