// Stand-in for the game's server: the social calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class SocialHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
		}
	}
}
