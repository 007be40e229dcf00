using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The quest jobs driven through the player: the mission select to the quest's start, the result with the
	/// server's rewards and the next mission, the lose screen after a quest given up.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class QuestTests
	{
		/// <summary>The prologue's only mission (opened for a new user).</summary>
		public const long PrologueMission = 101000101;

		/// <summary>Home to the mission list of the prologue (story 00, chapter 01).</summary>
		public static readonly string[] ToPrologueMissions =
		{
			"tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story00", "wait 3",
		};

		/// <summary>The prologue's mission to its battle: the party, then its start button.</summary>
		public static readonly string[] PrologueToBattle = { "tap Mission01", "wait 8", "tap StartButton", "wait 10" };

		/// <summary>A new user's run, in the battle of the prologue's mission.</summary>
		public static GameRun ToBattle()
		{
			GameRun run = GameRun.ToHome();
			foreach (string step in ToPrologueMissions) run.Run(step);
			foreach (string step in PrologueToBattle) run.Run(step);
			Assert.Equal("Battle", run.Player.SceneName);
			return run;
		}

		/// <summary>Confirms the centred command (the attack, the second button: the skill's is above it) at each player turn
		/// until the battle leaves its scene.</summary>
		public static void FightUntilOver(GameRun run, int max_turns = 30)
		{
			for (int i = 0; i < max_turns && run.Player.SceneName == "Battle"; i++)
			{
				run.Run("tap Button(Clone)#2");
				run.Run("wait 3");
			}
			Assert.NotEqual("Battle", run.Player.SceneName);
		}

		/// <summary>Confirms the attack at each player turn through all of the field's battles (the quest's scene between
		/// them takes no taps) until the result.</summary>
		public static void FightUntilResult(GameRun run)
		{
			for (int i = 0; i < 120 && run.Player.SceneName != "QuestResult"; i++)
			{
				run.Run("tap Button(Clone)#2");
				run.Run("wait 3");
			}
			Assert.Equal("QuestResult", run.Player.SceneName);
		}

		/// <summary>Reads the story that follows the prologue's boss: a tap on the message window for each line.</summary>
		public static void ReadStory(GameRun run, int max_lines = 10)
		{
			run.Run("wait 2");
			for (int i = 0; i < max_lines && run.Player.SceneName == "Adventure"; i++)
			{
				run.Run("tap MessageWindow");
				run.Run("wait 1");
			}
			Assert.NotEqual("Adventure", run.Player.SceneName);
		}

		/// <summary>Waits (a second at a time, at most max_seconds) until the screen shows the label key.</summary>
		public static Dictionary<string, string> WaitForLabel(GameRun run, string key, int max_seconds = 15)
		{
			Dictionary<string, string> screen = run.Screen();
			for (int i = 0; i < max_seconds && !screen.ContainsKey(key); i++)
			{
				run.Run("wait 1");
				screen = run.Screen();
			}
			Assert.True(screen.ContainsKey(key), key + " not shown in " + run.Player.SceneName);
			return screen;
		}

		/// <summary>Taps name as soon as it takes taps (trying once a second, at most max_seconds).</summary>
		public static void TapWhenReady(GameRun run, string name, int max_seconds = 15)
		{
			for (int i = 0; i < max_seconds; i++)
			{
				if (run.Run("tap " + name) == "") return;
				run.Run("wait 1");
			}
			Assert.Fail(name + " took no tap in " + run.Player.SceneName);
		}

		/// <summary>A run whose new user (named Tester) starts past the tutorial (the server's new user template), at Home.</summary>
		public static GameRun PastTutorialToHome()
		{
			GameRun run = GameRun.PastTutorialToHome();
			Assert.False(GameSystem.instance.tutorial_system.is_newbie_tutorial);
			return run;
		}

		public static JsonObject OpenedMission(JsonObject user, long mission_id)
		{
			return Json.Find(Json.Arr(user, "opened_missions"), "released_id", mission_id);
		}

		/// <summary>An entry of the user's opened missions (status 0 open, 1 cleared).</summary>
		public static JsonObject Mission(long id, int status)
		{
			return new JsonObject { ["released_id"] = id, ["status"] = status };
		}

		[Fact]
		public void MissionSelectStartsTheQuestOnTheServer()
		{
			using (GameRun run = GameRun.ToHome())
			{
				foreach (string step in ToPrologueMissions) run.Run(step);
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("序章", screen["MissionSelectChapter/story_title_label_"]);
				Assert.Equal("旅立ちの朝", screen["Mission01/area_name_label_"]);
				Assert.Equal("3", screen["Mission01/stage_stamina_index_"]);

				// The party shows the user's party with the mission's stamina on the start button.
				run.Run("tap Mission01");
				run.Run("wait 8");
				Assert.Equal("Menu_Party", run.Player.SceneName);
				Assert.Equal("3", run.Screen()["cost_amount_/amount_label_"]);
				JsonObject user = run.User;
				int stamina = Json.Int(Players.Stamina(run.Server.State, user, 0), "current");

				run.Run("tap StartButton");
				run.Run("wait 10");
				Assert.Equal("Battle", run.Player.SceneName);
				JsonObject quest = user["quest_run"] as JsonObject;
				Assert.NotNull(quest);
				Assert.Equal(PrologueMission, Json.Long(quest, "mission_id"));
				Assert.Equal(stamina - 3, Json.Int(Players.Stamina(run.Server.State, user, 0), "current"));
				Assert.Equal("1", run.Screen()["BattlUIWaveInfo(Clone)/wave_max"]);
			}
		}

		/// <summary>The event missions: the running event's story plate (its title coloured by its gradation, its time
		/// left, the text of the boost the server gives its missions), its chapter's missions, and a start the server takes
		/// (an event's missions are open while it is listed).</summary>
		[Fact]
		public void EventMissionIsListedAndStarts()
		{
			using (GameRun run = GameRun.ToHome())
			{
				run.Server.State.File("quest")["event_story_list"][0]["chapter_list"][0]["difficulty"][0]["secsion_list"][0]["remain_time"] = 5400;
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap EventMission", "wait 3" }) run.Run(step);
				Assert.Equal("星降る夜の祭り", run.Screen()["Event0101/story_index_"]);
				Assert.Equal("1 hours left", run.Screen()["menu_count_down_/expiration_label_"]);
				Assert.Equal("素材獲得量アップ中！", run.Screen()["Event0101/boost_label_"]);
				UILabel title = UnityEngine.GameObject.Find("Event0101").transform.Find("story_index_").GetComponent<UILabel>();
				Assert.Equal(new UnityEngine.Color(1f, 200f / 255f, 80f / 255f), title.gradientBottom);
				run.Run("tap Event0101");
				run.Run("wait 3");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("星降る広場", screen["Mission01/area_name_label_"]);
				Assert.Equal("10", screen["Mission01/stage_stamina_index_"]);
				foreach (string step in PrologueToBattle) run.Run(step);
				Assert.Equal("Battle", run.Player.SceneName);
				Assert.Equal(102010101, Json.Long((JsonObject)run.User["quest_run"], "mission_id"));
			}
		}

		/// <summary>The advent missions: the advent story's plate, whose detail button opens the mission's detail page (the
		/// web view) and Back leaves the story list; its mission is played and cleared, and the symbol it drops shows the
		/// emblem windows at the result (the leader's emblem beside the new one, the new one put on, then its message)
		/// before the result's end, also for a user at the top rank.</summary>
		[Fact]
		public void AdventMissionIsPlayedAndItsSymbolDropShowsTheEmblemWindows()
		{
			using (GameRun run = GameRun.ToHome(setup: user =>
			{
				user["user_info"]["level"] = 50;
				user["user_info"]["exp"] = 48020;
				((JsonObject)Json.Arr(user, "costumes")[0])["symbol"] = new JsonArray
				{
					new JsonObject
					{
						["instance_id"] = 500, ["master_id"] = 40000001, ["level"] = 1, ["status"] = 0, ["item_type"] = 2, ["item"] = 2,
						["sub_effect"] = new JsonArray
						{
							new JsonObject { ["param_type"] = 2, ["value"] = 50, ["level"] = 1 },
							new JsonObject { ["param_type"] = 8, ["value"] = 5, ["level"] = 1 },
						},
					},
				};
			}))
			{
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap AdventMission", "wait 3" }) run.Run(step);
				Assert.Equal("荒れ野の主", run.Screen()["Advent0101/story_index_"]);
				run.Run("tap BackButton");
				run.Run("wait 3");
				Assert.DoesNotContain("Advent0101/story_index_", run.Screen().Keys);
				Assert.Equal("", run.Run("tap AdventMission"));
				run.Run("wait 3");

				Assert.Equal("", run.Run("tap mission_detail_object_"));
				run.Run("wait 1");
				Assert.Contains("mission/detail/?detail_id=1040101", GameSystem.instance.web_view_system.url_);
				Assert.StartsWith("ミッション詳細", run.Screen()["web_view_/web_view_obj_"]);
				Assert.Equal("", run.Run("tap web_view_close_button_"));
				run.Run("wait 1");
				run.Run("tap Advent0101");
				run.Run("wait 3");
				Assert.Equal("荒れ野の奥", run.Screen()["Mission01/area_name_label_"]);
				foreach (string step in PrologueToBattle) run.Run(step);
				Assert.Equal("Battle", run.Player.SceneName);
				const long advent = 104010101;
				Assert.Equal(advent, Json.Long((JsonObject)run.User["quest_run"], "mission_id"));
				FightUntilOver(run);

				TapWhenReady(run, "CloseButton");
				Dictionary<string, string> screen = WaitForLabel(run, "after/name_");
				Assert.Equal("Emblem 1", screen["after/name_"]);
				Assert.Equal("50", screen["before/param00_num_"]);
				Assert.Equal("5%", screen["before/param01_num_"]);
				TapWhenReady(run, "EmblemEntryButton");
				Assert.Equal("エンブレムを装備しました。", WaitForLabel(run, "body_/message_")["body_/message_"]);
				Assert.Equal(1, Json.Int(run.User, "symbol_equip_place"));
				TapWhenReady(run, "EmblemEnterButton");
				TapWhenReady(run, "PayButton");
				run.Run("wait 5");
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				Assert.Equal(1, Json.Int(OpenedMission(run.User, advent), "status"));
			}
		}

		[Fact]
		public void ResultShowsTheRewardsMovesTheTutorialOnAndLeadsToTheNextMission()
		{
			using (GameRun run = ToBattle())
			{
				JsonObject user = run.User;
				int coin = Json.Int(user, "coin");
				FightUntilOver(run);
				ReadStory(run);
				// The result shows what the server gave: the floor's experience and stones, the rank it reached,
				// the dropped item (once its capsule opens) and the no-death reward.
				Dictionary<string, string> screen = WaitForLabel(run, "ItemIcon/count_label_");
				Assert.Equal("QuestResult", run.Player.SceneName);
				Assert.Equal("20", screen["result_get_reward_/label_exp_"]);
				Assert.Equal("10", screen["result_get_reward_/label_stone_"]);
				Assert.Equal(Json.Int(user["user_info"], "level").ToString(), screen["result_get_reward_/label_rank_"]);
				// The rank-up adds the new rank's stamina on the client, and the server keeps the same (Home shows it).
				Assert.Equal(GameSystem.instance.data_system.user_param.stamina, Json.Int(Players.Stamina(run.Server.State, user, 0), "current"));
				Assert.Equal("5", screen["ItemIcon/count_label_"]);
				Assert.Equal("5", screen["MissionPay/label_num_"]);
				Assert.Equal(1, Json.Int(OpenedMission(user, PrologueMission), "status"));
				Assert.Equal(coin + 30, Json.Int(user, "coin"));
				Assert.Null(user["quest_run"]);
				// The prologue was the beginners' tutorial's mission: its result moves the tutorial on (the lottery).
				Assert.Equal((int)GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 1, Json.Int(user, "tutorial_flag"));
				Assert.Equal(GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 1, GameSystem.instance.tutorial_system.newbie_tutorial_flag);

				TapWhenReady(run, "CloseButton");
				TapWhenReady(run, "PayButton");
				run.Run("wait 5");

				// Back at the missions, on the chapter of the next one (the first story's first chapter).
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				screen = run.Screen();
				Assert.Equal("はじまりの森", screen["MissionSelectChapter/story_title_label_"]);
				Assert.Equal("森の入口", screen["Mission01/area_name_label_"]);
			}
		}

		/// <summary>The first chapter's last mission, 101010103, won by a new user's party with its attack alone: its clear
		/// opens the next story mission, 101010201 of chapter 森の奥, and the mission select then shows that chapter, whose
		/// second mission is still locked.</summary>
		[Fact]
		public void FirstChaptersBossIsBeatenAndItsClearOpensTheNextChapter()
		{
			using (GameRun run = GameRun.PastTutorialToHome(new_user => new_user["opened_missions"] = new JsonArray(
				Mission(PrologueMission, 1), Mission(101010101, 1), Mission(101010102, 1), Mission(101010103, 0))))
			{
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story01", "wait 3", "tap Mission03", "wait 8",
					"tap StartButton", "wait 10" }) run.Run(step);
				Assert.Equal("Battle", run.Player.SceneName);
				FightUntilResult(run);
				Assert.Equal(1, Json.Int(OpenedMission(run.User, 101010103), "status"));
				JsonObject next = OpenedMission(run.User, 101010201);
				Assert.NotNull(next);
				Assert.Equal(0, Json.Int(next, "status"));

				TapWhenReady(run, "CloseButton");
				TapWhenReady(run, "PayButton");
				run.Run("wait 5");
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("森の奥", screen["Chapter02/chapter_label_"]);
				Assert.Equal("奥へ続く道", screen["Mission01/area_name_label_"]);
				// The chapter's second mission is not open yet: its plate is locked, and a tap says so.
				Assert.Equal("", run.Run("tap Mission02"));
				Assert.Equal("No open mission condition text", WaitForLabel(run, "PopupNormal/message_label_")["PopupNormal/message_label_"]);
				Assert.Equal("Menu_Mission", run.Player.SceneName);
			}
		}

		[Fact]
		public void ProloguesStoryIsReadAfterItsBossLineByLine()
		{
			using (GameRun run = ToBattle())
			{
				FightUntilOver(run);
				Assert.Equal("Adventure", run.Player.SceneName);
				// The Lua story's lines, each with its speaker, one a tap (read once typed out).
				WaitForLabel(run, "body_/message_label_", 5);
				run.Run("wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("しるべ", screen["body_/name_label_"]);
				Assert.Equal("森の番人を退けましたね。", screen["body_/message_label_"]);
				run.Run("tap MessageWindow");
				run.Run("wait 2");
				Assert.Equal("この先に、はじまりの森があります。\\n一緒に行きましょう。", run.Screen()["body_/message_label_"]);
				run.Run("tap MessageWindow");
				run.Run("wait 3");
				// Then the quest goes on: back to its field, which ends it with the result.
				Assert.NotEqual("Adventure", run.Player.SceneName);
				WaitForLabel(run, "result_get_reward_/label_exp_");
				Assert.Equal("QuestResult", run.Player.SceneName);
			}
		}

		[Fact]
		public void GivingUpShowsTheLoseScreenWhoseRetryReturnsToTheParty()
		{
			using (GameRun run = ToBattle())
			{
				JsonObject user = run.User;
				run.Run("tap MenuButton");
				run.Run("wait 1");
				run.Run("tap RetireYesButton");
				run.Run("wait 12");
				Assert.Equal("QuestResult", run.Player.SceneName);
				Assert.Equal("0", run.Screen()["result_get_reward_/label_exp_"]);
				// A retire clears nothing.
				Assert.Equal(0, Json.Int(OpenedMission(user, PrologueMission), "status"));

				TapWhenReady(run, "CloseButton");
				run.Run("wait 5");
				Assert.Equal("Menu_Lose", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Lose title failed", screen["LoseTop/title_text_"]);
				Assert.Equal(Json.Int(Players.Stamina(run.Server.State, user, 0), "current").ToString(), screen["LoseTop/stamina_now_text_"]);

				run.Run("tap RetryButton");
				run.Run("wait 8");
				Assert.Equal("Menu_Party", run.Player.SceneName);
				Assert.Equal("3", run.Screen()["cost_amount_/amount_label_"]);
			}
		}

		/// <summary>The title's tutorial skip: the server ends the user's tutorial and the game leaves the tutorial's
		/// restrictions (a restarted device, so the title has the user).</summary>
		[Fact]
		public void TutorialIsSkippedFromTheTitle()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonObject user = run.User;
				Assert.True(Json.Int(user, "tutorial_flag") < 100);
				run.Player.Stop();
				run.Player.Start();
				run.Run("wait 5");
				run.Run("tap start_button_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap skip_tutorial_button_"));
				run.Run("wait 3");
				Assert.Equal(100, Json.Int(user, "tutorial_flag"));
				Assert.False(GameSystem.instance.tutorial_system.is_newbie_tutorial);
				Assert.Contains("no active object", run.Run("tap skip_tutorial_button_"));

				// The login hears the ended tutorial: Home, past the tutorial.
				run.Run("tap start_button_");
				for (int i = 0; i < 20 && run.Player.SceneName != "Home"; i++) run.Run("wait 1");
				Assert.Equal("Home", run.Player.SceneName);
				Assert.False(GameSystem.instance.tutorial_system.is_newbie_tutorial);
			}
		}

		/// <summary>A mission's talk between its battles (a wave of type 2): the quest's field event reads its Lua script
		/// (questevent.txt and category_0001.txt name it) and shows its lines on the quest's message window, each until
		/// tapped; then the next battle comes.</summary>
		[Fact]
		public void QuestFieldEventTalksBetweenTheBattles()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonObject user = run.User;
				Json.Arr(user, "opened_missions").Add(Mission(101010102, 0));
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story01", "wait 3",
					"tap Mission02", "wait 8", "tap StartButton", "wait 10" }) run.Run(step);
				Assert.Equal("Battle", run.Player.SceneName);
				// Each battle's gauge names its own enemy.
				Assert.StartsWith("森のスライム ", run.Screen()["HP - ENEMY0/character_name_label_"]);
				for (int i = 0; i < 30 && run.Player.SceneName == "Battle"; i++)
				{
					run.Run("tap Button(Clone)#2");
					run.Run("wait 3");
				}
				run.Run("wait 3");
				Assert.Equal("Quest", run.Player.SceneName);
				Dictionary<string, string> screen = WaitForLabel(run, "body_/message_label_");
				Assert.Equal("しるべ", screen["body_/name_label_"]);
				// The field's wave counter: the talk is the second of the floor's three waves.
				Assert.Equal("2/3", screen["UI_ctrl_/wave_label_"]);
				Assert.Equal("少し休みましょう。", screen["body_/message_label_"]);
				TapWhenReady(run, "MessageWindow");
				run.Run("wait 2");
				Assert.Equal("次の相手が近づいています。", run.Screen()["body_/message_label_"]);
				Assert.Equal("Quest", run.Player.SceneName);
				TapWhenReady(run, "MessageWindow");
				run.Run("wait 10");
				Assert.Equal("Battle", run.Player.SceneName);
				// The wave counter counts the talk among the floor's waves: the last battle is the third of three.
				screen = run.Screen();
				Assert.Equal("3", screen["BattlUIWaveInfo(Clone)/wave_now"]);
				Assert.Equal("3", screen["BattlUIWaveInfo(Clone)/wave_max"]);
				Assert.StartsWith("森のゴブリン ", screen["HP - ENEMY0/character_name_label_"]);
			}
		}

		/// <summary>The quest's field keeps its menu (QuestStartState: "メニューを常時表示"), which takes taps while the talk
		/// between the battles plays: it opens the retire popup, whose no goes back to the talk and whose yes gives the
		/// quest up (the result with nothing earned), as the battle's menu does.</summary>
		[Fact]
		public void FieldsMenuGivesTheQuestUp()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Json.Arr(run.User, "opened_missions").Add(Mission(101010102, 0));
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story01", "wait 3",
					"tap Mission02", "wait 8", "tap StartButton", "wait 10" }) run.Run(step);
				FightUntilOver(run);
				WaitForLabel(run, "body_/message_label_");
				Assert.Equal("", run.Run("tap MenuButton"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap RetireNoButton"));
				run.Run("wait 1");
				Assert.Equal("少し休みましょう。", run.Screen()["body_/message_label_"]);
				Assert.Equal("", run.Run("tap MenuButton"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap RetireYesButton"));
				WaitForLabel(run, "result_get_reward_/label_exp_");
				Assert.Equal("QuestResult", run.Player.SceneName);
				Assert.Equal("0", run.Screen()["result_get_reward_/label_exp_"]);
			}
		}

		/// <summary>The party's mission button lists the mission: its section's line and a plate per enemy, with the
		/// enemy's name and its first drop; closed, the party's start still works.</summary>
		[Fact]
		public void PartysMissionButtonListsTheMissionsEnemies()
		{
			using (GameRun run = GameRun.ToHome())
			{
				foreach (string step in ToPrologueMissions) run.Run(step);
				run.Run("tap Mission01");
				run.Run("wait 8");
				run.Run("tap MissionButton");
				run.Run("wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("旅立ちの朝", screen["DropItemLine/chapter_label_"]);
				Assert.Equal(new[] { "森のスライム" }, GameRun.Labels(run.Player.Show(), "DropItemData/enemy_name_"));
				// The drop's icon (70200001, its popup's name in the next test) sits on the plate's item part.
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<DropItemData>().transform.Find("item_back_/drop_parent").GetComponentInChildren<MenuCommonIcon>());
				run.Run("tap MissionDropWindow/CloseButton");
				run.Run("wait 2");
				Assert.DoesNotContain("DropItemData", run.Player.Show());
				run.Run("tap StartButton");
				run.Run("wait 10");
				Assert.Equal("Battle", run.Player.SceneName);
			}
		}

		/// <summary>A tap on a drop list's enemy plate opens that enemy's window, one on its drop the item's popup; each
		/// closes back to the list.</summary>
		[Fact]
		public void DropListsPlatesOpenTheEnemyAndTheItem()
		{
			using (GameRun run = GameRun.ToHome())
			{
				foreach (string step in ToPrologueMissions) run.Run(step);
				foreach (string step in new[] { "tap Mission01", "wait 8", "tap MissionButton", "wait 2", "tap DropItemData", "wait 2" }) run.Run(step);
				Assert.Equal("森のスライム", run.Screen()["EnemyInformationPopup/name_label_text_"]);
				run.Run("tap EnemyInformationPopup/CloseButton");
				run.Run("wait 2");
				Assert.DoesNotContain("EnemyInformationPopup/", run.Player.Show());
				run.Run("tap item_back_");
				run.Run("wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("強化石", screen["ItemInformationPopup/name_label_"]);
				Assert.Equal("メモリアの強化に使う石", screen["ItemInformationPopup/flavor_label_"]);
				run.Run("tap ItemInformationPopup/close_button_");
				run.Run("wait 2");
				Assert.DoesNotContain("ItemInformationPopup/", run.Player.Show());
				Assert.Contains("DropItemData/enemy_name_", run.Player.Show());
			}
		}

		/// <summary>A mission's opening story (its floor's start_adv, 101: story_main_01_01) plays before its field: the
		/// party's start leads to the story, whose end leads to the quest and its battle. There, of two enemies, a tap on
		/// the second (a finger on its collider, as the battle camera sees it) makes it the target of the attack.</summary>
		[Fact]
		public void MissionsOpeningStoryPlaysBeforeItsField()
		{
			using (GameRun run = GameRun.ToHome())
			{
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story01", "wait 3",
					"tap Mission01", "wait 8", "tap StartButton", "wait 5" }) run.Run(step);
				Assert.Equal("Adventure", run.Player.SceneName);
				Dictionary<string, string> screen = WaitForLabel(run, "body_/message_label_");
				Assert.Equal("ここから、はじまりの森です。", screen["body_/message_label_"]);
				ReadStory(run);
				run.Run("wait 8");
				Assert.Equal("Battle", run.Player.SceneName);

				BattleStateManager state = UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state;
				for (int i = 0; i < 20 && state.currentState != "PlayerAttackCommandState"; i++) run.Run("wait 0.5");
				int first = BattleTests.EnemyHp(0);
				int second = BattleTests.EnemyHp(1);
				// The skill information window waits closed (scale 0): no finger reaches it.
				Assert.Contains("no active object", run.Run("tap SkillInformationWindow(Clone)/weapon_icon_/collider_"));
				Assert.Equal("", run.Run("tap ENEMY1"));
				Assert.Equal("ENEMY1", state.action_chara_.targetCtrl.name);
				run.Run("tap Button(Clone)#2");
				run.Run("wait 3");
				Assert.Equal(first, BattleTests.EnemyHp(0));
				Assert.InRange(BattleTests.EnemyHp(1), 0, second - 1);
			}
		}
	}
}
