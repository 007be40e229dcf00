/*
 * Wraps tutorial/setFlag: Request builds a setFlagRequest from a session id and one int flag
 * value. It wraps that in a setFlag call bound to this object's inherited handlers and sends it,
 * and the reply is a setFlagResponse holding only result.
 */
using WebClient.Struct;

namespace WebClient.API.tutorial
{
	/// <summary>POST parameters of tutorial/setFlag.</summary>
	public class setFlagRequest
	{
		public string session_id;
		public int tutorial_flag;

		public setFlagRequest(string session_id, int tutorial_flag)
		{
			this.session_id = session_id;
			this.tutorial_flag = tutorial_flag;
		}
	}

	/// <summary>The call tutorial/setFlag.</summary>
	public class setFlag : ApiRequest<setFlagRequest, setFlagResponse>
	{
		public setFlag(setFlagRequest in_request, DelegateSuccess<setFlagResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Overrides the base's Path with this call's route. Apart from the generic types, this
		/// string is what sets this call apart from the other wrappers of the same shape.
		/// </summary>
		public override string Path { get { return "tutorial/setFlag"; } }
	}

	/// <summary>Request of tutorial/setFlag, answered with a setFlagResponse.</summary>
	public class setFlagAPI : AppAPIRequest<setFlagResponse>
	{
		public void Request(string session_id, int tutorial_flag)
		{
			Send(new setFlag(new setFlagRequest(session_id, tutorial_flag), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of tutorial/setFlag.</summary>
	public class setFlagResponse : ApiStructBase
	{
		public int result;
	}
}
