using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>The start of an arena battle: the opponent's memorias and the battle setup.</summary>
	public class ArenaStartArena : ApiStructBase
	{
		public List<OpponentMemoria> opponent_memorias;
		public int seed;
		public int battle_bgm;
		public int victory_effect_flag;
	}
}
