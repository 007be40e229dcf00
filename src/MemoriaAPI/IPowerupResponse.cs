using System.Collections.Generic;
using WebClient.Struct;

namespace MemoriaAPI
{
	/// <summary>
	/// The part of a power-up response the memoria screen reads: the items left and the new state.
	/// </summary>
	public interface IPowerupResponse
	{
		List<DicEvolutionCost> remained_items { get; }

		EquipData equip_result { get; }
	}
}
