/*
 * Asks the server for mission/getNewIcon. getNewIconAPI.Request sends only a session id, inside a
 * getNewIcon call bound to the inherited Success, Failure and TimeOut handlers. The
 * getNewIconResponse returns a result code and mission_list, a plain list of ints rather than
 * structured entries.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.mission
{
	/// <summary>POST parameters of mission/getNewIcon.</summary>
	public class getNewIconRequest
	{
		public string session_id;

		public getNewIconRequest(string session_id)
		{
			this.session_id = session_id;
		}
	}

	/// <summary>The call mission/getNewIcon.</summary>
	public class getNewIcon : ApiRequest<getNewIconRequest, getNewIconResponse>
	{
		public getNewIcon(getNewIconRequest in_request, DelegateSuccess<getNewIconResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "mission/getNewIcon"; } }
	}

	/// <summary>Request of mission/getNewIcon, answered with a getNewIconResponse.</summary>
	public class getNewIconAPI : AppAPIRequest<getNewIconResponse>
	{
		public void Request(string session_id)
		{
			Send(new getNewIcon(new getNewIconRequest(session_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of mission/getNewIcon.</summary>
	public class getNewIconResponse : ApiStructBase
	{
		public int result;
		/// <summary>
		/// Only bare int ids arrive here, so any detail for each entry has to come from another
		/// source.
		/// </summary>
		public List<int> mission_list;
	}
}
