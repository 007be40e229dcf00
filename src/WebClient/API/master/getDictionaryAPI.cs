/*
 * Sends master/getDictionary with no parameters at all, not even a session id. Request builds an
 * empty getDictionaryRequest and a getDictionary call whose Path names the endpoint, then passes
 * the call to Send with the inherited Success, Failure and TimeOut handlers.
 */
using WebClient.Struct;

namespace WebClient.API.master
{
	/// <summary>POST parameters of master/getDictionary.</summary>
	public class getDictionaryRequest
	{
		public getDictionaryRequest()
		{
		}
	}

	/// <summary>The call master/getDictionary.</summary>
	public class getDictionary : ApiRequest<getDictionaryRequest, getDictionaryResponse>
	{
		public getDictionary(getDictionaryRequest in_request, DelegateSuccess<getDictionaryResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "master/getDictionary"; } }
	}

	/// <summary>Request of master/getDictionary, answered with a getDictionaryResponse.</summary>
	public class getDictionaryAPI : AppAPIRequest<getDictionaryResponse>
	{
		public void Request()
		{
			Send(new getDictionary(new getDictionaryRequest(), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of master/getDictionary.</summary>
	public class getDictionaryResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// All of the answer's data sits in one MasterDictionary value beside the int result.
		/// </summary>
		public MasterDictionary dictionary;
	}
}
