/*
 * Wraps the tutorial/powerup call: powerupAPI.Request packs four values into a powerupRequest and
 * hands it to a powerup call object along with this object's inherited Success, Failure and
 * TimeOut handlers. It then passes that call to Send, and the answer comes back as a
 * powerupResponse.
 */
using WebClient.Struct;

namespace WebClient.API.tutorial
{
	/// <summary>POST parameters of tutorial/powerup.</summary>
	public class powerupRequest
	{
		public string session_id;
		public int instance_id;
		public int powerup_times;
		public int equip_kind;

		public powerupRequest(string session_id, int instance_id, int powerup_times, int equip_kind)
		{
			this.session_id = session_id;
			this.instance_id = instance_id;
			this.powerup_times = powerup_times;
			this.equip_kind = equip_kind;
		}
	}

	/// <summary>The call tutorial/powerup.</summary>
	public class powerup : ApiRequest<powerupRequest, powerupResponse>
	{
		public powerup(powerupRequest in_request, DelegateSuccess<powerupResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "tutorial/powerup"; } }
	}

	/// <summary>Request of tutorial/powerup, answered with a powerupResponse.</summary>
	public class powerupAPI : AppAPIRequest<powerupResponse>
	{
		public void Request(string session_id, int instance_id, int powerup_times, int equip_kind)
		{
			// Arguments reach the request constructor in the same order as Request's own
			// parameters. A new parameter object and call object are built on every call, so
			// nothing is kept between calls on this side.
			Send(new powerup(new powerupRequest(session_id, instance_id, powerup_times, equip_kind), Success, Failure, TimeOut));
		}
	}
}
