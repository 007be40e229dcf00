// Stand-in for the game's server: the arena calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ArenaHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
		}
	}
}
