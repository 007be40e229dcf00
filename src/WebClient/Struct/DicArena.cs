using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>Master data of the arena.</summary>
	public class DicArena : ApiStructBase
	{
		public List<DicArenaTitle> arena_title;
	}
}
