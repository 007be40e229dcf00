/*
 * Sends the character/setAvatar call. Request copies its eleven arguments into a setAvatarRequest
 * and wraps that in a setAvatar call, whose Path names the endpoint. It then passes the call to
 * Send together with the inherited Success, Failure and TimeOut handlers. The answer type is
 * setAvatarResponse, which carries only an int result.
 */
using WebClient.Struct;

namespace WebClient.API.character
{
	/// <summary>POST parameters of character/setAvatar.</summary>
	public class setAvatarRequest
	{
		public string session_id;
		public int character_id;
		public int costume;
		public int hair_id;
		public int accessory_1;
		public int accessory_2;
		public int accessory_3;
		public int accessory_4;
		public int accessory_5;
		public int accessory_6;
		public int accessory_7;

		/// <summary>
		/// Each argument is stored in the field of the same name without any check, so null, zero
		/// or negative values reach the request as given. Request passes the seven accessories by
		/// position, so swapping two arguments swaps the slots they land in.
		/// </summary>
		public setAvatarRequest(string session_id, int character_id, int costume, int hair_id, int accessory_1, int accessory_2, int accessory_3, int accessory_4, int accessory_5, int accessory_6, int accessory_7)
		{
			this.session_id = session_id;
			this.character_id = character_id;
			this.costume = costume;
			this.hair_id = hair_id;
			this.accessory_1 = accessory_1;
			this.accessory_2 = accessory_2;
			this.accessory_3 = accessory_3;
			this.accessory_4 = accessory_4;
			this.accessory_5 = accessory_5;
			this.accessory_6 = accessory_6;
			this.accessory_7 = accessory_7;
		}
	}

	/// <summary>The call character/setAvatar.</summary>
	public class setAvatar : ApiRequest<setAvatarRequest, setAvatarResponse>
	{
		public setAvatar(setAvatarRequest in_request, DelegateSuccess<setAvatarResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "character/setAvatar"; } }
	}

	/// <summary>Request of character/setAvatar, answered with a setAvatarResponse.</summary>
	public class setAvatarAPI : AppAPIRequest<setAvatarResponse>
	{
		public void Request(string session_id, int character_id, int costume, int hair_id, int accessory_1, int accessory_2, int accessory_3, int accessory_4, int accessory_5, int accessory_6, int accessory_7)
		{
			// A new request and a new call are built on each invocation, so two calls never share
			// parameter objects.
			Send(new setAvatar(new setAvatarRequest(session_id, character_id, costume, hair_id, accessory_1, accessory_2, accessory_3, accessory_4, accessory_5, accessory_6, accessory_7), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of character/setAvatar.</summary>
	public class setAvatarResponse : ApiStructBase
	{
		public int result;
	}
}
