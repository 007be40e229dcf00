// Stand-in for the game's server: the quest calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class QuestHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
		}

		public static void OpenAllMissions(GameState state, JsonObject user)
		{
		}
	}
}
