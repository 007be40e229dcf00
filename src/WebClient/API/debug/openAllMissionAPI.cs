/*
 * Sends debug/openAllMission for a session and a shard_id. Request packs both into an
 * openAllMissionRequest, the openAllMission call supplies the endpoint through Path, and Send
 * receives the call with the inherited Success, Failure and TimeOut handlers. The answer is an
 * openAllMissionResponse holding an int result.
 */
using WebClient.Struct;

namespace WebClient.API.debug
{
	/// <summary>POST parameters of debug/openAllMission.</summary>
	public class openAllMissionRequest
	{
		public string session_id;
		public int shard_id;

		public openAllMissionRequest(string session_id, int shard_id)
		{
			this.session_id = session_id;
			this.shard_id = shard_id;
		}
	}

	/// <summary>The call debug/openAllMission.</summary>
	public class openAllMission : ApiRequest<openAllMissionRequest, openAllMissionResponse>
	{
		public openAllMission(openAllMissionRequest in_request, DelegateSuccess<openAllMissionResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "debug/openAllMission"; } }
	}

	/// <summary>Request of debug/openAllMission, answered with a openAllMissionResponse.</summary>
	public class openAllMissionAPI : AppAPIRequest<openAllMissionResponse>
	{
		public void Request(string session_id, int shard_id)
		{
			// shard_id gets no range check, so zero or a negative number is forwarded unchanged.
			Send(new openAllMission(new openAllMissionRequest(session_id, shard_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of debug/openAllMission.</summary>
	public class openAllMissionResponse : ApiStructBase
	{
		public int result;
	}
}
