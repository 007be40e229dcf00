/*
 * Asks system/getGameVersion about the running app. Request sends only app_version, with no
 * session id: it builds a getGameVersionRequest, wraps it in getGameVersion for the path, and
 * passes it to Send with this object's Success, Failure and TimeOut handlers. The answer carries
 * three URL strings and an int is_review.
 */
using WebClient.Struct;

namespace WebClient.API.system
{
	/// <summary>POST parameters of system/getGameVersion.</summary>
	public class getGameVersionRequest
	{
		/// <summary>
		/// This is the only request among these calls without a session_id, so nothing here
		/// requires a session to exist before it is sent.
		/// </summary>
		public string app_version;

		public getGameVersionRequest(string app_version)
		{
			this.app_version = app_version;
		}
	}

	/// <summary>The call system/getGameVersion.</summary>
	public class getGameVersion : ApiRequest<getGameVersionRequest, getGameVersionResponse>
	{
		public getGameVersion(getGameVersionRequest in_request, DelegateSuccess<getGameVersionResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "system/getGameVersion"; } }
	}

	/// <summary>Request of system/getGameVersion, answered with a getGameVersionResponse.</summary>
	public class getGameVersionAPI : AppAPIRequest<getGameVersionResponse>
	{
		public void Request(string app_version)
		{
			Send(new getGameVersion(new getGameVersionRequest(app_version), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of system/getGameVersion.</summary>
	public class getGameVersionResponse : ApiStructBase
	{
		public int result;
		public string game_url;
		public string resource_url;
		public string aterm_url;
		public int is_review;
	}
}
