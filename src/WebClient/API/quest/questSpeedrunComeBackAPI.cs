/*
 * Sends the quest/questSpeedrunComeBack call with only a session id, wrapped in a
 * questSpeedrunComeBack call bound to the inherited Success, Failure and TimeOut handlers. Its
 * answer carries a result code and a single point value. Request returns nothing, so the point
 * total reaches the caller only through the Success handler.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/questSpeedrunComeBack.</summary>
	public class questSpeedrunComeBackRequest
	{
		public string session_id;

		/// <summary>
		/// Stores the id as given; a null or empty session id is not rejected here.
		/// </summary>
		public questSpeedrunComeBackRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call quest/questSpeedrunComeBack.</summary>
	public class questSpeedrunComeBack : ApiRequest<questSpeedrunComeBackRequest, questSpeedrunComeBackResponse>
	{
		public questSpeedrunComeBack(questSpeedrunComeBackRequest in_request, DelegateSuccess<questSpeedrunComeBackResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/questSpeedrunComeBack"; } }
	}

	/// <summary>Request of quest/questSpeedrunComeBack, answered with a questSpeedrunComeBackResponse.</summary>
	public class questSpeedrunComeBackAPI : AppAPIRequest<questSpeedrunComeBackResponse>
	{
		public void Request(string session_id)
		{
			Send(new questSpeedrunComeBack(new questSpeedrunComeBackRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/questSpeedrunComeBack.</summary>
	public class questSpeedrunComeBackResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// An int counter returned alongside result, read from the answer as a single value.
		/// </summary>
		public int point;
	}
}
