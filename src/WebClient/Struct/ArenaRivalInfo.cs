using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The memorias of an opponent.</summary>
	public class ArenaRivalInfo : ApiStructBase
	{
		public List<OpponentMemoria> equip_set_data;
	}
}
