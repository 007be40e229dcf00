/*
 * Fetches which quests are open. getOpenedQuestAPI.Request sends a session id through a
 * getOpenedQuest call bound to the inherited Success, Failure and TimeOut handlers. The
 * getOpenedQuestResponse holds a result code and a list of ReleaseStatus.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/getOpenedQuest.</summary>
	public class getOpenedQuestRequest
	{
		public string session_id;

		public getOpenedQuestRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call quest/getOpenedQuest.</summary>
	public class getOpenedQuest : ApiRequest<getOpenedQuestRequest, getOpenedQuestResponse>
	{
		public getOpenedQuest(getOpenedQuestRequest in_request, DelegateSuccess<getOpenedQuestResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/getOpenedQuest"; } }
	}

	/// <summary>Request of quest/getOpenedQuest, answered with a getOpenedQuestResponse.</summary>
	public class getOpenedQuestAPI : AppAPIRequest<getOpenedQuestResponse>
	{
		public void Request(string session_id)
		{
			Send(new getOpenedQuest(new getOpenedQuestRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/getOpenedQuest.</summary>
	public class getOpenedQuestResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Despite the name, each element is a ReleaseStatus rather than a bare int id.
		/// </summary>
		public List<ReleaseStatus> mission_ids;
	}
}
