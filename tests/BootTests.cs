using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using Xunit;

namespace Tests
{
	/// <summary>The boot job, driven through the player as a user would: Init, Opening and Title; a new user
	/// (whose empty name is refused) reaches Home showing the server's user; the same device then reads the saved
	/// master data back and logs in again.</summary>
	[Collection(EngineCollection.Name)]
	public class BootTests
	{
		[Fact]
		public void NewUserReachesHomeAndLogsInAgain()
		{
			Stopwatch clock = Stopwatch.StartNew();
			Server server = new Server();
			server.Start(0);
			string device = Path.Combine(Path.GetTempPath(), "boot-test-" + Guid.NewGuid().ToString("N"));
			try
			{
				GamePlayer player = new GamePlayer(server.BaseUrl, device);
				player.Start();
				try
				{
					Assert.Equal("", player.Run("wait 3"));
					Assert.Equal("Title", player.SceneName);
					foreach (string step in GameRun.ToNameEntry) Assert.Equal("", player.Run(step));
					Assert.Contains("Title/name_popup_/input_label_:", player.Show());

					// A blank name is refused: the decide button takes no tap.
					Assert.Equal("", player.Run("text input_label_ "));
					Assert.Contains("not touchable", player.Run("tap decide_button_"));

					Assert.Equal("", player.Run("text input_label_ Tester"));
					Assert.Equal("", player.Run("tap decide_button_"));
					player.Run("wait 15");
					AssertHomeShows(player, server, "Tester");
				}
				finally
				{
					player.Stop();
				}

				// The same device again: the title reads the master data that the first start saved, as it was, and logs
				// the stored user in.
				player = new GamePlayer(server.BaseUrl, device);
				player.Start();
				try
				{
					Assert.Equal("", player.Run("wait 5"));
					Assert.True(GameSystem.instance.data_system.dictionary_data_system.is_load);
					// An enemy row: its HP, set back after its maximum, within it.
					Assert.Equal(200, Enemy().max_hp_);
					Assert.Equal(200, Enemy().hp_);
					foreach (string step in new[] { "tap start_button_", "wait 1", "tap start_button_", "wait 15" })
					{
						Assert.Equal("", player.Run(step));
					}
					AssertHomeShows(player, server, "Tester");
				}
				finally
				{
					player.Stop();
				}
			}
			finally
			{
				server.Stop();
				try { Directory.Delete(device, true); } catch (IOException) { }
			}
			Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "boot took " + clock.Elapsed);
		}

		/// <summary>A newer app is required (the server's settings ask a higher version than the app's): the server's
		/// message, then the store's page of the app opens and the game goes no further.</summary>
		[Fact]
		public void NewerAppRequiredLeadsToTheStore()
		{
			using (GameRun run = new GameRun())
			{
				run.Server.State.Settings["required_app_version"] = "2.0.0";
				Assert.Equal("", run.Run("wait 3"));
				Assert.Equal("新しいバージョンのアプリが必要です。", run.Screen()["PopupNormal/message_label_"]);
				Assert.Equal("", run.Run("tap ok_button_"));
				Assert.Equal("", run.Run("wait 10"));
				Assert.Equal("https://play.google.com/store/apps/details?id=" + UnityEngine.Application.identifier,
					UnityEngine.EngineHost.LastOpenedUrl);
				Assert.Equal("Init", run.Player.SceneName);
			}
		}

		/// <summary>The master data's first enemy (master.json's enemy 60000001, 200 HP).</summary>
		private static BattleParam.CharacterParam Enemy()
		{
			return GameSystem.instance.data_system.dictionary_data_system.GetEnemyParam(60000001);
		}

		/// <summary>Home, with the status bar showing the server's record of the user.</summary>
		private static void AssertHomeShows(GamePlayer player, Server server, string name)
		{
			Assert.Equal("Home", player.SceneName);
			JsonObject user = GameRun.PlayerUser(server);
			Assert.NotNull(user);
			JsonObject info = Json.Obj(user, "user_info");
			Assert.Equal(name, Json.Str(info, "name"));
			Dictionary<string, string> screen = GameRun.Labels(player.Show());
			Assert.Equal(name, screen["StatusBar/player_name_"]);
			Assert.Equal(Json.Int(info, "level").ToString(), screen["StatusBar/rank_text_"]);
		}

	}
}
