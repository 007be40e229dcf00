/*
 * Fetches speedrun areas through speedrun/getArea with only the session id. Request builds a
 * getAreaRequest, wraps it in getArea for the path, and calls Send with this object's Success,
 * Failure and TimeOut handlers. The answer carries a list of AreaData, a banner string and a
 * free_flag int.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.speedrun
{
	/// <summary>POST parameters of speedrun/getArea.</summary>
	public class getAreaRequest
	{
		public string session_id;

		public getAreaRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call speedrun/getArea.</summary>
	public class getArea : ApiRequest<getAreaRequest, getAreaResponse>
	{
		public getArea(getAreaRequest in_request, DelegateSuccess<getAreaResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "speedrun/getArea"; } }
	}

	/// <summary>Request of speedrun/getArea, answered with a getAreaResponse.</summary>
	public class getAreaAPI : AppAPIRequest<getAreaResponse>
	{
		public void Request(string session_id)
		{
			Send(new getArea(new getAreaRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of speedrun/getArea.</summary>
	public class getAreaResponse : ApiStructBase
	{
		public int result;
		public List<AreaData> area_list;
		public string banner;
		/// <summary>
		/// free_flag is an int, not a bool, and its values are not interpreted here.
		/// </summary>
		public int free_flag;
	}
}
