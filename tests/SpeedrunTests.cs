using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The speedrun (dungeon) job, driven through the player: the top reached from the mission menu, the team and the
	/// start of a run, the strategy map, the return to an unfinished run from Home, and the rules they rest on.
	/// The player is one who has opened the mode: past the newbie tutorial, with the server's open_list[1] set as the
	/// clear of mission 101010202 sets it (2: the mode's first story seen).
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class SpeedrunTests
	{
		[Fact]
		public void TopStartsARunOnTheStrategyMap()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				int stamina = Json.Int(game.Stamina, "current");
				game.ToTop();
				Dictionary<string, string> top = game.Screen();
				Assert.Equal("追憶の回廊 第一層", top["SpeedrunTopWindow/area_name_label_"]);
				Assert.Equal("3", top["SpeedrunTopWindow/area_count_label_"]);
				Assert.Equal("10", top["SpeedrunTopWindow/stamina_label_"]);

				game.Step("tap PartyButton", "wait 6");
				Assert.Equal("Menu_Party", game.Player.SceneName);
				Assert.Equal("10", game.Screen()["cost_amount_/amount_label_"]);
				game.Step("tap StartButton", "wait 8");

				Assert.Equal("Menu_Speedrun_Strategy", game.Player.SceneName);
				Dictionary<string, string> map = game.Screen();
				Assert.Equal("追憶の回廊 第一層", map["MenuStrategy/floor_text_"]);
				Assert.Contains("チーム3", game.Player.LabelTexts());
				JsonObject run = game.User["speedrun_run"] as JsonObject;
				Assert.NotNull(run);
				Assert.Equal(105010101, Json.Long(run, "mission_id"));
				Assert.Equal(stamina - 10, Json.Int(game.Stamina, "current"));
				// The teams are kept on the server (three of four slots each), the first one led by a memoria.
				JsonArray teams = Json.Arr(game.User, "speedrun_parties");
				Assert.Equal(3, teams.Count);
				Assert.NotEqual(0, Json.Long(teams[0][0], "costume"));
			}
		}

		[Fact]
		public void ComeBackFromARunResumedAtHome()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				game.StartRun();
				JsonObject run = (JsonObject)game.User["speedrun_run"];
				run["point"] = 240;
				int banked = game.ItemCount(71000002);

				// The app starts again: Home offers the unfinished run (returnSpeedrun puts it back on the map).
				game.Restart(false);
				game.Step("wait 6");
				Assert.Equal("Return battle", game.Screen()["PopupSelect/header_label_"]);
				game.Step("tap ok_button_", "wait 6");
				Assert.Equal("Menu_Speedrun_Strategy", game.Player.SceneName);
				Assert.Equal("Strategy return button", game.Screen()["RetireButton/retire_text_"]);

				// Return: the window lists what the run has won; yes brings its points home (speedrunComeBack).
				game.Step("tap RetireButton", "wait 2");
				Assert.Equal("Return window", game.Screen()["ReturnWindow/title_label_"]);
				game.Step("tap YesButton", "wait 8");
				Assert.Equal("SpeedrunResult", game.Player.SceneName);
				Assert.Null(game.User["speedrun_run"]);
				Assert.Equal(banked + 240, game.ItemCount(71000002));
				game.Step("tap PushButton", "wait 4", "tap MessageButton", "wait 1", "tap MessageButton", "wait 6");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
			}
		}
	}

	/// <summary>A game run for the speedrun tests: the server stand-in and the player on one device.</summary>
	public sealed class SpeedrunGame : IDisposable
	{
		public Server Server { get; private set; }
		public GamePlayer Player { get; private set; }
		public string Device { get; private set; }

		private SpeedrunGame()
		{
			Server = new Server();
			Server.Start(0);
			Device = Path.Combine(Path.GetTempPath(), "speedrun-test-" + Guid.NewGuid().ToString("N"));
			Player = new GamePlayer(Server.BaseUrl, Device);
			Player.Start();
		}

		/// <summary>The player's server record.</summary>
		public JsonObject User
		{
			get { return Server.State.Users.Find(u => u["is_player"] != null && (bool)u["is_player"]); }
		}

		/// <summary>The record's stamina (stamina_list entry 0).</summary>
		public JsonObject Stamina
		{
			get { return (JsonObject)Json.Arr(User, "stamina_list")[0]; }
		}

		/// <summary>A new user who has then played past the tutorial and opened the speedrun (open_list[1] =
		/// open_status) logs in again and reaches the home menu, past its popups.</summary>
		public static SpeedrunGame AtHome(int open_status = 2)
		{
			SpeedrunGame game = new SpeedrunGame();
			foreach (string step in GameRun.ToNameEntry) game.Step(step);
			game.Step("text input_label_ Tester", "tap decide_button_", "wait 15");
			Assert.Equal("Home", game.Player.SceneName);
			game.User["tutorial_flag"] = 100;
			Json.Arr(game.User, "open_list")[1] = open_status;
			game.Restart();
			return game;
		}

		/// <summary>The app starts again on the same device: the title logs the user in; to_menu: Home's popups are
		/// passed up to its menu.</summary>
		public void Restart(bool to_menu = true)
		{
			Player.Stop();
			Player = new GamePlayer(Server.BaseUrl, Device);
			Player.Start();
			Step("wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 6");
			for (int i = 0; to_menu && i < 30 && !AtHomeMenu(); i++)
			{
				foreach (string popup in new[] { "LoginBonusMonthly", "ok_button_", "web_view_close_button_" })
				{
					if (Player.Run("tap " + popup).Length == 0) break;
				}
				Step("wait 1");
			}
		}

		/// <summary>Home's menu is up: its flow has reached the launcher and nothing covers it.</summary>
		public bool AtHomeMenu()
		{
			if (Player.SceneName != "Home") return false;
			MenuMainBase main = MenuMainBase.current_scene_main;
			if (main == null || main.state_manager_ == null) return false;
			string state = main.state_manager_.main_state_controller.current_state;
			return state == "HomeMain" && GameSystem.instance.button_system.isButtonState(ButtonState.Normal)
				&& !Player.Show().Contains("popup_system_");
		}

		/// <summary>Home, the mission menu, its speedrun plate: the speedrun top.</summary>
		public void ToTop()
		{
			Step("tap HomeMissionIcon", "wait 4", "tap SpeedrunMission", "wait 6");
			Assert.Equal("Menu_Speedrun_Top", Player.SceneName);
		}

		/// <summary>From the home menu: the top, the party screen and its start (the first floor's map).</summary>
		public void StartRun()
		{
			ToTop();
			Step("tap PartyButton", "wait 6", "tap StartButton", "wait 8");
			Assert.Equal("Menu_Speedrun_Strategy", Player.SceneName);
		}

		/// <summary>How many of an item the server's record holds.</summary>
		public int ItemCount(long item_id)
		{
			JsonObject item = Json.Find(Json.Arr(User, "items"), "master_id", item_id);
			return item == null ? 0 : Json.Int(item, "num");
		}

		/// <summary>Runs steps of the player; a step the player cannot take fails the test.</summary>
		public void Step(params string[] steps)
		{
			foreach (string step in steps)
			{
				string output = Player.Run(step);
				Assert.True(output.Length == 0 || step == "show", step + ": " + output);
			}
		}

		/// <summary>The screen's labels by the end of their path (parent/name).</summary>
		public Dictionary<string, string> Screen()
		{
			return GameRun.Labels(Player.Show());
		}

		public void Dispose()
		{
			if (Player != null) Player.Stop();
			Server.Stop();
			try { Directory.Delete(Device, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
