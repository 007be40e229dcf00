/*
 * Sends quest/returnSpeedrun with the session id and receives a returnSpeedrunResponse holding a
 * FloorData plus several speedrun values. The request, call and API classes chain as in the other
 * quest calls, with Request feeding Send.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/returnSpeedrun.</summary>
	public class returnSpeedrunRequest
	{
		public string session_id;

		public returnSpeedrunRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call quest/returnSpeedrun.</summary>
	public class returnSpeedrun : ApiRequest<returnSpeedrunRequest, returnSpeedrunResponse>
	{
		public returnSpeedrun(returnSpeedrunRequest in_request, DelegateSuccess<returnSpeedrunResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/returnSpeedrun"; } }
	}

	/// <summary>Request of quest/returnSpeedrun, answered with a returnSpeedrunResponse.</summary>
	public class returnSpeedrunAPI : AppAPIRequest<returnSpeedrunResponse>
	{
		public void Request(string session_id)
		{
			Send(new returnSpeedrun(new returnSpeedrunRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/returnSpeedrun.</summary>
	public class returnSpeedrunResponse : ApiStructBase
	{
		public int result;
		public FloorData resume_floor;
		/// <summary>
		/// kizuna_gage and remain_hp have the same names and types as the fields
		/// updateSpeedrunRequest sends, so a value read here can be passed back to that call
		/// without conversion; remain_hp is text, not a number.
		/// </summary>
		public List<int> kizuna_gage;
		public int point;
		public int floor_point;
		public string remain_hp;
		public List<ItemInfo> item_list;
	}
}
