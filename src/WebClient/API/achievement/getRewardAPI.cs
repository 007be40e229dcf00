/*
 * Claims the reward of one achievement. getRewardAPI.Request packs the session id and achievement
 * id into a getRewardRequest, and getReward binds that request to this path and to the Success,
 * Failure and TimeOut handlers inherited from AppAPIRequest before Send.
 */
using WebClient.Struct;

namespace WebClient.API.achievement
{
	/// <summary>POST parameters of achievement/getReward.</summary>
	public class getRewardRequest
	{
		public string session_id;
		public int achievement_id;

		public getRewardRequest(string session_id, int achievement_id)
		{
			this.session_id = session_id;
			this.achievement_id = achievement_id;
		}
	}

	/// <summary>The call achievement/getReward.</summary>
	public class getReward : ApiRequest<getRewardRequest, getRewardResponse>
	{
		public getReward(getRewardRequest in_request, DelegateSuccess<getRewardResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "achievement/getReward"; } }
	}

	/// <summary>Request of achievement/getReward, answered with a getRewardResponse.</summary>
	public class getRewardAPI : AppAPIRequest<getRewardResponse>
	{
		public void Request(string session_id, int achievement_id)
		{
			Send(new getReward(new getRewardRequest(session_id, achievement_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of achievement/getReward.</summary>
	public class getRewardResponse : ApiStructBase
	{
		/// <summary>
		/// The answer carries only result; no reward contents come back in this response.
		/// </summary>
		public int result;
	}
}
