/*
 * Starts a speedrun for one mission_id through quest/startSpeedrun. Request builds a
 * startSpeedrunRequest from the session id and mission id, wraps it in startSpeedrun for the path,
 * and calls Send with this object's Success, Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/startSpeedrun.</summary>
	public class startSpeedrunRequest
	{
		public string session_id;
		public int mission_id;

		public startSpeedrunRequest(string session_id, int mission_id)
		{
			this.session_id = session_id;
			this.mission_id = mission_id;
		}
	}

	/// <summary>The call quest/startSpeedrun.</summary>
	public class startSpeedrun : ApiRequest<startSpeedrunRequest, startSpeedrunResponse>
	{
		public startSpeedrun(startSpeedrunRequest in_request, DelegateSuccess<startSpeedrunResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/startSpeedrun"; } }
	}

	/// <summary>Request of quest/startSpeedrun, answered with a startSpeedrunResponse.</summary>
	public class startSpeedrunAPI : AppAPIRequest<startSpeedrunResponse>
	{
		public void Request(string session_id, int mission_id)
		{
			Send(new startSpeedrun(new startSpeedrunRequest(session_id, mission_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/startSpeedrun.</summary>
	public class startSpeedrunResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// next_floor is an int that comes alongside a full FloorData in floorData;
		/// speedRunResultResponse also returns a next_floor int.
		/// </summary>
		public int next_floor;
		public FloorData floorData;
		public int point;
	}
}
