/*
 * Wraps user/inherit: Request sends a single access_token, with no session id, through an inherit
 * call bound to this object's Success, Failure and TimeOut. The reply holds a result code and an
 * auth_id.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/inherit.</summary>
	public class inheritRequest
	{
		public string access_token;

		public inheritRequest(string access_token)
		{
			this.access_token = access_token;
		}
	}

	/// <summary>The call user/inherit.</summary>
	public class inherit : ApiRequest<inheritRequest, inheritResponse>
	{
		public inherit(inheritRequest in_request, DelegateSuccess<inheritResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/inherit"; } }
	}

	/// <summary>Request of user/inherit, answered with a inheritResponse.</summary>
	public class inheritAPI : AppAPIRequest<inheritResponse>
	{
		public void Request(string access_token)
		{
			Send(new inherit(new inheritRequest(access_token), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/inherit.</summary>
	public class inheritResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// This field has the same name and string type as the value loginRequest takes as its
		/// first argument.
		/// </summary>
		public string auth_id;
	}
}
