/*
 * Fetches the active speedrun items. getActiveSpeedrunItemAPI.Request sends a session id, wrapped
 * in a getActiveSpeedrunItem call with the inherited Success, Failure and TimeOut handlers. The
 * answer returns a result code and a list of SpeedrunActiveItem entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/getActiveSpeedrunItem.</summary>
	public class getActiveSpeedrunItemRequest
	{
		public string session_id;

		/// <summary>
		/// Stores the id as given; a null or empty session id is posted unchanged.
		/// </summary>
		public getActiveSpeedrunItemRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call quest/getActiveSpeedrunItem.</summary>
	public class getActiveSpeedrunItem : ApiRequest<getActiveSpeedrunItemRequest, getActiveSpeedrunItemResponse>
	{
		public getActiveSpeedrunItem(getActiveSpeedrunItemRequest in_request, DelegateSuccess<getActiveSpeedrunItemResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/getActiveSpeedrunItem"; } }
	}

	/// <summary>Request of quest/getActiveSpeedrunItem, answered with a getActiveSpeedrunItemResponse.</summary>
	public class getActiveSpeedrunItemAPI : AppAPIRequest<getActiveSpeedrunItemResponse>
	{
		public void Request(string session_id)
		{
			Send(new getActiveSpeedrunItem(new getActiveSpeedrunItemRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/getActiveSpeedrunItem.</summary>
	public class getActiveSpeedrunItemResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Held as a list, so several active items can come back at once, or none at all.
		/// </summary>
		public List<SpeedrunActiveItem> items;
	}
}
