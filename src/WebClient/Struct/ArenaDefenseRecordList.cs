using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The defense records of the player.</summary>
	public class ArenaDefenseRecordList : ApiStructBase
	{
		public List<ArenaDefenseRecord> arena_defense_record;
	}
}
