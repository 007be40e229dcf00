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
	/// clear of mission 101010202 sets it (1: the top's first visit plays its story; 2: that story seen).
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class SpeedrunTests
	{
		[Fact]
		public void TopStartsARunOnTheStrategyMap()
		{
			// Right after mission 101010202's clear (open_list[1] = 1): Home tells of the opened mode, the first visit
			// plays its story and marks it seen (updateOpenSpeedRunFlag), then the top comes.
			// The second team's costume is of rarity 2 (no passive skill yet).
			using (SpeedrunGame game = SpeedrunGame.AtHome(1, user => ((JsonObject)Json.Arr(user, "costumes")[1])["rarity"] = 2))
			{
				Assert.Contains("追憶の回廊開放", game.PopupsSeen);
				int stamina = Json.Int(game.Stamina, "current");
				game.Step("tap HomeMissionIcon", "wait 4", "tap SpeedrunMission", "wait 4");
				Assert.Equal("Adventure", game.Player.SceneName);
				Assert.Equal("ここは追憶の回廊。", game.Screen()["body_/message_label_"]);
				game.Step("tap MessageWindow", "wait 1", "tap MessageWindow", "wait 6");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
				Assert.Equal(2L, Json.ToLong(Json.Arr(game.User, "open_list")[1]));
				Dictionary<string, string> top = game.Screen();
				Assert.Equal("追憶の回廊 第一層", top["SpeedrunTopWindow/area_name_label_"]);
				Assert.Equal("3", top["SpeedrunTopWindow/area_count_label_"]);
				Assert.Equal("10", top["SpeedrunTopWindow/stamina_label_"]);
				// The area's enemies by name (the enemy_name texts of their models), then closed.
				game.Step("tap EnemyButton", "wait 2");
				Assert.Equal(new[] { "森のスライム", "森のゴブリン" }, GameRun.Labels(game.Player.Show(), "DropItemData/enemy_name_"));
				// The area's plates show no drops; a plate's tap opens its enemy's window.
				Assert.Contains("no active object", game.Player.Run("tap item_back_"));
				game.Step("tap DropItemData#2", "wait 2");
				Assert.Equal("森のゴブリン", game.Screen()["EnemyInformationPopup/name_label_text_"]);
				game.Step("tap EnemyInformationPopup/CloseButton", "wait 2", "tap MissionDropWindow/CloseButton", "wait 2");

				game.Step("tap PartyButton", "wait 6");
				Assert.Equal("Menu_Party", game.Player.SceneName);
				Assert.Equal("10", game.Screen()["cost_amount_/amount_label_"]);
				// A speedrun forms three teams: the screen shows their tabs.
				Assert.Equal(3, Array.FindAll(game.Buttons().Split(' '), name => name == "PartyTab").Length);
				game.Step("tap StartButton", "wait 8");

				Assert.Equal("Menu_Speedrun_Strategy", game.Player.SceneName);
				Dictionary<string, string> map = game.Screen();
				Assert.Equal("追憶の回廊 第一層", map["MenuStrategy/floor_text_"]);
				Assert.Contains("チーム3", game.Player.LabelTexts());
				JsonObject run = game.User["speedrun_run"] as JsonObject;
				Assert.NotNull(run);
				Assert.Equal(103010101, Json.Long(run, "mission_id"));
				Assert.Equal(stamina - 10, Json.Int(game.Stamina, "current"));
				// The teams are kept on the server (three of four slots each), the first one led by a memoria.
				JsonArray teams = Json.Arr(game.User, "speedrun_parties");
				Assert.Equal(3, teams.Count);
				Assert.NotEqual(0, Json.Long(teams[0][0], "costume"));

				// A long press on a member, then on the next team's, shows each one's own memoria skills ("Empty" only for
				// the empty plates).
				game.Step("hold StrategyCharacterIcon#1 1", "wait 2");
				string show = game.Player.Show();
				Assert.Equal("Character 01", GameRun.Labels(show)["SkillInformationWindow/name_label_text_"]);
				Assert.Equal(new[] { "Skill 1", "Passive skill 1", "Ability 1" }, GameRun.Labels(show, "skill_name_label_text_"));
				Assert.Equal(5, GameRun.Labels(show, "unlock_text_").Count);
				game.Step("tap CloseButton", "wait 2", "hold StrategyCharacterIcon#2 1", "wait 2");
				show = game.Player.Show();
				Assert.Equal("Character 02", GameRun.Labels(show)["SkillInformationWindow/name_label_text_"]);
				Assert.Equal(new[] { "Skill 1", "Ability 1" }, GameRun.Labels(show, "skill_name_label_text_"));
				Assert.Equal(6, GameRun.Labels(show, "unlock_text_").Count);
			}
		}

		[Fact]
		public void LockedUntilTheStoryOpensIt()
		{
			// A new user has not cleared mission 101010202: the plate shows why and the menu stays.
			using (GameRun run = GameRun.ToHome())
			{
				run.Run("tap HomeMissionIcon");
				run.Run("wait 4");
				Assert.Equal("", run.Run("tap SpeedrunMission"));
				run.Run("wait 2");
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("No open speedrun condition text", screen["PopupNormal/message_label_"]);
			}
		}

		[Fact]
		public void ShopBuysAnItemWithTheRunsPoints()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				game.StartRun();
				game.ClearFloor();
				JsonObject run = (JsonObject)game.User["speedrun_run"];
				int points = Json.Int(run, "point");
				Assert.True(points >= 150, "points " + points);
				// The map shows the floor reached and the run's points.
				Assert.Equal("Floor get reward 2 " + points, game.Screen()["MenuStrategy/next_point_"]);

				game.Step("tap ShopButton", "wait 2");
				Assert.Equal(points.ToString(), game.Screen()["MenuStrategyShop/now_point_"]);
				game.Step("tap ShopPlate#2", "wait 2");
				Dictionary<string, string> confirm = game.Screen();
				Assert.Equal("回廊の剣", confirm["CheckPlate/item_name_"]);
				Assert.Equal("150", confirm["MenuStrategyShopCheckWindow/need_item_count_"]);
				Assert.Equal(points.ToString(), confirm["MenuStrategyShopCheckWindow/use_item_count_"]);
				game.Step("tap OkButton", "wait 3", "tap TeamWindow#1", "wait 1", "tap OkButton", "wait 2");
				Assert.Equal("Menu_Speedrun_Strategy", game.Player.SceneName);
				Assert.Equal("Strategy", game.MenuState());
				Assert.Contains("SortieButton ", game.Buttons());

				run = (JsonObject)game.User["speedrun_run"];
				Assert.Equal(points - 150, Json.Int(run, "point"));
				Assert.NotNull(Json.Find(Json.Arr(run, "active_items"), "item_id", 71501031));

				// The app starts again: the resumed map shows the points of the floor's start, as before the purchase.
				game.Restart(false);
				game.Step("wait 6", "tap ok_button_", "wait 6");
				Assert.EndsWith(" " + points, game.Screen()["MenuStrategy/next_point_"]);
			}
		}

		[Fact]
		public void ShopCostsComeFromTheRunsPointsAndRefuseWhatTheyCannotPay()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				game.StartRun();
				// The healing charm is greyed while every member has full HP (before the first floor's enemy has hurt
				// the team).
				game.Step("tap ShopButton", "wait 2");
				Assert.Contains("not touchable", game.Player.Run("tap ShopPlate#1"));
				game.Step("tap BackButton", "wait 2");
				game.ClearFloor();
				int points = Json.Int((JsonObject)game.User["speedrun_run"], "point");
				game.Step("tap ShopButton", "wait 2");
				game.Step("tap ShopPlate#2", "wait 2", "tap OkButton", "wait 3", "tap OkButton", "wait 2",
					"tap ShopButton", "wait 2");
				Dictionary<string, string> shop = game.Screen();
				Assert.Equal((points - 150).ToString(), shop["MenuStrategyShop/now_point_"]);
				Assert.Contains("あと2個購入可能", game.Player.LabelTexts());

				// The shield costs 150 too: what is left cannot pay, so the shop says so, stays and nothing is bought; the
				// shop takes taps again.
				game.Step("tap ShopPlate#3", "wait 2", "tap OkButton", "wait 3");
				Assert.Equal("ポイントが足りません。", game.Screen()["PopupNormal/message_label_"]);
				game.Step("tap ok_button_", "wait 2");
				Assert.Equal("Shop", game.MenuState());
				JsonObject run = (JsonObject)game.User["speedrun_run"];
				Assert.Equal(points - 150, Json.Int(run, "point"));
				Assert.Null(Json.Find(Json.Arr(run, "active_items"), "item_id", 71501032));
				game.Step("tap ShopPlate#3", "wait 2");
				Assert.Equal("BuyConfirm", game.MenuState());
				game.Step("tap BackButton", "wait 2", "tap BackButton", "wait 2");
				Assert.Equal("Strategy", game.MenuState());
			}
		}

		[Fact]
		public void ShopCountsABuyDownWhenTheTeamChoiceIsLeft()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				game.StartRun();
				game.ClearFloor();
				// The sword (three a run) bought, then Back at the team choice: the shop again, one fewer left.
				game.Step("tap ShopButton", "wait 2", "tap ShopPlate#2", "wait 2", "tap OkButton", "wait 3", "tap BackButton", "wait 2");
				Assert.Equal("Shop", game.MenuState());
				Assert.Contains("あと2個購入可能", game.Player.LabelTexts());
			}
		}

		/// <summary>A retire on the second floor: the result shows the rank and exp the server keeps (the first floor's
		/// exp is not counted again), the run's points are lost; the top, then the missions.</summary>
		[Fact]
		public void RetireFromTheBattleLosesTheRun()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				int banked = game.ItemCount(Players.SpeedrunPoint);
				game.StartRun();
				game.ClearFloor();
				game.Step("tap SortieButton", "wait 10", "tap MenuButton", "wait 1", "tap RetireYesButton", "wait 12");
				Assert.Equal("SpeedrunResult", game.Player.SceneName);
				Assert.Null(game.User["speedrun_run"]);
				Dictionary<string, string> result = game.Screen();
				Assert.Equal("2F Get reward", result["result_title_ctrl_/sub_text_"]);
				JsonObject info = (JsonObject)game.User["user_info"];
				Assert.Equal(Json.Int(info, "level").ToString(), result["result_reward_/label_rank_"]);
				Assert.Equal(Json.Int(info, "exp").ToString(), result["result_reward_/label_exp_"]);
				game.UntilGuideSpeaks();
				Assert.Contains("残念だったわね。", game.Screen()["MessageWindow/message_label_"]);
				game.Step("tap MessageButton", "wait 1", "tap MessageButton", "wait 4");
				Assert.Equal("Menu_Lose", game.Player.SceneName);
				Assert.Equal("Lose button speedrun", game.Screen()["LoseTop/button_center_text_"]);
				Assert.Equal(banked, game.ItemCount(Players.SpeedrunPoint));
				game.Step("tap CenterButton", "wait 6");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
				// The missions open on their types, and the story's chapters are listed.
				game.Step("tap BackButton", "wait 6", "tap MainMission", "wait 3", "tap Story01", "wait 3");
				Assert.Equal("大樹の前", game.Screen()["Mission03/area_name_label_"]);
			}
		}

		/// <summary>The top's party and its Back, then the top's Back: the mission types.</summary>
		[Fact]
		public void TopsBackAfterItsPartyReturnsToTheMissionTypes()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				game.ToTop();
				game.Step("tap PartyButton", "wait 6", "tap back_button_", "wait 6");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
				game.Step("tap BackButton", "wait 6");
				Assert.Equal("Menu_Mission", game.Player.SceneName);
				Assert.Equal("SelectType", game.MenuState());
			}
		}

		[Fact]
		public void ComeBackBringsTheRunsPointsHome()
		{
			using (SpeedrunGame game = SpeedrunGame.AtHome())
			{
				int banked = game.ItemCount(Players.SpeedrunPoint);
				game.StartRun();
				game.ClearFloor();
				int points = Json.Int((JsonObject)game.User["speedrun_run"], "point");
				Assert.Equal("Strategy return button", game.Screen()["RetireButton/retire_text_"]);

				// No keeps the run on the map, whose buttons work again.
				game.Step("tap RetireButton", "wait 2", "tap NoButton", "wait 2");
				game.Step("tap ShopButton", "wait 2");
				Assert.Equal(points.ToString(), game.Screen()["MenuStrategyShop/now_point_"]);
				game.Step("tap BackButton", "wait 2");

				// Return: the window lists what the run has won (its points); yes brings them home.
				game.Step("tap RetireButton", "wait 2");
				Assert.Equal("Return window", game.Screen()["ReturnWindow/title_label_"]);
				Assert.Contains(points.ToString(), game.Player.LabelTexts());
				game.Step("tap YesButton", "wait 8");
				Assert.Equal("SpeedrunResult", game.Player.SceneName);
				Assert.Null(game.User["speedrun_run"]);
				Assert.Equal(banked + points, game.ItemCount(Players.SpeedrunPoint));
				game.Step("tap PushButton", "wait 4", "tap MessageButton", "wait 1", "tap MessageButton", "wait 6");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
			}
		}

		/// <summary>Three floors: the first's result, the team's HP kept between floors and through a resume at
		/// Home, the dungeon's result at the last.</summary>
		[Fact]
		public void FloorAndDungeonResults()
		{
			// The memorias at level 20: the first team strong enough for the three floors' enemies, their turns taken,
			// without a heal.
			using (SpeedrunGame game = SpeedrunGame.AtHome(2, user =>
			{
				foreach (string kind in new[] { "costumes", "weapons" })
				{
					foreach (JsonObject memoria in Json.Objects(Json.Arr(user, kind))) memoria["level"] = 20;
				}
			}))
			{
				int banked = game.ItemCount(Players.SpeedrunPoint);
				game.StartRun();

				// A floor's result: its points and bonuses as the server counted them, the next floor's map.
				game.Step("tap SortieButton", "wait 10");
				game.Fight();
				game.Step("wait 8");
				Dictionary<string, string> floor = game.Screen();
				JsonObject run = (JsonObject)game.User["speedrun_run"];
				int floor_total = Json.Int(run, "floor_point");
				Assert.Equal("1F Get reward", floor["result_title_ctrl_/sub_text_"]);
				Assert.Equal("100", floor["floor_clear_reward_/label_num_"]);
				Assert.Equal(floor_total.ToString(), floor["total_point_/label_num_"]);
				game.FloorResultToMap();
				Assert.Equal(103010102, Json.Long(run, "mission_id"));

				game.ClearFloor();
				int points = Json.Int((JsonObject)game.User["speedrun_run"], "point");

				// The second floor's goblin hurt the first team: the map keeps the HP it ended with, and so does the
				// server (updateSpeedrun). The app starts again: Home offers the run (returnSpeedrun) and the map
				// comes back on floor 3 with the teams' HP as they were, not refilled.
				List<int> hp = game.TeamHp(0);
				Assert.True(hp[0] < game.TeamMaxHp(0)[0], "hp " + hp[0]);
				Assert.Contains("[[" + string.Join(",", hp) + "]", Json.Str((JsonObject)game.User["speedrun_run"], "remain_hp"));
				game.Restart(false);
				game.Step("wait 6");
				Assert.Equal("Return battle", game.Screen()["PopupSelect/header_label_"]);
				game.Step("tap ok_button_", "wait 6");
				Assert.Equal("Menu_Speedrun_Strategy", game.Player.SceneName);
				Assert.Equal(103010103, GameSystem.instance.data_system.quest_data_system.mission_id);
				Assert.Equal(hp, game.TeamHp(0));

				game.Step("tap SortieButton", "wait 10");
				game.Fight();
				game.Step("wait 6");
				Assert.NotNull(Json.Find(Json.Arr(game.User, "items"), "master_id", 70300002));

				// The dungeon's end: the run's points (with the last floor's) come home, the reward window lists them.
				Assert.Equal("3F Get reward", game.Screen()["result_title_ctrl_/sub_text_"]);
				game.FloorResultSkips();
				points += int.Parse(game.Screen()["total_point_/label_num_"]);
				game.UntilGuideSpeaks();
				game.Step("tap MessageButton", "wait 1", "tap MessageButton", "wait 3");
				Dictionary<string, string> reward = game.Screen();
				Assert.Equal("獲得報酬", reward["ReturnWindow/title_label_"]);
				Assert.Contains(points.ToString(), game.Player.LabelTexts());
				Assert.Null(game.User["speedrun_run"]);
				Assert.Equal(banked + points, game.ItemCount(Players.SpeedrunPoint));
				game.Step("tap OkButton", "wait 5");
				Assert.Equal("Menu_Speedrun_Top", game.Player.SceneName);
				// The area is cleared now (0: safe).
				Assert.Equal(0, GameSystem.instance.data_system.speedrun_system.area_data_list[0].status);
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

		/// <summary>The headers of the popups Home showed on the way to its menu.</summary>
		public List<string> PopupsSeen { get; } = new List<string>();

		/// <summary>The player's server record.</summary>
		public JsonObject User
		{
			get { return GameRun.PlayerUser(Server); }
		}

		/// <summary>The record's stamina (stamina_list entry 0).</summary>
		public JsonObject Stamina
		{
			get { return (JsonObject)Json.Arr(User, "stamina_list")[0]; }
		}

		/// <summary>A new user who has then played past the tutorial and opened the speedrun (open_list[1] =
		/// open_status), its record changed by change next, logs in again and reaches the home menu, past its popups.</summary>
		public static SpeedrunGame AtHome(int open_status = 2, Action<JsonObject> change = null)
		{
			SpeedrunGame game = new SpeedrunGame();
			foreach (string step in GameRun.ToNameEntry) game.Step(step);
			game.Step("text input_label_ Tester", "tap decide_button_", "wait 15");
			Assert.Equal("Home", game.Player.SceneName);
			game.User["tutorial_flag"] = 100;
			Json.Arr(game.User, "open_list")[1] = open_status;
			if (change != null) change(game.User);
			game.Restart();
			return game;
		}

		/// <summary>The app starts again on the same device: the title logs the user in; to_menu: Home's greeting and
		/// popups are passed up to its menu.</summary>
		public void Restart(bool to_menu = true)
		{
			Player.Stop();
			Player = new GamePlayer(Server.BaseUrl, Device);
			Player.Start();
			Step("wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 6");
			for (int i = 0; to_menu && i < 30 && !AtHomeMenu(); i++)
			{
				string header;
				if (Screen().TryGetValue("PopupNormal/header_label_", out header) && !PopupsSeen.Contains(header)) PopupsSeen.Add(header);
				foreach (string popup in new[] { "LoginBonusMonthly", "ok_button_", "web_view_close_button_", "MessageWindow" })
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

		/// <summary>Fights the battle (the centred command at each turn) until it leaves the battle scene.</summary>
		public void Fight()
		{
			for (int i = 0; i < 40 && (Player.SceneName == "Battle" || Player.SceneName == "Quest"); i++)
			{
				Player.Run("tap Button(Clone)#2");
				Player.Run("wait 3");
			}
			Assert.Equal("SpeedrunResult", Player.SceneName);
		}

		/// <summary>The floor result's two skips: the counters stop, then the screen goes on to the rewards.</summary>
		public void FloorResultSkips()
		{
			Step("tap floor_result_ctrl_/body_/result_skip_", "wait 1", "tap floor_result_ctrl_/body_/result_skip_", "wait 3");
		}

		/// <summary>From a floor's result to the next floor's map: the skips, then the rewards' close until it leaves.</summary>
		public void FloorResultToMap()
		{
			FloorResultSkips();
			for (int i = 0; i < 15 && Player.SceneName == "SpeedrunResult"; i++)
			{
				Player.Run("tap PushButton");
				Player.Run("wait 1");
			}
			Step("wait 2");
			Assert.Equal("Menu_Speedrun_Strategy", Player.SceneName);
		}

		/// <summary>The map's sortie, the floor's battle won, its result: the next floor's map.</summary>
		public void ClearFloor()
		{
			Step("tap SortieButton", "wait 10");
			Fight();
			Step("wait 6");
			FloorResultToMap();
		}

		/// <summary>Closes the rewards (each a tap when they wait for it) until the guide speaks.</summary>
		public void UntilGuideSpeaks()
		{
			for (int i = 0; i < 15 && !Player.Show().Contains("MessageWindow/message_label_"); i++)
			{
				Player.Run("tap PushButton");
				Player.Run("wait 1");
			}
			Assert.Contains("MessageWindow/message_label_", Player.Show());
		}

		/// <summary>The menu state of the current menu scene.</summary>
		public string MenuState()
		{
			MenuMainBase main = MenuMainBase.current_scene_main;
			return main == null || main.state_manager_ == null ? string.Empty : main.state_manager_.main_state_controller.current_state;
		}

		/// <summary>The names of the active objects that take a tap now (an enabled collider).</summary>
		public string Buttons()
		{
			System.Text.StringBuilder names = new System.Text.StringBuilder();
			foreach (UnityEngine.BoxCollider collider in UnityEngine.Object.FindObjectsOfType<UnityEngine.BoxCollider>())
			{
				if (collider.enabled && collider.gameObject.activeInHierarchy) names.Append(collider.gameObject.name).Append(' ');
			}
			return names.ToString();
		}

		/// <summary>The HP of a team's members in the game's battle data (what the map shows).</summary>
		public List<int> TeamHp(int team)
		{
			List<int> hp = new List<int>();
			foreach (BattleParam.CharacterParam member in GameSystem.instance.data_system.battle_data_system.GetPartyData(team).param_list) hp.Add(member.hp_);
			return hp;
		}

		public List<int> TeamMaxHp(int team)
		{
			List<int> hp = new List<int>();
			foreach (BattleParam.CharacterParam member in GameSystem.instance.data_system.battle_data_system.GetPartyData(team).param_list) hp.Add(member.max_hp_);
			return hp;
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
