/*
 * Wraps user/rename: Request sends a session id and a new name through a rename call whose
 * callbacks are this object's inherited handlers. The reply holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/rename.</summary>
	public class renameRequest
	{
		public string session_id;
		public string new_name;

		public renameRequest(string session_id, string new_name)
		{
			this.session_id = session_id;
			this.new_name = new_name;
		}
	}

	/// <summary>The call user/rename.</summary>
	public class rename : ApiRequest<renameRequest, renameResponse>
	{
		public rename(renameRequest in_request, DelegateSuccess<renameResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Overrides the base's Path with this call's route.
		/// </summary>
		public override string Path { get { return "user/rename"; } }
	}

	/// <summary>Request of user/rename, answered with a renameResponse.</summary>
	public class renameAPI : AppAPIRequest<renameResponse>
	{
		public void Request(string session_id, string new_name)
		{
			// new_name is passed on unchanged, with no length, empty or null check on this side.
			Send(new rename(new renameRequest(session_id, new_name), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/rename.</summary>
	public class renameResponse : ApiStructBase
	{
		public int result;
	}
}
