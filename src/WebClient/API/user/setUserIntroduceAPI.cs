/*
 * Wraps user/setUserIntroduce: Request sends a session id and an introduce text through a
 * setUserIntroduce call whose callbacks are this object's inherited handlers. The reply holds only
 * result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/setUserIntroduce.</summary>
	public class setUserIntroduceRequest
	{
		public string session_id;
		public string introduce;

		public setUserIntroduceRequest(string session_id, string introduce)
		{
			this.session_id = session_id;
			this.introduce = introduce;
		}
	}

	/// <summary>The call user/setUserIntroduce.</summary>
	public class setUserIntroduce : ApiRequest<setUserIntroduceRequest, setUserIntroduceResponse>
	{
		public setUserIntroduce(setUserIntroduceRequest in_request, DelegateSuccess<setUserIntroduceResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		/// <summary>
		/// Overrides the base's Path with this call's route.
		/// </summary>
		public override string Path { get { return "user/setUserIntroduce"; } }
	}

	/// <summary>Request of user/setUserIntroduce, answered with a setUserIntroduceResponse.</summary>
	public class setUserIntroduceAPI : AppAPIRequest<setUserIntroduceResponse>
	{
		public void Request(string session_id, string introduce)
		{
			// The introduce text is passed on unchanged, with no length, empty or null check on
			// this side.
			Send(new setUserIntroduce(new setUserIntroduceRequest(session_id, introduce), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/setUserIntroduce.</summary>
	public class setUserIntroduceResponse : ApiStructBase
	{
		public int result;
	}
}
