/*
 * Starts a quest through the server's quest/questStart call. Request packs its five arguments into
 * a questStartRequest and wraps that in a questStart, whose Path names the endpoint. It then
 * passes the call to Send together with this object's Success, Failure and TimeOut handlers. The
 * reply is typed as questStartResponse, whose floorData carries a FloorData.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/questStart.</summary>
	public class questStartRequest
	{
		public string session_id;
		public int mission_id;
		public int party;
		/// <summary>
		/// friend_data is taken as a string and passed on unchanged; nothing here builds or checks
		/// its content.
		/// </summary>
		public string friend_data;
		public int mission_type;

		public questStartRequest(string session_id, int mission_id, int party, string friend_data, int mission_type)
		{
			this.session_id = session_id;
			this.mission_id = mission_id;
			this.party = party;
			this.friend_data = friend_data;
			this.mission_type = mission_type;
		}
	}

	/// <summary>The call quest/questStart.</summary>
	public class questStart : ApiRequest<questStartRequest, questStartResponse>
	{
		public questStart(questStartRequest in_request, DelegateSuccess<questStartResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/questStart"; } }
	}

	/// <summary>Request of quest/questStart, answered with a questStartResponse.</summary>
	public class questStartAPI : AppAPIRequest<questStartResponse>
	{
		public void Request(string session_id, int mission_id, int party, string friend_data, int mission_type)
		{
			Send(new questStart(new questStartRequest(session_id, mission_id, party, friend_data, mission_type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/questStart.</summary>
	public class questStartResponse : ApiStructBase
	{
		public int result;
		public FloorData floorData;
	}
}
