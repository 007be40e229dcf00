// Stand-in for the game's server: the shop calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ShopHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
		}
	}
}
