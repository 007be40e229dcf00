/*
 * Sends debug/setItem with a session, an item_id and a num. Request packs the three into a
 * setItemRequest, the setItem call provides the endpoint through Path, and Send gets the call with
 * the inherited Success, Failure and TimeOut handlers. The answer is a setItemResponse with an int
 * result.
 */
using WebClient.Struct;

namespace WebClient.API.debug
{
	/// <summary>POST parameters of debug/setItem.</summary>
	public class setItemRequest
	{
		public string session_id;
		public int item_id;
		public int num;

		/// <summary>
		/// num is stored as given, so zero or a negative count is not rejected here.
		/// </summary>
		public setItemRequest(string session_id, int item_id, int num)
		{
			this.session_id = session_id;
			this.item_id = item_id;
			this.num = num;
		}
	}

	/// <summary>The call debug/setItem.</summary>
	public class setItem : ApiRequest<setItemRequest, setItemResponse>
	{
		public setItem(setItemRequest in_request, DelegateSuccess<setItemResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "debug/setItem"; } }
	}

	/// <summary>Request of debug/setItem, answered with a setItemResponse.</summary>
	public class setItemAPI : AppAPIRequest<setItemResponse>
	{
		public void Request(string session_id, int item_id, int num)
		{
			Send(new setItem(new setItemRequest(session_id, item_id, num), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of debug/setItem.</summary>
	public class setItemResponse : ApiStructBase
	{
		public int result;
	}
}
