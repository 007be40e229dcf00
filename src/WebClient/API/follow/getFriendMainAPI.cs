/*
 * Sends follow/getFriendMain with a session and a friend_code and reads the answer as a
 * getFriendMainResponse. Request builds the parameter object and the getFriendMain call, whose
 * Path names the endpoint, and passes the call to Send with the inherited Success, Failure and
 * TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.follow
{
	/// <summary>POST parameters of follow/getFriendMain.</summary>
	public class getFriendMainRequest
	{
		public string session_id;
		public string friend_code;

		public getFriendMainRequest(string session_id, string friend_code)
		{
			this.session_id = session_id;
			this.friend_code = friend_code;
		}
	}

	/// <summary>The call follow/getFriendMain.</summary>
	public class getFriendMain : ApiRequest<getFriendMainRequest, getFriendMainResponse>
	{
		public getFriendMain(getFriendMainRequest in_request, DelegateSuccess<getFriendMainResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "follow/getFriendMain"; } }
	}

	/// <summary>Request of follow/getFriendMain, answered with a getFriendMainResponse.</summary>
	public class getFriendMainAPI : AppAPIRequest<getFriendMainResponse>
	{
		public void Request(string session_id, string friend_code)
		{
			Send(new getFriendMain(new getFriendMainRequest(session_id, friend_code), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of follow/getFriendMain.</summary>
	public class getFriendMainResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Besides the int result, the answer carries two EquipData values, one for weapon and one
		/// for costume. Both are reference fields, so each stays null unless something assigns it.
		/// </summary>
		public EquipData weapon;
		public EquipData costume;
	}
}
