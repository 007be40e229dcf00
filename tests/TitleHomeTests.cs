using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using Xunit;

namespace Tests
{
	/// <summary>The Title extras, Home, Options, save data and debug jobs, driven through the player as a user would.</summary>
	[Collection(EngineCollection.Name)]
	public class TitleHomeTests
	{
		// ---- Title ----

		/// <summary>Inheritance by code: the code registered from the Home menu on one device, entered on the title of a
		/// new device, brings the same user back (no new user is made).</summary>
		[Fact]
		public void InheritanceCodeBringsTheUserBackOnAnotherDevice()
		{
			using (GameRun run = GameRun.ToHome("Keeper"))
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap inheritance_button_", "wait 2", "tap _button_inherit",
					"wait 1", "text account Keeper42", "wait 2");
				Assert.Contains("Common inherit entry end", run.Player.LabelTexts());
				Steps(run.Player, "tap ok_button_", "wait 1");
				JsonObject user = PlayerUser(run.Server, "Keeper");
				Assert.False(string.IsNullOrEmpty(Json.Str(user, "access_token")));
				int users = run.Server.State.Users.Count;

				GamePlayer other = OtherDevice(run);
				try
				{
					Steps(other, "wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 1");
					Assert.Contains("Common inherit confirm", other.LabelTexts());
					Steps(other, "tap no_button_", "wait 1", "text account Keeper42", "wait 3");
					Assert.Contains("Common inherit end", other.LabelTexts());
					Steps(other, "tap ok_button_", "wait 15");
					Assert.Equal("Home", other.SceneName);
					Assert.Equal("Keeper", GameRun.Labels(other.Show())["StatusBar/player_name_"]);
					Assert.Equal(users, run.Server.State.Users.Count);
				}
				finally
				{
					other.Stop();
				}
			}
		}

		/// <summary>A code nobody registered is refused: the title stays, with the server's message, and no user is made;
		/// the account service refuses a malformed code on its page and a used authorization code.</summary>
		[Fact]
		public void InheritanceWithAnUnknownCodeIsRefused()
		{
			using (GameRun run = new GameRun())
			{
				int users = run.Server.State.Users.Count;
				Steps(run.Player, "wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 1", "tap no_button_", "wait 1",
					"text account ab", "wait 1");
				// Too short: the page asks again (its field opens the keyboard once more).
				Assert.NotNull(UnityEngine.EngineHost.OpenKeyboard);
				Steps(run.Player, "text account Nobody99", "wait 3");
				Assert.Contains("引き継ぎ情報が見つかりません。", run.Player.LabelTexts());
				Steps(run.Player, "tap ok_button_", "wait 2");
				Assert.Equal("Title", run.Player.SceneName);
				Assert.Equal(users, run.Server.State.Users.Count);
				Assert.Equal(string.Empty, GameSystem.instance.data_system.user_param.auth_id);
			}
		}

		/// <summary>The title's support popup: help, news and legal each open the web view on the server's page, which
		/// shows its text until it is closed.</summary>
		[Fact]
		public void SupportPagesShowTheirText()
		{
			using (GameRun run = new GameRun())
			{
				Steps(run.Player, "wait 5", "tap start_button_", "wait 1", "tap support_button_", "wait 1");
				foreach (string page in new[] { "help", "information", "legal" })
				{
					Steps(run.Player, "tap " + (page == "information" ? "news" : page) + "_button_", "wait 1");
					string text = Json.Str(run.Server.State.File("webview"), "resource/webview/ja/" + page + "/list");
					Assert.NotEmpty(text);
					Assert.Equal(text.Replace("\n", "\\n"), run.Screen()["web_view_/web_view_obj_"]);
					Steps(run.Player, "tap web_view_close_button_", "wait 1");
					Assert.False(run.Screen().ContainsKey("web_view_/web_view_obj_"));
				}
			}
		}

		/// <summary>The full download (Home menu, other, download) fetches the resource list and its assets into the
		/// device's cache and comes back through Opening to the title; the title's cache clear empties the cache but
		/// keeps the user, and the next full download fetches what is missing again.</summary>
		[Fact]
		public void FullDownloadFillsTheCacheAndClearCacheEmptiesIt()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap other_button_", "wait 2", "tap download_button_", "wait 1",
					"tap ok_button_", "wait 1");
				Assert.Equal("Loading", run.Player.SceneName);
				Steps(run.Player, "wait 8");
				Assert.Equal("Title", run.Player.SceneName);
				Assert.NotNull(CacheFile(run, "android_c.csv"));
				Assert.NotNull(CacheFile(run, "title_full"));
				Assert.True(File.Exists(Path.Combine(run.Player.PersistentPath, "save", "Seven_Data_VersionData")));

				Steps(run.Player, "tap start_button_", "wait 1", "tap clear_cache_button_", "wait 1", "tap ok_button_", "wait 8");
				Assert.Equal("Title", run.Player.SceneName);
				Assert.Null(CacheFile(run, "android_c.csv"));
				Assert.Null(CacheFile(run, "jp_textdata"));
				Steps(run.Player, "tap start_button_", "wait 1", "tap start_button_", "wait 15");
				Assert.Equal("Tester", GameRun.Labels(run.Player.Show())["StatusBar/player_name_"]);

				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap other_button_", "wait 2", "tap download_button_", "wait 1",
					"tap ok_button_", "wait 9");
				Assert.NotNull(CacheFile(run, "jp_textdata"));
			}
		}

		/// <summary>The Other menu's store button asks the device's activity to start the store's page (logged where this
		/// machine has no browser); the menu's back buttons still lead Home.</summary>
		[Fact]
		public void OtherMenusStoreButtonStartsTheStoresActivity()
		{
			using (GameRun run = GameRun.ToHome())
			{
				List<string> calls = new List<string>();
				Func<string, string, object[], Type, object> device = UnityEngine.EngineHost.JavaCallHandler;
				UnityEngine.EngineHost.JavaCallHandler = (c, member, args, type) => { calls.Add(member); return device(c, member, args, type); };
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap other_button_", "wait 2", "tap game_center_button_", "wait 1");
				Assert.Contains("startActivity", calls);
				Steps(run.Player, "tap back_button_", "wait 2", "tap back_button_", "wait 2");
				Assert.DoesNotContain("HomeNameBoard", run.Player.Show());
			}
		}

		// ---- Home ----

		/// <summary>A user past the tutorial logs in on a new day: a character's greeting in the room with the day's
		/// item, read on with a tap; the month's login bonus window (every day, the first received), then the home menu
		/// with the user, the gifts on the gift launcher and the bonus in the mailbox; a package icon opens its purchase
		/// window; the gift launcher leads to the mailbox scene.</summary>
		[Fact]
		public void ReturningUserGetsTheLoginBonusThenTheHomeMenu()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonObject user = PlayerUser(run.Server, "Tester");
				user["tutorial_flag"] = 100;
				int gifts = Json.Arr(user, "gifts").Count;
				Json.Arr(run.Server.State.File("shop"), "package_list")[0]["limit_time"] = 5400;
				Relogin(run, () => run.Player.Show().Contains("/LoginBonus3DADV/"));
				Steps(run.Player, "wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("おかえりなさい。\\n今日のログインボーナスです。", screen["body_/message_label_"]);
				Assert.StartsWith("Chara 0", screen["body_/name_label_"]);
				Assert.Equal("×20", screen["LoginBonusTile(Clone)/quantity_label_"]);
				Steps(run.Player, "tap MessageWindow");
				WaitFor(run.Player, () => Shows(run.Player, "1日目"), 10);
				screen = run.Screen();
				Assert.Equal("ログインボーナス", screen["LoginBonusMonthly/titleComponent"]);
				Assert.Equal("1日目", screen["LoginBonusMonthly/daysComponent"]);
				Assert.Contains("×20", run.Player.LabelTexts());
				Assert.Equal(gifts + 1, Json.Arr(user, "gifts").Count);

				WaitFor(run.Player, () => HomeState() == "HomeMain", 10);
				Steps(run.Player, "wait 1", "tap web_view_close_button_", "wait 1");
				screen = run.Screen();
				Assert.False(screen.ContainsKey("LoginBonusMonthly/daysComponent"));
				Assert.Equal("Tester", screen["StatusBar/player_name_"]);
				Assert.Equal((gifts + 1).ToString(), screen["HomeGiftIcon/batch_label_"]);
				Assert.Equal("HomeMain", HomeState());

				// A package icon of the launcher shows its time left and opens the package's purchase window.
				Assert.Equal("1 hours left", screen["count_down_/expiration_label_"]);
				Steps(run.Player, "tap PackageIcon", "wait 3");
				Assert.Contains(run.Player.Show().Split('\n'), line => line.Contains("/HomePackage/ShopPackageWindow/"));
				Steps(run.Player, "tap ShopPackageWindow/cancel_button_", "wait 2");

				Steps(run.Player, "tap HomeGiftIcon", "wait 3");
				Assert.Equal("Menu_Present", run.Player.SceneName);
			}
		}

		/// <summary>A mission left unfinished on the server is offered back at Home: declining retires it on the server
		/// and Home goes on; accepting resumes it in the Quest scene (which goes on to its battle).</summary>
		[Fact]
		public void UnfinishedMissionIsOfferedBack()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonObject user = PlayerUser(run.Server, "Tester");
				user["tutorial_flag"] = 100;
				StartQuest(run.Server, user);
				Relogin(run, () => Shows(run.Player, "Return battle text"));
				Steps(run.Player, "wait 0.5", "tap no_button_", "wait 3");
				Assert.Null(user["quest_run"]);
				// The day's greeting in the room, then the home menu.
				WaitFor(run.Player, () => run.Screen().ContainsKey("body_/message_label_"), 20);
				Steps(run.Player, "wait 2", "tap MessageWindow");
				WaitFor(run.Player, () => HomeState() == "HomeMain", 20);

				StartQuest(run.Server, user);
				Relogin(run, () => Shows(run.Player, "Return battle text"));
				Steps(run.Player, "wait 0.5", "tap ok_button_");
				WaitFor(run.Player, () => run.Player.SceneName == "Quest", 10);
				Assert.NotNull(user["quest_run"]);
			}
		}

		/// <summary>Characters the user did not have (costumes of theirs, as a draw gives them): Home's notice, then
		/// each one's introduction in the room, read on with a tap or skipped with the skip button, then the home
		/// menu; the next start introduces nobody.</summary>
		[Fact]
		public void NewCharactersAreIntroducedAtHome()
		{
			using (GameRun run = GameRun.PastTutorialToHome())
			{
				foreach (long costume in new long[] { 20003001, 20004001 }) Players.Give(run.Server.State, run.User, costume, 1);
				Relogin(run, () => Shows(run.Player, "New character text"));
				Steps(run.Player, "wait 0.5", "tap ok_button_");
				WaitFor(run.Player, () => Shows(run.Player, "はじめまして、Character 03 です。\nこれからよろしくお願いします。"), 10);
				Steps(run.Player, "wait 2", "tap MessageWindow");
				WaitFor(run.Player, () => Shows(run.Player, "はじめまして、Character 04 です。\nこれからよろしくお願いします。"), 10);
				Steps(run.Player, "wait 2", "tap LoginBonusSkipButton/button_obj_");
				WaitFor(run.Player, () => HomeState() == "HomeMain", 20);
				Assert.Equal("Tester", run.Screen()["StatusBar/player_name_"]);
				Relogin(run, () => HomeState() == "HomeMain");
			}
		}

		/// <summary>A tap on a room character (a finger on its collider, as the room camera sees it) brings it close up
		/// ("model": over the home menu, with a back button); a tap on its body, then under its chin, plays a reaction of
		/// its home event script, a line until the message window is tapped; the back button returns to the home menu,
		/// the character to the room; a second close-up does the same.</summary>
		[Fact]
		public void TappedRoomCharacterComesCloseUpReactsAndGoesBack()
		{
			using (GameRun run = GameRun.PastTutorialToHome())
			{
				UnityEngine.Transform close_up = ((HomeMain)MenuMainBase.current_scene_main).home_room_camera.adv_anchor_transform;
				Steps(run.Player, "wait 3", "tap BodyCollider#1");
				WaitFor(run.Player, () => HomeState() == "model", 5);
				HomeCharacterControl character = close_up.GetComponentInChildren<HomeCharacterControl>();
				Assert.NotNull(character);
				// Its event script loads, then it takes taps.
				Steps(run.Player, "wait 3", "tap BodyCollider#1", "wait 1");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Chara " + (character.character_id % 100).ToString("D2"), screen["body_/name_label_"]);
				Assert.Contains(screen["body_/message_label_"], new[] { "どうしたの？", "わっ、びっくりした！", "もう、いたずらしないで。" });
				Steps(run.Player, "tap MessageWindow", "wait 2", "tap ChinCollider#1", "wait 1");
				Assert.Contains(run.Screen()["body_/message_label_"], new[] { "なあに？", "くすぐったいよ。", "えへへ。" });

				Steps(run.Player, "tap MessageWindow", "wait 2", "tap BackButton", "wait 3");
				Assert.Equal("HomeMain", HomeState());
				Assert.Null(close_up.GetComponentInChildren<HomeCharacterControl>());
				Assert.Equal(ButtonState.Normal, GameSystem.instance.button_system.state);

				Steps(run.Player, "tap BodyCollider#1", "wait 6", "tap BodyCollider#1", "wait 1");
				Assert.Contains(run.Screen()["body_/message_label_"], new[] { "どうしたの？", "わっ、びっくりした！", "もう、いたずらしないで。" });
				Steps(run.Player, "tap MessageWindow", "wait 2", "tap BackButton", "wait 3");
				Assert.Equal("HomeMain", HomeState());
			}
		}

		/// <summary>A user past the tutorial clears a mission and comes back Home: a notice naming the party's character
		/// whose affection gained a rank, with its ranks, none for the other (its affection rose within its rank),
		/// closed with its ok button, then the home menu.</summary>
		[Fact]
		public void ClearedMissionsAffectionIsNoticedAtHome()
		{
			// The first character is 5 points (a mission's affection) short of rank 2.
			using (GameRun run = GameRun.PastTutorialToHome(user => Json.Find(Json.Arr(user, "characters"), "master_id", 10000001)["intimacy"] = 95))
			{
				Steps(run.Player, QuestTests.ToPrologueMissions.Concat(QuestTests.PrologueToBattle).ToArray());
				QuestTests.FightUntilOver(run);
				QuestTests.ReadStory(run);
				QuestTests.TapWhenReady(run, "CloseButton");
				QuestTests.TapWhenReady(run, "PayButton");
				Steps(run.Player, "wait 5", "tap BackButton", "wait 3", "tap BackButton", "wait 3", "tap BackButton");
				WaitFor(run.Player, () => run.Screen().ContainsKey("PresentRankUpPopup/rank_label_"), 20);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Chara 01", screen["PresentRankUpPopup/name_label_"]);
				Assert.Equal("1 → 2", screen["PresentRankUpPopup/rank_label_"]);
				// Once open, one ok closes it and no other notice follows.
				WaitFor(run.Player, () => GameSystem.instance.button_system.state == ButtonState.Popup, 5);
				Steps(run.Player, "tap PresentRankUpPopup/ok_button_");
				WaitFor(run.Player, () => HomeState() == "HomeMain", 10);
			}
		}

		// ---- Options ----

		/// <summary>The options popup of the Home menu: battle motions off, battle talk off, low image quality and a
		/// quieter BGM are saved when it closes and come back on the next start, shown on its plates.</summary>
		[Fact]
		public void OptionsAreSavedAndComeBackOnTheNextStart()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap option_button_", "wait 2", "tap battle_motion_0", "wait 0.1",
					"tap battle_talk_0", "wait 0.1", "tap image_quality_0", "wait 0.1");
				// A finger drags the BGM bar's thumb a fifth of its length to the left.
				UICamera.Drag(Find("BGMBar/slider_"), new UnityEngine.Vector2(-80f, 0f));
				Steps(run.Player, "wait 0.1", "tap option_back_button_", "wait 2");

				Relogin(run, () => HomeState() == "HomeMain");
				UserParam options = GameSystem.instance.data_system.user_param;
				Assert.True(options.skip_battle_motion);
				Assert.False(options.show_battle_talk);
				Assert.Equal(ImageQuality.Low, options.image_quality);
				Assert.Equal(30, options.bgm_volume);
				Assert.Equal(50, options.se_volume);

				Steps(run.Player, "wait 1", "tap CoordinationBuuton", "wait 3", "tap option_button_", "wait 2");
				Assert.Equal("option_button_on", Find("battle_motion_0").GetComponent<UISprite>().spriteName);
				Assert.Equal("option_button_on", Find("image_quality_0").GetComponent<UISprite>().spriteName);
				Assert.Equal("option_button_off", Find("image_quality_2").GetComponent<UISprite>().spriteName);
			}
		}

		/// <summary>The Home menu's official information popup opens with its plates spawned in its scroll, and Back closes it.</summary>
		[Fact]
		public void OfficialInformationPopupShowsItsPlatesAndCloses()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap official_info_button_", "wait 2");
				Assert.Equal("", run.Run("tap OfficialInformationPlate#" + OfficialInformationList.MAX_PLATE_NUM));
				Steps(run.Player, "tap official_back_button_", "wait 2");
				Assert.StartsWith("tap official_back_button_: no active object", run.Run("tap official_back_button_"));
			}
		}

		/// <summary>The Home menu's title button leads to the title, whose start logs the same user in again.</summary>
		[Fact]
		public void HomeMenusTitleButtonLeadsToATitleThatLogsIn()
		{
			using (GameRun run = GameRun.PastTutorialToHome())
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap title_button_", "wait 8");
				Assert.Equal("Title", run.Player.SceneName);
				Steps(run.Player, "tap start_button_", "wait 1", "tap start_button_");
				WaitFor(run.Player, () => HomeState() == "HomeMain", 20);
			}
		}

		/// <summary>The option scene (Menu_Option, from the Home menu's shortcut): the default button puts every volume
		/// back to its default, the battle production cut toggles the battle motions, and leaving saves both.</summary>
		[Fact]
		public void OptionSceneDefaultsAndProductionCut()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Steps(run.Player, "tap CoordinationBuuton", "wait 3", "tap Menu_Option", "wait 4");
				Assert.Equal("Menu_Option", run.Player.SceneName);
				UserParam options = GameSystem.instance.data_system.user_param;
				UICamera.Drag(Find("SEBar/slider_"), new UnityEngine.Vector2(200f, 0f));
				UICamera.Drag(Find("VoiceBar/slider_"), new UnityEngine.Vector2(-200f, 0f));
				Assert.Equal(100, options.se_volume);
				Assert.Equal(0, options.voice_volume);
				Steps(run.Player, "wait 0.1", "tap OptionDefaultButton", "wait 0.1");
				Assert.Equal(50, options.se_volume);
				Assert.Equal(50, options.voice_volume);

				bool skip = options.skip_battle_motion;
				Steps(run.Player, "tap OptionCutBattleProductionButton/toggle_button_", "wait 0.1");
				Assert.Equal(!skip, options.skip_battle_motion);
				Steps(run.Player, "tap OptionBackButton", "wait 6");
				Assert.Equal("Home", run.Player.SceneName);
				Relogin(run, () => HomeState() == "HomeMain");
				Assert.Equal(!skip, GameSystem.instance.data_system.user_param.skip_battle_motion);
			}
		}

		// ---- Debug ----

		/// <summary>The debug tools stay off as the code builds them: the debug input system keeps no flags and calls no
		/// callbacks (its methods are empty in this build), so neither the home's nor the battle's debug tools can be
		/// switched on, and the title never shows its debug buttons.</summary>
		[Fact]
		public void DebugToolsStayOff()
		{
			using (GameRun run = GameRun.ToHome())
			{
				DebugInputSystem debug = GameSystem.instance.debug_input_system;
				bool called = false;
				debug.SetCallBackDebugFlag("[1]AllMemoria", flag => called = true);
				debug.SetDebugFlag("[1]AllMemoria", true);
				Assert.False(debug.GetDebugFlag("[1]AllMemoria"));
				Assert.Equal("NONE", debug.GetDebugStatus("[14]Kizuna_Up"));
				Assert.False(called);
				int costumes = Json.Arr(PlayerUser(run.Server, "Tester"), "costumes").Count;

				Relogin(run, () => true);
				foreach (string hidden in new[] { "resource_data_clear_button_", "user_data_clear_button_", "resource_load_button_", "movie_play_button_" })
				{
					Assert.Contains("no active object", run.Run("tap " + hidden));
				}
				WaitFor(run.Player, () => HomeState() == "HomeMain", 20);
				Assert.Equal(costumes, Json.Arr(PlayerUser(run.Server, "Tester"), "costumes").Count);
			}
		}

		// ---- helpers ----

		private static void Steps(GamePlayer player, params string[] steps)
		{
			foreach (string step in steps)
			{
				string output = player.Run(step);
				Assert.True(output.Length == 0 || !output.StartsWith("tap ") || output.Contains("objects of that name"), step + ": " + output);
			}
		}

		/// <summary>The device is started again (same storage): the title, a tap past its intro and one to log in, then
		/// the game runs until the condition holds (at most 20 seconds of game time).</summary>
		private static void Relogin(GameRun run, Func<bool> until)
		{
			run.Player.Stop();
			run.Player.Start();
			Steps(run.Player, "wait 5", "tap start_button_", "wait 1", "tap start_button_");
			WaitFor(run.Player, until, 20);
		}

		/// <summary>Runs the game half a second at a time until the condition holds (fails after max_seconds).</summary>
		private static void WaitFor(GamePlayer player, Func<bool> condition, float max_seconds)
		{
			for (float t = 0; !condition(); t += 0.5f)
			{
				Assert.True(t < max_seconds, "still waiting after " + max_seconds + " s, scene " + player.SceneName + ", home state " + HomeState());
				player.Run("wait 0.5");
			}
		}

		private static bool Shows(GamePlayer player, string text)
		{
			return player.LabelTexts().Contains(text);
		}

		/// <summary>A second device on the same server (the first one stops: one game runs at a time).</summary>
		private static GamePlayer OtherDevice(GameRun run)
		{
			run.Player.Stop();
			GamePlayer other = new GamePlayer(run.Server.BaseUrl, Path.Combine(run.Device, "other", "persistent"));
			other.Start();
			return other;
		}

		private static JsonObject PlayerUser(Server server, string name)
		{
			return server.State.Users.Find(u => u["is_player"] != null && (bool)u["is_player"]
				&& Json.Str(Json.Obj(u, "user_info"), "name") == name);
		}

		/// <summary>The user has started the first mission it may play (the server's quest start), as if the device had
		/// stopped in its battle.</summary>
		private static void StartQuest(Server server, JsonObject user)
		{
			JsonObject mission = Json.Objects(Json.Arr(user, "opened_missions")).First();
			Call call = new Call("quest/questStart", new JsonObject
			{
				["mission_id"] = Json.Long(mission, "released_id"),
				["party"] = 1,
				["friend_data"] = "",
			}, server.State);
			call.Session = server.State.OpenSession(user, false);
			typeof(QuestHandlers).GetMethod("QuestStart", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { call });
			Assert.NotNull(user["quest_run"]);
		}

		private static string CacheFile(GameRun run, string name)
		{
			return Directory.GetFiles(Path.GetDirectoryName(run.Device), name, SearchOption.AllDirectories).FirstOrDefault(f => f.Contains("cache"));
		}

		private static UnityEngine.GameObject Find(string path)
		{
			foreach (UnityEngine.Transform t in UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform>())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				string full = t.name;
				for (UnityEngine.Transform p = t.parent; p != null; p = p.parent) full = p.name + "/" + full;
				if (("/" + full).EndsWith("/" + path)) return t.gameObject;
			}
			throw new InvalidOperationException("no active object " + path);
		}

		private static string HomeState()
		{
			HomeMain main = MenuMainBase.current_scene_main as HomeMain;
			return main == null ? null : main.menu_state_controller.current_state;
		}
	}
}
