// Stand-in for the game's server: the memoria calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class MemoriaHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
		}
	}
}
