/*
 * Wraps user/createUser: Request copies five name and device values into a createUserRequest. It
 * wraps that in a createUser call whose success, failure and timeout callbacks are this object's
 * inherited handlers, then sends it. The reply carries result, a UserData, an auth_id and a
 * session_id.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/createUser.</summary>
	public class createUserRequest
	{
		/// <summary>
		/// Unlike the session-bound calls beside it, this request carries no session_id, while its
		/// reply does carry one.
		/// </summary>
		public string uuid;
		public string user_name;
		public int os_id;
		public string os_version;
		public string device;

		public createUserRequest(string uuid, string user_name, int os_id, string os_version, string device)
		{
			this.uuid = uuid;
			this.user_name = user_name;
			this.os_id = os_id;
			this.os_version = os_version;
			this.device = device;
		}
	}

	/// <summary>The call user/createUser.</summary>
	public class createUser : ApiRequest<createUserRequest, createUserResponse>
	{
		public createUser(createUserRequest in_request, DelegateSuccess<createUserResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/createUser"; } }
	}

	/// <summary>Request of user/createUser, answered with a createUserResponse.</summary>
	public class createUserAPI : AppAPIRequest<createUserResponse>
	{
		public void Request(string uuid, string user_name, int os_id, string os_version, string device)
		{
			Send(new createUser(new createUserRequest(uuid, user_name, os_id, os_version, device), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/createUser.</summary>
	public class createUserResponse : ApiStructBase
	{
		public int result;
		public UserData user_data;
		public string auth_id;
		public string session_id;
	}
}
