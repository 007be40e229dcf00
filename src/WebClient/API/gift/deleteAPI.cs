/*
 * Sends gift/delete for one gift_id. Request builds a deleteRequest and a delete call whose Path
 * names the endpoint, then passes the call to Send with the inherited Success, Failure and TimeOut
 * handlers. deleteResponse holds an int result.
 */
using WebClient.Struct;

namespace WebClient.API.gift
{
	/// <summary>POST parameters of gift/delete.</summary>
	public class deleteRequest
	{
		public string session_id;
		public int gift_id;

		public deleteRequest(string session_id, int gift_id)
		{
			this.session_id = session_id;
			this.gift_id = gift_id;
		}
	}

	/// <summary>The call gift/delete.</summary>
	public class delete : ApiRequest<deleteRequest, deleteResponse>
	{
		public delete(deleteRequest in_request, DelegateSuccess<deleteResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gift/delete"; } }
	}

	/// <summary>Request of gift/delete, answered with a deleteResponse.</summary>
	public class deleteAPI : AppAPIRequest<deleteResponse>
	{
		public void Request(string session_id, int gift_id)
		{
			// gift_id is not checked, so a zero or negative id is forwarded. gift/deleteAll, by
			// contrast, takes no id at all.
			Send(new delete(new deleteRequest(session_id, gift_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gift/delete.</summary>
	public class deleteResponse : ApiStructBase
	{
		public int result;
	}
}
