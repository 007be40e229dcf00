/*
 * Sends quest/updateSpeedrun with the current remain_hp text and a list of kizuna_gage ints.
 * Request builds an updateSpeedrunRequest, wraps it in updateSpeedrun for the path, and passes it
 * to Send with this object's Success, Failure and TimeOut handlers. The answer holds only result.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/updateSpeedrun.</summary>
	public class updateSpeedrunRequest
	{
		public string session_id;
		public string remain_hp;
		public List<int> kizuna_gage;

		public updateSpeedrunRequest(string session_id, string remain_hp, List<int> kizuna_gage)
		{
			this.session_id = session_id;
			this.remain_hp = remain_hp;
			// The constructor stores the caller's List<int> itself, not a copy, so later changes
			// to that list are visible through this request object; a null list is stored as null.
			this.kizuna_gage = kizuna_gage;
		}
	}

	/// <summary>The call quest/updateSpeedrun.</summary>
	public class updateSpeedrun : ApiRequest<updateSpeedrunRequest, updateSpeedrunResponse>
	{
		public updateSpeedrun(updateSpeedrunRequest in_request, DelegateSuccess<updateSpeedrunResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/updateSpeedrun"; } }
	}

	/// <summary>Request of quest/updateSpeedrun, answered with a updateSpeedrunResponse.</summary>
	public class updateSpeedrunAPI : AppAPIRequest<updateSpeedrunResponse>
	{
		public void Request(string session_id, string remain_hp, List<int> kizuna_gage)
		{
			Send(new updateSpeedrun(new updateSpeedrunRequest(session_id, remain_hp, kizuna_gage), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/updateSpeedrun.</summary>
	public class updateSpeedrunResponse : ApiStructBase
	{
		public int result;
	}
}
