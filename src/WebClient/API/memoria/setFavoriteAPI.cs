/*
 * Sends the memoria/setFavorite call. setFavoriteAPI.Request passes a session id, an instance id
 * and an equip kind through a setFavoriteRequest inside a setFavorite call bound to the inherited
 * Success, Failure and TimeOut handlers. The setFavoriteResponse holds only a result code, so the
 * caller must update any local state itself.
 */
using WebClient.Struct;

namespace WebClient.API.memoria
{
	/// <summary>POST parameters of memoria/setFavorite.</summary>
	public class setFavoriteRequest
	{
		public string session_id;
		public int instance_id;
		public int equip_kind;

		/// <summary>
		/// Copies the three values unchanged; nothing here checks that the instance id and equip
		/// kind belong together.
		/// </summary>
		public setFavoriteRequest(string session_id, int instance_id, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call memoria/setFavorite.</summary>
	public class setFavorite : ApiRequest<setFavoriteRequest, setFavoriteResponse>
	{
		public setFavorite(setFavoriteRequest in_request, DelegateSuccess<setFavoriteResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "memoria/setFavorite"; } }
	}

	/// <summary>Request of memoria/setFavorite, answered with a setFavoriteResponse.</summary>
	public class setFavoriteAPI : AppAPIRequest<setFavoriteResponse>
	{
		public void Request(string session_id, int instance_id, int equip_kind)
		{
			Send(new setFavorite(new setFavoriteRequest(session_id, instance_id, equip_kind), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of memoria/setFavorite.</summary>
	public class setFavoriteResponse : ApiStructBase
	{
		public int result;
	}
}
