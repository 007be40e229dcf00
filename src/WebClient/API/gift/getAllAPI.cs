/*
 * Sends gift/getAll with only the session id. Request builds a getAllRequest and a getAll call
 * whose Path names the endpoint, and Send receives the call with the inherited Success, Failure
 * and TimeOut handlers. The answer holds an int result and two lists, one of ItemInfo and one of
 * EquipData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.gift
{
	/// <summary>POST parameters of gift/getAll.</summary>
	public class getAllRequest
	{
		public string session_id;

		public getAllRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call gift/getAll.</summary>
	public class getAll : ApiRequest<getAllRequest, getAllResponse>
	{
		public getAll(getAllRequest in_request, DelegateSuccess<getAllResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gift/getAll"; } }
	}

	/// <summary>Request of gift/getAll, answered with a getAllResponse.</summary>
	public class getAllAPI : AppAPIRequest<getAllResponse>
	{
		public void Request(string session_id)
		{
			Send(new getAll(new getAllRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gift/getAll.</summary>
	public class getAllResponse : ApiStructBase
	{
		public int result;
		public List<ItemInfo> item_info;
		/// <summary>
		/// memoria_info uses EquipData, the same type that follow/getFriendMain returns for weapon
		/// and costume.
		/// </summary>
		public List<EquipData> memoria_info;
	}
}
