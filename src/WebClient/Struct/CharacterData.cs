using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>A character the player owns, with its avatar.</summary>
	public class CharacterData : ApiStructBase
	{
		public int master_id;
		public int intimacy;
		public int status;
		public int avatar_id;
		public List<int> avatar_acce_id;
	}
}
