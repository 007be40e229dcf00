/*
 * Wraps user/login: Request copies an auth id, an app version and four device fields into a
 * loginRequest. It wraps that in a login call whose callbacks are this object's inherited
 * handlers, then sends it. The reply carries a result code, a session_id, an encryption key and
 * two int flags.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/login.</summary>
	public class loginRequest
	{
		/// <summary>
		/// The request starts from an auth_id rather than a session_id. The reply carries the
		/// session_id field that the other user calls take.
		/// </summary>
		public string auth_id;
		public string app_version;
		public string uuid;
		public int os_id;
		public string os_version;
		public string device;

		public loginRequest(string auth_id, string app_version, string uuid, int os_id, string os_version, string device)
		{
			this.auth_id = auth_id;
			this.app_version = app_version;
			this.uuid = uuid;
			this.os_id = os_id;
			this.os_version = os_version;
			this.device = device;
		}
	}

	/// <summary>The call user/login.</summary>
	public class login : ApiRequest<loginRequest, loginResponse>
	{
		public login(loginRequest in_request, DelegateSuccess<loginResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/login"; } }
	}

	/// <summary>Request of user/login, answered with a loginResponse.</summary>
	public class loginAPI : AppAPIRequest<loginResponse>
	{
		public void Request(string auth_id, string app_version, string uuid, int os_id, string os_version, string device)
		{
			Send(new login(new loginRequest(auth_id, app_version, uuid, os_id, os_version, device), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/login.</summary>
	public class loginResponse : ApiStructBase
	{
		public int result;
		public string session_id;
		public string encryption_key;
		public int is_tutorial;
		public int is_mission;
	}
}
