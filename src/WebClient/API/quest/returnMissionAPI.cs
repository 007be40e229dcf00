/*
 * Sends quest/returnMission with only the session id. Request builds a returnMissionRequest, wraps
 * it in a returnMission that supplies the path, and calls Send with this object's Success, Failure
 * and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/returnMission.</summary>
	public class returnMissionRequest
	{
		public string session_id;

		public returnMissionRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call quest/returnMission.</summary>
	public class returnMission : ApiRequest<returnMissionRequest, returnMissionResponse>
	{
		public returnMission(returnMissionRequest in_request, DelegateSuccess<returnMissionResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/returnMission"; } }
	}

	/// <summary>Request of quest/returnMission, answered with a returnMissionResponse.</summary>
	public class returnMissionAPI : AppAPIRequest<returnMissionResponse>
	{
		public void Request(string session_id)
		{
			Send(new returnMission(new returnMissionRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/returnMission.</summary>
	public class returnMissionResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// questStartResponse names its FloorData floorData, but this answer carries it as
		/// resume_data, so code that reads either reply must use the matching field name.
		/// </summary>
		public FloorData resume_data;
	}
}
