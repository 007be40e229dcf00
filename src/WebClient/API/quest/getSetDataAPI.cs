/*
 * Fetches enemy set data. getSetDataAPI.Request posts a session id and id_list through a
 * getSetData call bound to the inherited Success, Failure and TimeOut handlers. The
 * getSetDataResponse returns a result code and a list of EnemySetData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/getSetData.</summary>
	public class getSetDataRequest
	{
		public string session_id;
		/// <summary>
		/// Several ids travel in this one string, so the caller must build its layout before
		/// calling Request.
		/// </summary>
		public string id_list;

		public getSetDataRequest(string session_id, string id_list)
		{
			this.session_id = session_id;
			this.id_list = id_list;
		}
	}

	/// <summary>The call quest/getSetData.</summary>
	public class getSetData : ApiRequest<getSetDataRequest, getSetDataResponse>
	{
		public getSetData(getSetDataRequest in_request, DelegateSuccess<getSetDataResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/getSetData"; } }
	}

	/// <summary>Request of quest/getSetData, answered with a getSetDataResponse.</summary>
	public class getSetDataAPI : AppAPIRequest<getSetDataResponse>
	{
		public void Request(string session_id, string id_list)
		{
			Send(new getSetData(new getSetDataRequest(session_id, id_list), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/getSetData.</summary>
	public class getSetDataResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Each entry is an EnemySetData, one list for all the ids sent in id_list.
		/// </summary>
		public List<EnemySetData> set_list;
	}
}
