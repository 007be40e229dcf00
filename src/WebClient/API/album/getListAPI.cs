/*
 * Fetches the album stills of one type. getListAPI.Request wraps the session id and type in a
 * getListRequest, and getList binds that request to this path and to the inherited Success,
 * Failure and TimeOut handlers for Send. The answer is a getListResponse holding result and a list
 * of AlbumStillData.
 */
using System.Collections.Generic;
using WebClient.Struct;

namespace WebClient.API.album
{
	/// <summary>POST parameters of album/getList.</summary>
	public class getListRequest
	{
		public string session_id;
		/// <summary>
		/// The type is sent unchanged from Request.
		/// </summary>
		public int type;

		public getListRequest(string session_id, int type)
		{
			this.session_id = session_id;
			this.type = type;
		}
	}

	/// <summary>The call album/getList.</summary>
	public class getList : ApiRequest<getListRequest, getListResponse>
	{
		public getList(getListRequest in_request, DelegateSuccess<getListResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "album/getList"; } }
	}

	/// <summary>Request of album/getList, answered with a getListResponse.</summary>
	public class getListAPI : AppAPIRequest<getListResponse>
	{
		public void Request(string session_id, int type)
		{
			Send(new getList(new getListRequest(session_id, type), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of album/getList.</summary>
	public class getListResponse : ApiStructBase
	{
		public int result;
		public List<AlbumStillData> list;
	}
}
