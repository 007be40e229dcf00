/*
 * Sends debug/skipTutorial for a session and a friend id. Request builds a skipTutorialRequest,
 * the skipTutorial call names the endpoint through Path, and the call goes to Send with the
 * inherited Success, Failure and TimeOut handlers. skipTutorialResponse holds only an int result.
 */
using WebClient.Struct;

namespace WebClient.API.debug
{
	/// <summary>POST parameters of debug/skipTutorial.</summary>
	public class skipTutorialRequest
	{
		public string session_id;
		public string friend_id;

		public skipTutorialRequest(string session_id, string friend_id)
		{
			this.session_id = session_id;
			this.friend_id = friend_id;
		}
	}

	/// <summary>The call debug/skipTutorial.</summary>
	public class skipTutorial : ApiRequest<skipTutorialRequest, skipTutorialResponse>
	{
		public skipTutorial(skipTutorialRequest in_request, DelegateSuccess<skipTutorialResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "debug/skipTutorial"; } }
	}

	/// <summary>Request of debug/skipTutorial, answered with a skipTutorialResponse.</summary>
	public class skipTutorialAPI : AppAPIRequest<skipTutorialResponse>
	{
		/// <summary>
		/// friend_id is a string here, not a number, and it is passed on unchanged, null included.
		/// </summary>
		public void Request(string session_id, string friend_id)
		{
			Send(new skipTutorial(new skipTutorialRequest(session_id, friend_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of debug/skipTutorial.</summary>
	public class skipTutorialResponse : ApiStructBase
	{
		public int result;
	}
}
