using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace Tests
{
	/// <summary>The arena (PvP and bosses) driven through the player: its top, the rivals and a rival's party,
	/// the ranking, the defence records, the rewards, the boss list; then the rules of ArenaSystem and of the
	/// rivals' search.</summary>
	[Collection(EngineCollection.Name)]
	public class ArenaTests
	{
		// ---- the runs ----

		/// <summary>
		/// A new user who has cleared the main story's first three missions: clearing 101010103 opens the arena
		/// (the server's open_list[0], quest.json content_unlocks) and its first boss; past the newbie tutorial
		/// and with today's login bonus taken. change may set more of the server's new-user record first.
		/// </summary>
		public static GameRun ToArenaHome(Action<JsonObject> change = null)
		{
			GameRun run = GameRun.PastTutorialToHome(template =>
			{
				template["open_list"] = new JsonArray(1, 0, 0);
				template["opened_missions"] = new JsonArray(
					QuestTests.Mission(101010101, 1), QuestTests.Mission(101010102, 1), QuestTests.Mission(101010103, 1), QuestTests.Mission(101010104, 0));
				if (change != null) change(template);
			});
			// Home tells of the newly opened arena first.
			Assert.Contains("アリーナが開放されました", run.Player.Show());
			Assert.Equal("", run.Run("tap ok_button_"));
			run.Run("wait 2");
			return run;
		}

		/// <summary>Home's arena button, to the arena's top.</summary>
		private static void EnterArena(GameRun run)
		{
			Assert.Equal("", run.Run("tap HomeArenaIcon"));
			run.Run("wait 5");
			Assert.Equal("Menu_Arena", run.Player.SceneName);
			Assert.Equal("TopMain", MenuState());
		}

		/// <summary>A tap and the time the screen takes (its server call, its popup).</summary>
		private static void Tap(GameRun run, string name, float seconds = 2f)
		{
			string output = run.Run("tap " + name);
			Assert.True(output.Length == 0 || output.Contains("objects of that name"), output);
			run.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		private static string MenuState()
		{
			return MenuMainBase.current_scene_main.state_manager_.main_state_controller.current_state;
		}

		/// <summary>The texts of the labels whose path ends so (each plate of a list), in screen order.</summary>
		private static List<string> All(GameRun run, string path_end)
		{
			List<string> values = new List<string>();
			foreach (string line in run.Player.Show().Split('\n'))
			{
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				if (colon > 0 && line.Substring(0, colon).EndsWith("/" + path_end, StringComparison.Ordinal))
				{
					values.Add(line.Substring(colon + 2));
				}
			}
			return values;
		}

		private static JsonObject User(GameRun run, string name)
		{
			return run.Server.State.Users.Find(u => Json.Str(u["user_info"], "name") == name);
		}

		private static ArenaSystem Arena { get { return GameSystem.instance.data_system.arena_system; } }

		// ---- the jobs ----

		[Fact]
		public void ArenaStaysLockedUntilItsMissionIsCleared()
		{
			using (GameRun run = GameRun.ToHome())
			{
				Assert.Equal("", run.Run("tap HomeArenaIcon"));
				run.Run("wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Menu arena open condition", screen["PopupNormal/message_label_"]);
				Assert.Equal("Home", run.Player.SceneName);
			}
		}

		[Fact]
		public void TopShowsTheServersStandingAndPvpListsTheNearestRivals()
		{
			using (GameRun run = ToArenaHome(user => Json.Obj(user, "arena")["battle_score"] = 1250))
			{
				EnterArena(run);
				Dictionary<string, string> top = run.Screen();
				Assert.Equal("Arena title top", top["NameBoard/name_text_"]);
				Assert.Equal("1250", top["status_/score_label_"]);
				// Two users score higher than 1249: カナデ (1600) and ミナト, who ties at 1250, share place 2.
				Assert.Equal("2", top["status_/ranking_label_"]);
				Assert.Equal("シルバー", top["status_/title_label_"]);
				Assert.Equal("5", top["battle_point_/text_bp_now"]);

				Tap(run, "Pvp", 3f);
				Assert.Equal("PvpMain", MenuState());
				// The three users nearest by score, nearest first, each plate showing the medals a win
				// brings at the player's title (rank 2 from 1200 points: 15).
				Assert.Equal(new[] { "ミナト", "ツバサ", "ユズ" }, All(run, "ArenaPvpEnemyPlate/name_"));
				Assert.Equal(new[] { "1250", "1100", "980" }, All(run, "ArenaPvpEnemyPlate/score_"));
				Assert.Equal(new[] { "15", "15", "15" }, All(run, "ArenaPvpEnemyPlate/prize_point_"));
				Assert.Equal("Arena mydata combo 0", run.Screen()["ArenaPvp/combo_win_text"]);
				Assert.Equal(3, Json.Arr(Json.Obj(run.User, "arena"), "match_list").Count);

				// Back: the top again.
				Tap(run, "back_button_", 3f);
				Assert.Equal("TopMain", MenuState());
			}
		}

		[Fact]
		public void RivalDetailShowsTheDefencePartyTheServerHolds()
		{
			using (GameRun run = ToArenaHome())
			{
				EnterArena(run);
				Tap(run, "Pvp", 3f);
				string rival = All(run, "ArenaPvpEnemyPlate/name_")[0];
				Tap(run, "detail_button_", 2f);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Arena pvp detail name " + rival, screen["ArenaPvpNewDetailWindow/title_text_"]);
				// One plate per member of the rival's defence party, with the member's figures.
				JsonObject other = User(run, rival);
				int members = 0;
				foreach (JsonObject unit in Json.Objects(Json.Arr(other, "arena_defense_party"))) if (Json.Long(unit, "costume") != 0) members++;
				Assert.Equal(members, All(run, "ArenaPvpNewDetailSoloPlate/hp_text_").Count);
				Assert.All(All(run, "ArenaPvpNewDetailSoloPlate/hp_text_"), hp => Assert.True(int.Parse(hp) > 0));
				Assert.Equal(members, Arena.select_enemy_party.Count);

				// A member's detail: its costume's window, then (that one closed) its weapon's, each with its skills and
				// its figures, which together are the plate's.
				int plate_hp = int.Parse(All(run, "ArenaPvpNewDetailSoloPlate/hp_text_")[0]);
				Tap(run, "ArenaPvpNewDetailSoloPlate/detail_button_", 3f);
				int costume_hp = int.Parse(Assert.Single(All(run, "CostumeWindow/EquipDetailWindow/hp_text_")));
				Assert.NotEmpty(All(run, "SkillPlate(Clone)/skill_enpty/skill_name_label_text_"));
				Tap(run, "CostumeWindow/EquipDetailWindow/detail_back_button_", 3f);
				Assert.Empty(All(run, "CostumeWindow/EquipDetailWindow/hp_text_"));
				Assert.Equal(plate_hp, costume_hp + int.Parse(Assert.Single(All(run, "WeaponWindow/EquipDetailWindow/hp_text_"))));
				Assert.NotEmpty(All(run, "SkillPlate(Clone)/skill_enpty/skill_name_label_text_"));
				Tap(run, "WeaponWindow/EquipDetailWindow/detail_back_button_", 3f);
				Assert.Empty(All(run, "WeaponWindow/EquipDetailWindow/hp_text_"));

				// Closing the window leaves the list as it was.
				Tap(run, "ArenaPvpNewDetailWindow/close_button_", 2f);
				Assert.Empty(All(run, "ArenaPvpNewDetailWindow/title_text_"));
				Assert.Equal(3, All(run, "ArenaPvpEnemyPlate/name_").Count);
				Assert.Equal("PvpMain", MenuState());
			}
		}

		[Fact]
		public void RankingStartsAtTheOwnPlaceAndSearchesFromTheTop()
		{
			using (GameRun run = ToArenaHome())
			{
				EnterArena(run);
				Tap(run, "Ranking", 3f);
				Assert.Equal("RankingMain", MenuState());
				// From the player's own place (4th: 1600, 1250, 1100 score higher).
				List<string> ranks = All(run, "ArenaRankingPlate/rank_text_");
				List<string> names = All(run, "ArenaRankingPlate/name_text_");
				Assert.Equal(4, Arena.self_data.rank);
				Assert.Equal("Arena rank 4", ranks[0]);
				Assert.Contains("Tester", names);
				Assert.Equal(Arena.ranking_list.Count, names.Count);

				// Search: the top of the ranking, a page of the server's users (a page needs more than five rows).
				Tap(run, "search_button_", 2f);
				Assert.Equal("RankingSearch", MenuState());
				Tap(run, "sort_button_02", 3f);
				Assert.Equal("RankingMain", MenuState());
				ranks = All(run, "ArenaRankingPlate/rank_text_");
				Assert.Equal("Arena rank 1", ranks[0]);
				Assert.Equal(run.Server.State.Users.Count, ranks.Count);
				Assert.Equal(new[] { "1600", "1250", "1100" }, All(run, "ArenaRankingPlate/score_text_").GetRange(0, 3));
				Assert.Equal("Arena rank 1", run.Screen()["ArenaRanking/search_text_"]);
			}
		}

		[Fact]
		public void DefenceRecordsShowTheAttacksAndTakeARevenge()
		{
			using (GameRun run = ToArenaHome(user =>
			{
				JsonArray records = Json.Arr(Json.Obj(user, "arena"), "defense_records");
				records.Add(Record(1, "ミナト", 12, 0, 15, 0));
				records.Add(Record(2, "ツバサ", 8, 1, 30, 1));
			}))
			{
				// The attackers' ids on this server.
				foreach (JsonObject record in Json.Objects(Json.Arr(Json.Obj(run.User, "arena"), "defense_records")))
				{
					record["user_id"] = Json.Long(User(run, Json.Str(record, "user_name")), "user_id");
				}
				EnterArena(run);
				Tap(run, "Defense", 3f);
				Assert.Equal("DefenseMain", MenuState());
				Assert.Equal(new[] { "ミナト", "ツバサ" }, All(run, "ArenaRecordPlate/name_text_"));
				Assert.Equal(new[] { "12", "8" }, All(run, "ArenaRecordPlate/rank_text_"));
				// The first attack failed (the defence held), the second was avenged and won.
				Assert.Equal(new[] { "Arena record def ok", "Arena record revenge ok" }, All(run, "ArenaRecordPlate/result_text_"));
				Assert.Equal(new[] { "リベンジ\\n成功" }, All(run, "button_clear_obj_/button_clear_text_"));
				Assert.Equal(new[] { "-1" }, All(run, "button_normal_obj_/cost_text_"));

				// The attacker's party, from the server.
				Tap(run, "ArenaRecordPlate/detail_button_", 2f);
				Assert.Equal("Arena pvp detail name ミナト", run.Screen()["ArenaPvpNewDetailWindow/title_text_"]);
				Tap(run, "ArenaPvpNewDetailWindow/close_button_", 2f);

				// Revenge on the first attacker, given up: the record is marked a lost revenge (revenge_flag 2), and
				// the arena opens on the records again.
				Tap(run, "button_normal_obj_", 5f);
				Assert.True(Arena.revenge);
				FightAndGiveUp(run);
				Assert.Equal("ArenaResult", run.Player.SceneName);
				Assert.Equal("ミナト", run.Screen()["ArenaResultPvpInfoPlate/enemy_name_text_"]);
				JsonObject avenged = Json.Find(Json.Arr(Json.Obj(run.User, "arena"), "defense_records"), "defense_record_id", 1);
				Assert.Equal(2, Json.Int(avenged, "revenge_flag"));
				Assert.Equal(985, Json.Int(Json.Obj(run.User, "arena"), "battle_score"));
				Tap(run, "NextButton", 6f);
				Tap(run, "CenterButton", 8f);
				Assert.Equal("DefenseMain", MenuState());
				Assert.Equal("Arena record revenge ng", All(run, "ArenaRecordPlate/result_text_")[0]);
				Assert.Equal(new[] { "リベンジ\\n失敗", "リベンジ\\n成功" }, All(run, "button_clear_obj_/button_clear_text_"));
			}
		}

		private static JsonObject Record(long id, string name, int level, int result, int score, int revenge)
		{
			return new JsonObject
			{
				["defense_record_id"] = id, ["user_id"] = 0, ["user_name"] = name, ["user_lv"] = level,
				["battle_medal"] = 10, ["battle_score"] = score, ["battle_title"] = 1,
				["costume_id"] = 20002002, ["costume_lv"] = 30, ["costume_rarity"] = 4,
				["weapon_id"] = 31050105, ["weapon_lv"] = 30, ["weapon_rarity"] = 4,
				["defense_result"] = result, ["revenge_flag"] = revenge,
			};
		}

		[Fact]
		public void RewardsListTheBandsOfPlaces()
		{
			using (GameRun run = ToArenaHome())
			{
				EnterArena(run);
				Tap(run, "Reward", 3f);
				Assert.Equal("RewardMain", MenuState());
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("1000", screen["ArenaReward/score_text_"]);
				Assert.Equal("4", screen["ArenaReward/ranking_text_"]);
				Assert.Equal(new[] { "Arena rank 1", "Arena reward border 2 3", "Arena reward border 4 100" },
					All(run, "ArenaRewardPlate/rank_border_text_"));
				Assert.Equal(new[] { "×300", "×200", "×50" }, All(run, "ArenaRewardPlate/reward_main_number_text_"));
				Assert.Equal(new[] { "バトルメダル", "バトルメダル", "バトルメダル" }, All(run, "ArenaRewardPlate/reward_sub_name_text_"));

				// Back to the top: the screen's back key handler is gone with it.
				int back_keys = GameSystem.instance.button_system.back_key.stack_count;
				Tap(run, "back_button_", 2f);
				Assert.Equal("TopMain", MenuState());
				Assert.Equal(back_keys, GameSystem.instance.button_system.back_key.stack_count);
			}
		}

		[Fact]
		public void BossListOpensTheBossOfTheClearedMissionForAFight()
		{
			using (GameRun run = ToArenaHome())
			{
				EnterArena(run);
				Tap(run, "Boss", 3f);
				Assert.Equal("BossMain", MenuState());
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("+20", screen["ArenaBossPlate/gem_"]);
				Assert.Equal("+50", screen["ArenaBossPlate/medal_"]);
				Assert.Equal("-", screen["ArenaBossPlate/time_"]);
				Assert.Equal("アリーナの主 Lv.10", screen["ArenaBossPlate/name_"]);
				// An open boss: no unlock help.
				Assert.DoesNotContain("Arena boss unlock help 01", screen.Values);
				ArenaBossData boss = Assert.Single(Arena.boss_list);
				Assert.False(boss.lock_);
				Assert.False(boss.defeat_);

				// The challenge: the boss fight's party screen.
				Tap(run, "ArenaBossPlate/button_obj_", 4f);
				Assert.Equal("Menu_Party", run.Player.SceneName);
				Assert.Equal(1, Arena.boss_battle_id);
				Assert.Equal(ArenaSystem.ENEMY_TYPE.kBOSS, Arena.Enemy_Type);
				Assert.Equal(BattleDataSystem.BATTLE_TYPE.ARENA, GameSystem.instance.data_system.battle_data_system.battle_type);
			}
		}

		[Fact]
		public void DefencePartyIsSavedFromTheTop()
		{
			using (GameRun run = ToArenaHome(user =>
			{
				// Only the first member defends.
				JsonArray party = Json.Arr(user, "arena_defense_party");
				party[1] = new JsonObject { ["costume"] = 0, ["weapon"] = 0 };
			}))
			{
				EnterArena(run);
				Tap(run, "DefenseParty", 6f);
				Assert.Equal("Menu_Party", run.Player.SceneName);
				Assert.Equal("Arena defence", run.Screen()["PartyMain/name_text_"]);
				Assert.True(GameSystem.instance.data_system.arena_system.defense_team);
				// Meanwhile the server's record changes (as from another device); saving sends the party shown.
				Json.Arr(run.User, "arena_defense_party")[0] = new JsonObject { ["costume"] = 2, ["weapon"] = 4 };
				Tap(run, "StartArenaDefence", 8f);
				Assert.Equal("Menu_Arena", run.Player.SceneName);
				Assert.Equal("TopMain", MenuState());
				JsonArray saved = Json.Arr(run.User, "arena_defense_party");
				Assert.Equal(1L, Json.Long((JsonObject)saved[0], "costume"));
				Assert.Equal(3L, Json.Long((JsonObject)saved[0], "weapon"));
				Assert.Equal(0L, Json.Long((JsonObject)saved[1], "costume"));
				Assert.Equal(2L, Json.Long((JsonObject)Json.Arr(run.User, "arena_attack_party")[1], "costume"));
				Assert.False(GameSystem.instance.data_system.arena_system.defense_team);
			}
		}

		/// <summary>From the party screen's start to the battle, where the fight is given up (the battle menu's retire).</summary>
		private static Dictionary<string, string> FightAndGiveUp(GameRun run)
		{
			Assert.Equal("Menu_Party", run.Player.SceneName);
			Tap(run, "StartButton", 12f);
			Assert.Equal("Battle", run.Player.SceneName);
			Dictionary<string, string> battle = run.Screen();
			Tap(run, "MenuButton", 2f);
			Tap(run, "RetireYesButton", 8f);
			return battle;
		}

		[Fact]
		public void FightWonRaisesTheScoreAndStartsAStreak()
		{
			// A strong party (level 90 memorias); the battle production cut on (the option a player sets).
			using (GameRun run = ToArenaHome(user =>
			{
				foreach (JsonObject memoria in Json.Objects(Json.Arr(user, "costumes"))) memoria["level"] = 90;
				foreach (JsonObject memoria in Json.Objects(Json.Arr(user, "weapons"))) memoria["level"] = 90;
			}))
			{
				GameSystem.instance.data_system.user_param.skip_battle_motion = true;
				EnterArena(run);
				Tap(run, "Pvp", 3f);
				string rival = All(run, "ArenaPvpEnemyPlate/name_")[0];
				Tap(run, "ArenaPvpEnemyPlate/button_obj_", 5f);
				Tap(run, "StartButton", 12f);
				// The fight: the first command of each turn until the battle ends.
				for (int turn = 0; turn < 40 && run.Player.SceneName == "Battle"; turn++)
				{
					run.Run("tap Button(Clone)#2");
					run.Run("wait 2");
				}
				run.Run("wait 4");

				// The result: win_score 30, the title's medals (rank 1: 10), win_stone 100.
				Assert.Equal("ArenaResult", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal(rival, screen["ArenaResultPvpInfoPlate/enemy_name_text_"]);
				Assert.Equal("+30", screen["ArenaResultPvpInfoPlate/player_add_text_"]);
				Assert.Equal("(1030)", screen["ArenaResultPvpInfoPlate/player_score_text_"]);
				Assert.Equal(new[] { "100", "10" }, All(run, "ResultPointItemPlate/number_text_"));
				JsonObject player = run.User;
				JsonObject arena = Json.Obj(player, "arena");
				Assert.Equal(1030, Json.Int(arena, "battle_score"));
				Assert.Equal(1, Json.Int(arena, "victory"));
				Assert.Equal(1, Json.Int(arena, "succession_victory"));
				Assert.Equal(10, Players.ItemCount(player, Players.Medal));
				Assert.Equal(1100, Players.ItemCount(player, Players.Stone));
				// The rival's defence fell: its record says so.
				JsonObject record = (JsonObject)Assert.Single(Json.Arr(Json.Obj(User(run, rival), "arena"), "defense_records"));
				Assert.Equal(1, Json.Int(record, "defense_result"));

				// On: back to the rivals, the beaten one cleared, a streak of one running.
				Tap(run, "NextButton", 8f);
				Assert.Equal("Menu_Arena", run.Player.SceneName);
				Assert.Equal("PvpMain", MenuState());
				Assert.True(Arena.enemy_list.Find(e => e.name_ == rival).win_);
				Assert.Equal("Arena mydata combo 1", run.Screen()["ArenaPvp/combo_win_text"]);
				Assert.Equal("10", run.Screen()["ArenaTopStatus/medal_label_"]);
			}
		}

		[Fact]
		public void FightGivenUpIsALossOnTheServerAndLeadsBackToTheRivals()
		{
			// A user at the rank table's top (50).
			using (GameRun run = ToArenaHome(user => user["user_info"]["level"] = 50))
			{
				EnterArena(run);
				Tap(run, "Pvp", 3f);
				string rival = All(run, "ArenaPvpEnemyPlate/name_")[0];
				Tap(run, "ArenaPvpEnemyPlate/button_obj_", 5f);
				// The party screen shows the rival's party too.
				Tap(run, "ArenaButton", 3f);
				Assert.Equal("Arena pvp detail name " + rival, run.Screen()["ArenaPvpNewDetailWindow/title_text_"]);
				Tap(run, "ArenaPvpNewDetailWindow/close_button_", 2f);
				FightAndGiveUp(run);

				// The result: the loss (lose_score 15 off 1000) and the rival's gain, no medals.
				Assert.Equal("ArenaResult", run.Player.SceneName);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Tester", screen["ArenaResultPvpInfoPlate/player_name_text_"]);
				Assert.Equal(rival, screen["ArenaResultPvpInfoPlate/enemy_name_text_"]);
				Assert.Equal("-15", screen["ArenaResultPvpInfoPlate/player_reduce_text_"]);
				Assert.Equal("(985)", screen["ArenaResultPvpInfoPlate/player_score_text_"]);
				Assert.Equal(new[] { "0", "0" }, All(run, "ResultPointItemPlate/number_text_"));
				// The top rank has no next one: nothing is left to it.
				Assert.Equal("50", screen["ResultExpInfoPlate/label_rank_"]);
				Assert.Equal("0", screen["ResultExpInfoPlate/label_next_"]);
				JsonObject arena = Json.Obj(run.User, "arena");
				Assert.Equal(985, Json.Int(arena, "battle_score"));
				Assert.Equal(1, Json.Int(arena, "defeat"));
				Assert.Null(arena["fight"]);
				Assert.Equal(4, Json.Int((JsonObject)Json.Arr(run.User, "stamina_list")[1], "current"));
				// The rival's defence held: it is in the rival's records.
				JsonObject other = Json.Obj(User(run, rival), "arena");
				Assert.Equal(1, Json.Int(other, "defense_victory"));
				JsonObject record = (JsonObject)Assert.Single(Json.Arr(other, "defense_records"));
				Assert.Equal("Tester", Json.Str(record, "user_name"));
				Assert.Equal(0, Json.Int(record, "defense_result"));

				// On: the lose screen, whose centre button leads back to the rivals.
				Tap(run, "NextButton", 6f);
				Assert.Equal("Menu_Lose", run.Player.SceneName);
				Assert.Equal("Lose button rival", run.Screen()["LoseTop/button_center_text_"]);
				Tap(run, "CenterButton", 8f);
				Assert.Equal("Menu_Arena", run.Player.SceneName);
				Assert.Equal("PvpMain", MenuState());
				Assert.Equal("985", run.Screen()["ArenaPvp/score_text"]);
				// The rival's score there is the one the result showed.
				Assert.Equal(screen["ArenaResultPvpInfoPlate/enemy_score_text_"], "(" + All(run, "ArenaPvpEnemyPlate/score_")[0] + ")");

				// Home: the battle points are the server's, and stay so for the next minute (their recovery is 30 minutes).
				Tap(run, "back_button_", 3f);
				Tap(run, "back_button_", 8f);
				Assert.Equal("Home", run.Player.SceneName);
				Assert.Equal("4 / 5", run.Screen()["BattlePoint/arena_text_"]);
				run.Run("wait 60");
				Assert.Equal("4 / 5", run.Screen()["BattlePoint/arena_text_"]);
			}
		}

		[Fact]
		public void BossFightGivenUpGivesNothingAndLeadsBackToTheBosses()
		{
			using (GameRun run = ToArenaHome())
			{
				EnterArena(run);
				Tap(run, "Boss", 3f);
				Tap(run, "ArenaBossPlate/button_obj_", 5f);
				Assert.Equal("アリーナの主 Boss Lv.10", FightAndGiveUp(run)["HP - ENEMY0/character_name_label_"]);

				Assert.Equal("BossArenaResult", run.Player.SceneName);
				// Stones, medals and gems: none for a lost boss fight.
				Assert.Equal(new[] { "強化石", "バトルメダル", "無償ジェム" }, All(run, "ResultPointItemPlate/title_text_"));
				Assert.Equal(new[] { "0", "0", "0" }, All(run, "ResultPointItemPlate/number_text_"));
				JsonObject arena = Json.Obj(run.User, "arena");
				Assert.Null(arena["boss_fight"]);
				Assert.Empty(Json.Obj(arena, "boss_beaten"));
				Assert.Equal(300, Players.ItemCount(run.User, Players.Gem));
				Assert.Equal(4, Json.Int((JsonObject)Json.Arr(run.User, "stamina_list")[1], "current"));

				Tap(run, "NextButton", 6f);
				Assert.Equal("Menu_Lose", run.Player.SceneName);
				Tap(run, "CenterButton", 8f);
				Assert.Equal("Menu_Arena", run.Player.SceneName);
				Assert.Equal("BossMain", MenuState());
				Assert.False(Assert.Single(Arena.boss_list).defeat_);
			}
		}

		// ---- the rules ----

		[Fact]
		public void SearchingAgainIsPaidBeforeTheFreeTimeAndDuringAStreak()
		{
			using (GameRun run = ToArenaHome(user =>
			{
				// 15 gems; a streak of 2, won just now.
				JsonArray items = Json.Arr(user, "items");
				Json.Find(items, "master_id", Players.FreeGem)["num"] = 15;
				Json.Obj(user, "arena")["succession_victory"] = 2;
				Json.Obj(user, "arena")["last_victory_time"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			}))
			{
				EnterArena(run);
				Tap(run, "Pvp", 3f);
				Assert.Equal(2, Arena.self_data.combo);
				Assert.Equal("Arena mydata combo 2", run.Screen()["ArenaPvp/combo_win_text"]);
				JsonObject arena = Json.Obj(run.User, "arena");
				string first_list = Json.Arr(arena, "match_list").ToJsonString();

				// During the streak a search is paid and keeps the streak.
				Tap(run, "reload_button_", 2f);
				Assert.Equal("PvpReloadBuff", MenuState());
				Assert.Equal("Arena reload buff", run.Screen()["PopupSelect/message_label_"]);
				Tap(run, "PopupSelect/ok_button_", 3f);
				Assert.Equal("PvpMain", MenuState());
				Assert.Equal(5, Arena.gem);
				Assert.Equal(5, Players.ItemCount(run.User, Players.Gem));
				Assert.Equal(2, Arena.self_data.combo);
				Assert.Equal(2, Json.Int(arena, "succession_victory"));

				// The streak's time runs out (ArenaMain counts it down each second): the combo ends.
				Arena.self_data.combo_time = 2;
				run.Run("wait 3");
				Assert.Equal(0, Arena.self_data.combo);
				Assert.Equal("Arena mydata combo 0", run.Screen()["ArenaPvp/combo_win_text"]);

				// Before the free time (120 s after a search) a search is paid again: 5 gems are too few.
				Assert.True(Arena.last_reload_time > 0);
				Tap(run, "reload_button_", 2f);
				Assert.Equal("PvpReloadRapid", MenuState());
				Tap(run, "PopupSelect/ok_button_", 4f);
				Assert.Equal("Menu_Shop", run.Player.SceneName);
				Assert.Equal(5, Players.ItemCount(run.User, Players.Gem));
			}
		}

		[Fact]
		public void ChallengeWithoutBattlePointsOffersTheShopInstead()
		{
			using (GameRun run = ToArenaHome(user => ((JsonObject)Json.Arr(user, "stamina_list")[1])["current"] = 0))
			{
				EnterArena(run);
				Assert.Equal("0", run.Screen()["battle_point_/text_bp_now"]);
				Tap(run, "Pvp", 3f);
				Tap(run, "ArenaPvpEnemyPlate/button_obj_", 2f);
				Assert.Equal("PvpShortage", MenuState());
				Assert.Equal("Arena ap shortage", run.Screen()["PopupSelect/message_label_"]);
				// No: back to the rivals, no fight begun.
				Tap(run, "PopupSelect/no_button_", 2f);
				Assert.Equal("PvpMain", MenuState());
				Assert.Equal(BattleDataSystem.BATTLE_TYPE.NORMAL, GameSystem.instance.data_system.battle_data_system.battle_type);
				// Yes, without paid gems: the shop.
				Tap(run, "ArenaPvpEnemyPlate/button_obj_", 2f);
				Tap(run, "PopupSelect/ok_button_", 4f);
				Assert.Equal("Menu_Shop", run.Player.SceneName);
				Assert.Null(Json.Obj(run.User, "arena")["fight"]);
			}
		}

		[Fact]
		public void FreeSearchEndsTheStreakOnTheServerToo()
		{
			using (GameRun run = ToArenaHome(user =>
			{
				Json.Obj(user, "arena")["succession_victory"] = 3;
				// Won long enough ago that the streak's clock has stopped on the client's side (time 0).
				Json.Obj(user, "arena")["last_victory_time"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3599;
			}))
			{
				EnterArena(run);
				Tap(run, "Pvp", 3f);
				// One second of streak left: it runs out on the screen.
				run.Run("wait 2");
				Assert.Equal(0, Arena.self_data.combo_time);
				Assert.True(Arena.last_reload_time <= 0);
				Tap(run, "reload_button_", 3f);
				Assert.Equal("PvpMain", MenuState());
				Assert.Equal(0, Arena.self_data.combo);
				Assert.Equal(0, Json.Int(Json.Obj(run.User, "arena"), "succession_victory"));
				Assert.Equal(300, Players.ItemCount(run.User, Players.Gem));
				// The next free search in 120 s (counting down).
				Assert.InRange(Arena.last_reload_time, 115, 120);
			}
		}

		[Fact]
		public void ArenaSystemBuildsItsDataFromTheServersReplies()
		{
			using (GameRun run = GameRun.ToHome())
			{
				ArenaSystem arena = Arena;

				// The title (rank and medals a win brings) from the score, by the master's thresholds
				// (0, 1200, 1500, 2000 points): the highest one the score reaches.
				Assert.Equal(new[] { 1, 1, 2, 2, 3, 4 }, new[] { 0, 1199, 1200, 1499, 1500, 2500 }.Select(s => arena_rank(s)));
				Assert.Equal(new[] { 10, 10, 15, 20, 30 }, new[] { 0, 1199, 1200, 1500, 2000 }.Select(s => GameSystem.instance.data_system.dictionary_data_system.GetArenaRankDictionary(s).medal));
				Assert.Equal("arena_rank_symbol_02_a", arena.GetDecorationNameFromScore(1300));
				Assert.Equal("arena_rank_symbol_01", arena.GetDecorationName(0));
				Assert.Equal("arena_rank_symbol_06", arena.GetDecorationName(14));
				Assert.Equal("arena_rank_symbol_01", arena.GetDecorationName(15));

				// Top info: the standing; the streak's time only while there is a streak; the ranking's
				// first search place once (the own place, or place 1 when unranked).
				arena.self_data.combo_time = 77;
				arena.select_search_rank = 0;
				Assert.True(arena.ConvGetTopInfoData(TopInfo(1600, 0, 0, 500)));
				Assert.Equal(3, arena.self_data.title_type);
				Assert.Equal(20, arena.self_data.reward_medal);
				Assert.Equal(0, arena.self_data.combo);
				Assert.Equal(77, arena.self_data.combo_time);
				Assert.Equal(1, arena.select_search_rank);
				Assert.Equal("Arena rank 1", arena.select_search_rank_button);
				Assert.True(arena.ConvGetTopInfoData(TopInfo(1600, 7, 2, 500)));
				Assert.Equal(2, arena.self_data.combo);
				Assert.Equal(500, arena.self_data.combo_time);
				Assert.Equal(1, arena.select_search_rank);
				arena.select_search_rank = 0;
				Assert.True(arena.ConvGetTopInfoData(TopInfo(1600, 7, 2, 500)));
				Assert.Equal(7, arena.select_search_rank);
				Assert.Equal("Arena ranking self", arena.select_search_rank_button);

				// Rivals: beaten only with win flag 1 (2 is a lost fight).
				WebClient.API.arena.getMatchingListResponse matching = new WebClient.API.arena.getMatchingListResponse
				{
					match_user_list = new List<WebClient.Struct.ArenaMatchUser>
					{
						new WebClient.Struct.ArenaMatchUser { user_id = 5, user_name = "a", win_flag = 1 },
						new WebClient.Struct.ArenaMatchUser { user_id = 6, user_name = "b", win_flag = 2 },
						new WebClient.Struct.ArenaMatchUser { user_id = 7, user_name = "c", win_flag = 0 },
					},
				};
				Assert.True(arena.ConvGetMatchingListData(matching));
				Assert.Equal(new[] { true, false, false }, arena.enemy_list.Select(e => e.win_));
				Assert.Equal(new[] { 5, 6, 7 }, arena.enemy_list.Select(e => e.id_));

				// Bosses: beaten while a refresh time runs, locked unless the mask flag is 1, the story
				// that opens it from the target mission (101020305: story 2).
				WebClient.API.arena.getBossListResponse bosses = new WebClient.API.arena.getBossListResponse
				{
					boss_battle_list = new List<WebClient.Struct.ArenaBossBattle>
					{
						new WebClient.Struct.ArenaBossBattle { boss_mission_id = 1, enemy_id = 60000005, refresh_time = 0, mask_flag = 1, target_mission_id = 101010103 },
						new WebClient.Struct.ArenaBossBattle { boss_mission_id = 2, enemy_id = 60000005, refresh_time = 300, mask_flag = 1, target_mission_id = 101020305 },
						new WebClient.Struct.ArenaBossBattle { boss_mission_id = 3, enemy_id = 60000005, refresh_time = 0, mask_flag = 2, target_mission_id = 101020305 },
					},
				};
				Assert.True(arena.ConvGetBossListData(bosses));
				Assert.Equal(new[] { false, true, false }, arena.boss_list.Select(b => b.defeat_));
				Assert.Equal(new[] { false, false, true }, arena.boss_list.Select(b => b.lock_));
				Assert.Equal(new[] { 1, 2, 2 }, arena.boss_list.Select(b => b.unlock_story_));
				Assert.Equal(10, arena.boss_list[0].level_);

				// Ranking: at most RANKING_VIEW_WIDTH (50) rows of a reply, in its order.
				List<WebClient.Struct.ArenaUserRanking> rows = new List<WebClient.Struct.ArenaUserRanking>();
				for (int i = 0; i < 60; i++) rows.Add(new WebClient.Struct.ArenaUserRanking { rank = i + 1, recoad_number = i + 1, user_name = "u" + i });
				Assert.True(arena.ConvGetRankingListData(new WebClient.API.arena.getRankingListResponse
				{
					arena_ranking_list = new WebClient.Struct.ArenaRankingList { arena_user_ranking = rows, update_time = 1234 },
				}));
				Assert.Equal(50, arena.ranking_list.Count);
				Assert.Equal(50, arena.ranking_list[49].rank_);
				Assert.Equal(1234, arena.ranking_update_time);

				// Defence records: a party of four, each in the record's costume and weapon.
				Assert.True(arena.ConvGetDefenseRecordListData(new WebClient.API.arena.getDefenseRecordListResponse
				{
					arena_defense_record_list = new WebClient.Struct.ArenaDefenseRecordList
					{
						arena_defense_record = new List<WebClient.Struct.ArenaDefenseRecord>
						{
							new WebClient.Struct.ArenaDefenseRecord { defense_record_id = 9, user_id = 3, user_name = "x", costume_id = 20001001, weapon_id = 31010101, revenge_flag = 2 },
						},
					},
				}));
				ArenaRecordData record = Assert.Single(arena.record_list);
				Assert.Equal(9L, record.battle_id_);
				Assert.Equal(4, record.param_.Count);
				Assert.All(record.param_, m => Assert.Equal(20001001, m.costume_.id));
				Assert.All(record.param_, m => Assert.Equal(31010101, m.weapon_.id));
			}
		}

		private static int arena_rank(int score)
		{
			return GameSystem.instance.data_system.dictionary_data_system.GetArenaRankDictionary(score).rank;
		}

		private static WebClient.API.arena.getTopInfoResponse TopInfo(int score, int ranking, int streak, int streak_time)
		{
			return new WebClient.API.arena.getTopInfoResponse
			{
				arena_info = new WebClient.Struct.ArenaInfo
				{
					battle_score = score, battle_ranking = ranking, succession_victory = streak,
					succession_victory_time = streak_time, battle_title_name = "t", reward_result_message = string.Empty,
				},
			};
		}
	}
}
