/*
 * Sends gift/deleteAll with only the session id, unlike gift/delete, which also names a gift_id.
 * Request builds a deleteAllRequest and a deleteAll call whose Path names the endpoint, and Send
 * gets the call with the inherited Success, Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.gift
{
	/// <summary>POST parameters of gift/deleteAll.</summary>
	public class deleteAllRequest
	{
		public string session_id;

		public deleteAllRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call gift/deleteAll.</summary>
	public class deleteAll : ApiRequest<deleteAllRequest, deleteAllResponse>
	{
		public deleteAll(deleteAllRequest in_request, DelegateSuccess<deleteAllResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "gift/deleteAll"; } }
	}

	/// <summary>Request of gift/deleteAll, answered with a deleteAllResponse.</summary>
	public class deleteAllAPI : AppAPIRequest<deleteAllResponse>
	{
		public void Request(string session_id)
		{
			Send(new deleteAll(new deleteAllRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of gift/deleteAll.</summary>
	public class deleteAllResponse : ApiStructBase
	{
		/// <summary>
		/// Only an int result comes back, and the answer includes no list of removed gifts.
		/// </summary>
		public int result;
	}
}
