using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace Tests
{
	/// <summary>The memoria menu (Home's memoria launcher), driven as a user would: the list, powerup, evolution,
	/// awakening, dismantle; and the rules they rest on (costs, level caps, evolution and awakening changes,
	/// sort and filter orders).</summary>
	[Collection(EngineCollection.Name)]
	public class MemoriaTests
	{
		/// <summary>A new user past the newbie tutorial (in which raising memoria is free) who has had today's
		/// login bonus, the new user record changed by setup first, at Home.</summary>
		public static GameRun ToHome(Action<JsonObject> setup = null)
		{
			GameRun run = new GameRun();
			JsonObject new_user = run.Server.State.File("new_user");
			new_user["tutorial_flag"] = 100;
			new_user["last_bonus_date"] = DateTime.Now.ToString("yyyy-MM-dd");
			if (setup != null) setup(new_user);
			foreach (string step in GameRun.ToNameEntry) run.Run(step);
			run.Run("text input_label_ Tester");
			run.Run("tap decide_button_");
			run.Run("wait 15");
			Assert.Equal("Home", run.Player.SceneName);
			return run;
		}

		/// <summary>The server's record of the player.</summary>
		public static JsonObject User(GameRun run)
		{
			return run.Server.State.Users.Find(u => u["is_player"] != null && (bool)u["is_player"]);
		}

		public static JsonObject Equip(GameRun run, long instance_id)
		{
			return Players.FindEquip(User(run), instance_id);
		}

		/// <summary>Adds a memoria to the new user record (status 0, level 1, rack 1, no party).</summary>
		internal static void AddEquip(JsonObject new_user, string list, long master_id, long instance_id, int rarity, int level = 1, int rack = 1)
		{
			JsonArray skill = new JsonArray();
			for (int i = 0; i < 12; i++) skill.Add(1);
			Json.Arr(new_user, list).Add(new JsonObject
			{
				["master_id"] = master_id, ["item_type"] = list == "costumes" ? 2 : 3, ["item"] = 1, ["instance_id"] = instance_id,
				["level"] = level, ["rarity"] = rarity, ["rack"] = rack,
				["skill_level_list"] = new JsonArray { new JsonObject { ["skill_level"] = skill } },
				["status"] = 0, ["symbol"] = new JsonArray(), ["is_new"] = 0,
			});
		}

		internal static void SetItem(JsonObject new_user, long item_id, int num)
		{
			foreach (JsonObject item in Json.Objects(Json.Arr(new_user, "items")))
			{
				if (Json.Long(item, "master_id") == item_id)
				{
					item["num"] = num;
					return;
				}
			}
			Json.Arr(new_user, "items").Add(new JsonObject { ["master_id"] = item_id, ["num"] = num });
		}

		/// <summary>The text of the active label whose path ends with suffix (null when none).</summary>
		public static string Label(GameRun run, string suffix)
		{
			foreach (string line in run.Player.Show().Split('\n'))
			{
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				if (colon < 0) continue;
				string path = line.Substring(0, colon);
				if (path == suffix || path.EndsWith("/" + suffix, StringComparison.Ordinal)) return line.Substring(colon + 2);
			}
			return null;
		}

		/// <summary>Home to the memoria top and into one of its tabs.</summary>
		private static void OpenTab(GameRun run, string tab)
		{
			Assert.Equal("", run.Run("tap HomeMemoriaIcon"));
			run.Run("wait 4");
			Assert.Equal("Menu_Memoria", run.Player.SceneName);
			Assert.Equal("", run.Run("tap " + tab));
			run.Run("wait 2");
		}

		private const string Page = "PowerupPage(Clone)/";

		[Fact]
		public void PowerupIsShownAndKeptByTheServer()
		{
			using (GameRun run = ToHome())
			{
				OpenTab(run, "Memoria_Training");
				// The list: the user's two costumes, by rarity then id (instance 1, then 2).
				Assert.Equal("Lv1", Label(run, "CostumeIcon_1/icon_text_"));
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("Lv 1", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				// One level (1 to 2) costs the powerup table's entry of level 2.
				Assert.Equal("20", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("1000", Label(run, "CostAmount/amount_label_"));

				Assert.Equal("", run.Run("tap level_button_"));
				run.Run("wait 2");
				Assert.Equal("Lv 2", Label(run, "PowerupResult/level_localizer_"));
				Assert.Equal(2, Json.Int(Equip(run, 2), "level"));
				Assert.Equal(980, Players.ItemCount(User(run), 70200001));

				// A tap on the curtain goes back to the page, which shows the new level and the next cost.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("Lv 2", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				Assert.Equal("30", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("980", Label(run, "CostAmount/amount_label_"));
			}
		}
	}
}
