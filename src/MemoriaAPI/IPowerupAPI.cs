using UnityEngine;

namespace MemoriaAPI
{
	/// <summary>
	/// A memoria power-up call, normal or tutorial; the screen uses either through this.
	/// </summary>
	public interface IPowerupAPI : I_APICommon
	{
		void Request(UserEquipParam base_memoria, int powerup_times);

		IPowerupResponse powerup_response { get; }
	}
}
