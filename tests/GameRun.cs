using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using Xunit;

namespace Tests
{
	/// <summary>A game run for a test: the server stand-in and the player on a fresh device; <see cref="ToHome"/>
	/// boots a new user to Home. Dispose stops both and removes the device's storage.</summary>
	public sealed class GameRun : IDisposable
	{
		/// <summary>Title to the name entry of a new user (the first tap skips the title's intro).</summary>
		public static readonly string[] ToNameEntry =
		{
			"wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 1", "tap ok_button_", "wait 1",
			"tap agree_button_", "wait 1",
		};

		public Server Server { get; private set; }
		public GamePlayer Player { get; private set; }
		public string Device { get; private set; }

		public GameRun()
		{
			Server = new Server();
			Server.Start(0);
			// The device's storage (persistent data) in a folder of its own, so the engine's temporary cache beside it
			// ("cache") is the device's own too.
			Device = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"), "persistent");
			Player = new GamePlayer(Server.BaseUrl, Device);
			Player.Start();
		}

		/// <summary>A run whose new user, named name, has reached Home; setup may change the server's new user record
		/// first.</summary>
		public static GameRun ToHome(string name = "Tester", Action<JsonObject> setup = null)
		{
			GameRun run = new GameRun();
			if (setup != null) setup(run.Server.State.File("new_user"));
			foreach (string step in ToNameEntry) run.Run(step);
			run.Run("text input_label_ " + name);
			run.Run("tap decide_button_");
			run.Run("wait 15");
			Assert.Equal("Home", run.Player.SceneName);
			return run;
		}

		/// <summary>A new user (named Tester) past the newbie tutorial who has had today's login bonus, the new user
		/// record changed by setup next, at Home.</summary>
		public static GameRun PastTutorialToHome(Action<JsonObject> setup = null)
		{
			return ToHome("Tester", new_user =>
			{
				new_user["tutorial_flag"] = 100;
				new_user["last_bonus_date"] = DateTime.Now.ToString("yyyy-MM-dd");
				if (setup != null) setup(new_user);
			});
		}

		/// <summary>The server's record of the player (the user a device created, not one of users.json).</summary>
		public static JsonObject PlayerUser(Server server)
		{
			return server.State.Users.Find(u => u["is_player"] != null && (bool)u["is_player"]);
		}

		/// <summary>The server's record of this run's player.</summary>
		public JsonObject User
		{
			get { return PlayerUser(Server); }
		}

		/// <summary>Runs one step of the player (as a line of its standard input) and returns its output.</summary>
		public string Run(string step)
		{
			return Player.Run(step);
		}

		/// <summary>The screen's labels by the end of their path (parent/name), from the show step.</summary>
		public Dictionary<string, string> Screen()
		{
			return Labels(Player.Show());
		}

		public static Dictionary<string, string> Labels(string show)
		{
			Dictionary<string, string> labels = new Dictionary<string, string>();
			foreach (string line in show.Split('\n'))
			{
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				if (colon < 0) continue;
				string[] path = line.Substring(0, colon).Split('/');
				if (path.Length < 2) continue;
				labels[path[path.Length - 2] + "/" + path[path.Length - 1]] = line.Substring(colon + 2);
			}
			return labels;
		}

		/// <summary>The texts of the labels whose path ends in path_end (parent/name), in screen order.</summary>
		public static List<string> Labels(string show, string path_end)
		{
			List<string> texts = new List<string>();
			foreach (string line in show.Split('\n'))
			{
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				if (colon > 0 && ("/" + line.Substring(0, colon)).EndsWith("/" + path_end, StringComparison.Ordinal))
				{
					texts.Add(line.Substring(colon + 2));
				}
			}
			return texts;
		}

		/// <summary>Taps the touchable object showing the label of that text (the label or its nearest parent with a
		/// collider).</summary>
		public void TapLabel(string text)
		{
			UILabel label = Array.Find(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.gameObject.activeInHierarchy && l.text == text);
			Assert.NotNull(label);
			UnityEngine.Transform t = label.transform;
			while (t != null && t.GetComponent<UnityEngine.Collider>() == null) t = t.parent;
			Assert.NotNull(t);
			Assert.True(UICamera.Tap(t.gameObject), "not touchable: " + t.name);
		}

		public void Dispose()
		{
			if (Player != null) Player.Stop();
			Server.Stop();
			try { Directory.Delete(Path.GetDirectoryName(Device), true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
