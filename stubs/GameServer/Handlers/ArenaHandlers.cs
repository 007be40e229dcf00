// Stand-in for the game's server: the arena calls (PvP against the other users' defence parties, bosses, ranking).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// Every user has an "arena" record (battle_score, wins and losses, streak, match list,
	/// defence records, boss wins); opponents are the other users (users.json and players) with
	/// their arena_defense_party. Fights cost one arena point (stamina_list[1]). Numbers come
	/// from arena.json.
	/// </summary>
	public static class ArenaHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
			table["arena/getTopInfo"] = GetTopInfo;
			table["arena/getMatchingList"] = GetMatchingList;
			table["arena/setMatchingList"] = SetMatchingList;
			table["arena/getRivalInfo"] = GetRivalInfo;
			table["arena/startArena"] = StartArena;
			table["arena/arenaResult"] = ArenaResult;
			table["arena/defenseArenaResult"] = DefenseArenaResult;
			table["arena/getAttackParty"] = c => Party(c, "arena_attack_party");
			table["arena/getDefenseParty"] = c => Party(c, "arena_defense_party");
			table["arena/setAttackParty"] = c => SetParty(c, "arena_attack_party");
			table["arena/setDefenseParty"] = c => SetParty(c, "arena_defense_party");
			table["arena/getDefenseRecordList"] = GetDefenseRecordList;
			table["arena/getRankingList"] = GetRankingList;
			table["arena/getRankingListOffset"] = GetRankingList;
			table["arena/getRankingRecord"] = GetRankingRecord;
			table["arena/getRankingReward"] = GetRankingReward;
			table["arena/getRewardInfo"] = GetRewardInfo;
			table["arena/getBossList"] = GetBossList;
			table["arena/startBossBattle"] = StartBossBattle;
			table["arena/arenaBossBattleResult"] = ArenaBossBattleResult;
		}

		private static JsonObject Arena(JsonObject user)
		{
			return Json.Obj(user, "arena");
		}

		private static JsonObject Config(GameState state)
		{
			return state.File("arena");
		}

		/// <summary>1-based place among all users by battle_score (ties share the better place).</summary>
		private static int Ranking(GameState state, JsonObject user)
		{
			int score = Json.Int(Arena(user), "battle_score");
			int rank = 1;
			foreach (JsonObject other in state.Users)
			{
				if (Json.Int(Arena(other), "battle_score") > score) rank++;
			}
			return rank;
		}

		/// <summary>The master arena title (title_rank) of a score: the highest whose battle_score it reaches.</summary>
		private static JsonObject Title(GameState state, int score)
		{
			JsonObject best = null;
			JsonObject arena = state.Master["arena"] as JsonObject;
			foreach (JsonObject title in Json.Objects(arena == null ? null : arena["arena_title"] as JsonArray))
			{
				if (Json.Int(title, "battle_score") <= score && (best == null || Json.Int(title, "battle_score") > Json.Int(best, "battle_score"))) best = title;
			}
			return best;
		}

		/// <summary>The title_rank of a score's title; 0 without one.</summary>
		private static int TitleRank(GameState state, int score)
		{
			JsonObject title = Title(state, score);
			return title == null ? 0 : Json.Int(title, "title_rank");
		}

		private static string TitleName(GameState state, int score)
		{
			JsonArray names = Json.Arr(Config(state), "title_names");
			int rank = TitleRank(state, score);
			return rank > 0 && rank <= names.Count ? names[rank - 1].GetValue<string>() : string.Empty;
		}

		/// <summary>A streak lasts streak_seconds after the last win.</summary>
		private static int StreakLeft(GameState state, JsonObject arena)
		{
			int left = Json.Int(arena, "last_victory_time") + Json.Int(Config(state), "streak_seconds") - state.Now;
			if (left <= 0)
			{
				arena["succession_victory"] = 0;
				return 0;
			}
			return left;
		}

		private static JsonObject GetTopInfo(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject arena = Arena(user);
			int score = Json.Int(arena, "battle_score");
			int streak_left = StreakLeft(state, arena);
			int boss_number = 0;
			foreach (JsonObject boss in BossList(state, user)) if (Json.Int(boss, "mask_flag") == 1 && Json.Int(boss, "refresh_time") == 0) boss_number++;
			int refresh = Json.Int(arena, "match_time") + Json.Int(Config(state), "match_refresh_seconds") - state.Now;
			return new JsonObject
			{
				["result"] = 1,
				["arena_info"] = new JsonObject
				{
					["battle_score"] = score,
					["battle_ranking"] = Ranking(state, user),
					["battle_medal"] = Players.ItemCount(user, Players.Medal),
					["boss_number"] = boss_number,
					["defense_flag"] = HasUnit(Json.Arr(user, "arena_defense_party")) ? 1 : 0,
					["reward_result_code"] = 0,
					["reward_result_message"] = string.Empty,
					["succession_victory"] = Json.Int(arena, "succession_victory"),
					["succession_victory_time"] = streak_left,
					["update_remaining_time"] = (long)Math.Max(0, refresh),
					["battle_title_name"] = TitleName(state, score),
					["arena_end_time"] = Json.Int(Config(state), "season_end_time"),
				},
			};
		}

		private static bool HasUnit(JsonArray party)
		{
			foreach (JsonObject unit in Json.Objects(party)) if (Json.Long(unit, "costume") != 0) return true;
			return false;
		}

		// ---- matching ----

		/// <summary>Picks opponents: the other users whose score is nearest, with a defence party.</summary>
		private static void MakeMatchList(GameState state, JsonObject user)
		{
			JsonObject arena = Arena(user);
			int score = Json.Int(arena, "battle_score");
			List<JsonObject> others = state.Users.FindAll(u => u != user && HasUnit(Json.Arr(u, "arena_defense_party")));
			others.Sort((a, b) => Math.Abs(Json.Int(Arena(a), "battle_score") - score).CompareTo(Math.Abs(Json.Int(Arena(b), "battle_score") - score)));
			int count = Math.Max(1, Json.Int(Config(state), "match_count"));
			JsonArray list = new JsonArray();
			for (int i = 0; i < others.Count && i < count; i++)
			{
				list.Add(new JsonObject { ["user_id"] = Json.Long(others[i], "user_id"), ["win_flag"] = 0 });
			}
			arena["match_list"] = list;
			arena["match_time"] = state.Now;
		}

		private static JsonArray MatchUsers(GameState state, JsonObject user)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject match in Json.Objects(Json.Arr(Arena(user), "match_list")))
			{
				JsonObject other = state.FindUserById(Json.Long(match, "user_id"));
				if (other == null) continue;
				JsonObject costume = Players.MainEquip(other, "costumes");
				JsonObject weapon = Players.MainEquip(other, "weapons");
				list.Add(new JsonObject
				{
					["user_id"] = Json.Long(other, "user_id"),
					["user_name"] = Json.Str(other["user_info"], "name"),
					["battle_score"] = Json.Int(Arena(other), "battle_score"),
					["battle_ranking"] = Ranking(state, other),
					["costume_id"] = costume == null ? 0 : Json.Int(costume, "master_id"),
					["equipment_id"] = weapon == null ? 0 : Json.Int(weapon, "master_id"),
					["win_flag"] = Json.Int(match, "win_flag"),
				});
			}
			return list;
		}

		private static JsonObject GetMatchingList(Call call)
		{
			JsonObject user = call.User;
			if (Json.Arr(Arena(user), "match_list").Count == 0) MakeMatchList(call.State, user);
			return new JsonObject { ["result"] = 1, ["match_user_list"] = MatchUsers(call.State, user) };
		}

		/// <summary>A new list of opponents: update_type 1 is the paid search (arena.json refresh_gem gems, the win
		/// streak goes on), 0 the free one, which ends the streak (the client clears its combo then).</summary>
		private static JsonObject SetMatchingList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			if (call.Int("update_type") == 1)
			{
				if (!Players.TrySpend(user, Players.Gem, Json.Int(Config(state), "refresh_gem")))
				{
					throw ApiError.Refuse("60001", "ジェムが足りません。");
				}
			}
			else
			{
				Arena(user)["succession_victory"] = 0;
			}
			MakeMatchList(state, user);
			return new JsonObject { ["result"] = 1, ["match_user_list"] = MatchUsers(state, user) };
		}

		/// <summary>A user's defence party as OpponentMemoria rows (costume and weapon EquipData).</summary>
		private static JsonArray OpponentMemorias(JsonObject other)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject unit in Json.Objects(Json.Arr(other, "arena_defense_party")))
			{
				JsonObject costume = Json.Find(Json.Arr(other, "costumes"), "instance_id", Json.Long(unit, "costume"));
				if (costume == null) continue;
				JsonObject weapon = Json.Find(Json.Arr(other, "weapons"), "instance_id", Json.Long(unit, "weapon"));
				list.Add(new JsonObject
				{
					["costume_equip_data"] = Players.EquipData(costume),
					["weapon_equip_data"] = weapon == null ? EmptyEquip() : Players.EquipData(weapon),
				});
			}
			return list;
		}

		private static JsonObject EmptyEquip()
		{
			return new JsonObject
			{
				["master_id"] = 0, ["item_type"] = 0, ["item"] = 0, ["instance_id"] = 0, ["level"] = 1, ["rarity"] = 1, ["rack"] = 1,
				["skill_level_list"] = new JsonArray(), ["status"] = 0, ["symbol"] = new JsonArray(),
			};
		}

		private static JsonObject Opponent(GameState state, JsonObject user, long opponent_id)
		{
			JsonObject other = state.FindUserById(opponent_id);
			if (other == null || other == user || OpponentMemorias(other).Count == 0)
			{
				throw ApiError.Refuse("60002", "対戦相手が見つかりません。");
			}
			return other;
		}

		private static JsonObject GetRivalInfo(Call call)
		{
			JsonObject user = call.User;
			JsonObject other = Opponent(call.State, user, call.Int("opponent_user_id"));
			return new JsonObject { ["result"] = 1, ["arena_rival_info"] = new JsonObject { ["equip_set_data"] = OpponentMemorias(other) } };
		}

		// ---- fights ----

		private static JsonObject StartFight(Call call, JsonObject other, long record_id)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			if (!HasUnit(Json.Arr(user, "arena_attack_party")))
			{
				throw ApiError.Refuse("60003", "攻撃パーティを編成してください。");
			}
			if (!Players.TrySpendStamina(state, user, 1, Math.Max(1, Json.Int(Config(state), "fight_cost"))))
			{
				throw ApiError.Refuse("60004", "バトルポイントが足りません。");
			}
			Arena(user)["fight"] = new JsonObject { ["opponent_user_id"] = Json.Long(other, "user_id"), ["defense_record_id"] = record_id };
			return new JsonObject
			{
				["result"] = 1,
				["arena_start_arena"] = new JsonObject
				{
					["opponent_memorias"] = OpponentMemorias(other),
					["seed"] = state.Random.Next(1, int.MaxValue),
					["battle_bgm"] = Json.Int(Config(state), "battle_bgm"),
					["victory_effect_flag"] = Json.Int(Arena(user), "succession_victory") > 0 ? 1 : 0,
				},
			};
		}

		private static JsonObject StartArena(Call call)
		{
			JsonObject user = call.User;
			JsonObject other = Opponent(call.State, user, call.Int("opponent_user_id"));
			return StartFight(call, other, 0);
		}

		/// <summary>
		/// Ends a fight: a win (battle_result 1) gives score (win_score, plus streak_bonus per streak
		/// win), the title's medals, stones and experience; a loss takes lose_score. The opponent
		/// gets a defence record of it and the opposite score change.
		/// </summary>
		private static JsonObject FinishFight(Call call, long opponent_id, bool is_revenge)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject arena = Arena(user);
			JsonObject fight = arena["fight"] as JsonObject;
			if (fight == null || Json.Long(fight, "opponent_user_id") != opponent_id)
			{
				throw ApiError.Refuse("60005", "進行中のバトルがありません。");
			}
			arena.Remove("fight");
			JsonObject config = Config(state);
			bool win = call.Int("battle_result") == 1;
			int score = Json.Int(arena, "battle_score");
			int medal = 0, stone = 0, exp = 0, change;
			StreakLeft(state, arena);
			if (win)
			{
				change = Json.Int(config, "win_score") + Json.Int(config, "streak_bonus") * Json.Int(arena, "succession_victory");
				JsonObject title = Title(state, score);
				medal = title == null ? Json.Int(config, "win_medal") : Json.Int(title, "acquisition_battle_medal");
				stone = Json.Int(config, "win_stone");
				exp = Json.Int(config, "win_exp");
				arena["victory"] = Json.Int(arena, "victory") + 1;
				arena["succession_victory"] = Json.Int(arena, "succession_victory") + 1;
				arena["last_victory_time"] = state.Now;
				SocialHandlers.Progress(user, "arena_win", 1);
			}
			else
			{
				change = -Math.Min(score, Json.Int(config, "lose_score"));
				exp = Json.Int(config, "lose_exp");
				arena["defeat"] = Json.Int(arena, "defeat") + 1;
				arena["succession_victory"] = 0;
			}
			arena["battle_score"] = score + change;
			if (score + change > Json.Int(arena, "highest_score")) arena["highest_score"] = score + change;
			Players.AddItem(user, Players.Medal, medal);
			Players.AddItem(user, Players.Stone, stone);
			Players.AddExp(state, user, exp);
			JsonObject match = Json.Find(Json.Arr(arena, "match_list"), "user_id", opponent_id);
			if (match != null) match["win_flag"] = win ? 1 : 2;

			JsonObject other = state.FindUserById(opponent_id);
			if (other != null && !is_revenge)
			{
				JsonObject other_arena = Arena(other);
				// The opponent's score moves by the opposite of the user's, as the result shows it (ArenaResultPvpInfoPlate).
				other_arena["battle_score"] = Json.Int(other_arena, "battle_score") - change;
				other_arena["highest_score"] = Math.Max(Json.Int(other_arena, "highest_score"), Json.Int(other_arena, "battle_score"));
				other_arena[win ? "defense_defeat" : "defense_victory"] = Json.Int(other_arena, win ? "defense_defeat" : "defense_victory") + 1;
				long record_id = Json.Long(other_arena, "next_record_id") + 1;
				other_arena["next_record_id"] = record_id;
				JsonObject record = new JsonObject
				{
					["defense_record_id"] = record_id,
					["user_id"] = Json.Long(user, "user_id"),
					["user_name"] = Json.Str(user["user_info"], "name"),
					["user_lv"] = Json.Int(user["user_info"], "level"),
					["battle_medal"] = medal,
					["battle_score"] = Math.Abs(change),
					["battle_title"] = TitleRank(state, score),
				};
				AddMainEquips(record, user);
				record["defense_result"] = win ? 1 : 0;
				record["revenge_flag"] = 0;
				Json.Arr(other_arena, "defense_records").Add(record);
			}
			return new JsonObject
			{
				["result"] = 1,
				["arena_arena_result"] = new JsonObject
				{
					["battle_medal"] = medal,
					["stone"] = stone,
					["battle_score"] = change,
					["exp"] = exp,
				},
			};
		}

		private static JsonObject ArenaResult(Call call)
		{
			return FinishFight(call, call.Int("opponent_user_id"), false);
		}

		/// <summary>A revenge: the fight against the attacker of one of the user's defence records.</summary>
		private static JsonObject DefenseArenaResult(Call call)
		{
			JsonObject user = call.User;
			JsonObject record = Json.Find(Json.Arr(Arena(user), "defense_records"), "defense_record_id", call.Int("defense_record_id"));
			if (record == null)
			{
				throw ApiError.Refuse("60006", "記録が見つかりません。");
			}
			JsonObject fight = Arena(user)["fight"] as JsonObject;
			if (fight == null)
			{
				// The client starts a revenge with arena/startArena against the attacker.
				throw ApiError.Refuse("60005", "進行中のバトルがありません。");
			}
			JsonObject answer = FinishFight(call, Json.Long(record, "user_id"), true);
			// 1: the revenge won, 2: it lost (ArenaRecordPlate reads it so).
			record["revenge_flag"] = call.Int("battle_result") == 1 ? 1 : 2;
			JsonObject arena = Arena(user);
			// The client shows the totals after a revenge.
			answer["arena_arena_result"]["battle_medal"] = Players.ItemCount(user, Players.Medal);
			answer["arena_arena_result"]["battle_score"] = Json.Int(arena, "battle_score");
			return answer;
		}

		// ---- parties ----

		private static JsonObject Party(Call call, string key)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["party_data"] = Json.Arr(user, key).DeepClone() };
		}

		private static JsonObject SetParty(Call call, string key)
		{
			call.User[key] = QuestHandlers.ReadParty(call, i => "member" + (i + 1) + "_cos", i => "member" + (i + 1) + "_weapon");
			return UserHandlers.Ok();
		}

		private static JsonObject GetDefenseRecordList(Call call)
		{
			JsonObject user = call.User;
			JsonArray records = (JsonArray)Json.Arr(Arena(user), "defense_records").DeepClone();
			return new JsonObject { ["result"] = 1, ["arena_defense_record_list"] = new JsonObject { ["arena_defense_record"] = records } };
		}

		// ---- ranking ----

		/// <summary>num users from place offset (1-based; 0 counts as 1), best score first.</summary>
		private static JsonObject GetRankingList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			List<JsonObject> users = new List<JsonObject>(state.Users);
			users.Sort((a, b) => Json.Int(Arena(b), "battle_score").CompareTo(Json.Int(Arena(a), "battle_score")));
			int offset = Math.Max(1, call.Int("offset"));
			int num = call.Int("num") <= 0 ? 10 : call.Int("num");
			JsonArray rows = new JsonArray();
			for (int i = offset - 1; i >= 0 && i < users.Count && rows.Count < num; i++)
			{
				JsonObject other = users[i];
				int score = Json.Int(Arena(other), "battle_score");
				JsonObject row = new JsonObject
				{
					["recoad_number"] = i + 1,
					["rank"] = Ranking(state, other),
					["battle_score"] = score,
					["battle_title"] = TitleRank(state, score),
					["user_name"] = Json.Str(other["user_info"], "name"),
					["user_lv"] = Json.Int(other["user_info"], "level"),
				};
				AddMainEquips(row, other);
				rows.Add(row);
			}
			return new JsonObject { ["result"] = 1, ["arena_ranking_list"] = new JsonObject { ["arena_user_ranking"] = rows, ["update_time"] = state.Now } };
		}

		/// <summary>The id, level and rarity of a user's main costume and main weapon (0 without one), as a ranking row
		/// and a defence record show them.</summary>
		private static void AddMainEquips(JsonObject row, JsonObject user)
		{
			JsonObject costume = Players.MainEquip(user, "costumes");
			JsonObject weapon = Players.MainEquip(user, "weapons");
			row["costume_id"] = costume == null ? 0 : Json.Int(costume, "master_id");
			row["costume_lv"] = costume == null ? 0 : Json.Int(costume, "level");
			row["costume_rarity"] = costume == null ? 0 : Json.Int(costume, "rarity");
			row["weapon_id"] = weapon == null ? 0 : Json.Int(weapon, "master_id");
			row["weapon_lv"] = weapon == null ? 0 : Json.Int(weapon, "level");
			row["weapon_rarity"] = weapon == null ? 0 : Json.Int(weapon, "rarity");
		}

		private static JsonObject GetRankingRecord(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject arena = Arena(user);
			JsonObject current = new JsonObject
			{
				["battle_score"] = Json.Int(arena, "battle_score"),
				["ranking"] = Ranking(state, user),
				["victory"] = Json.Int(arena, "victory"),
				["defeat"] = Json.Int(arena, "defeat"),
				["defense_victory"] = Json.Int(arena, "defense_victory"),
				["defense_defeat"] = Json.Int(arena, "defense_defeat"),
			};
			JsonObject highest = (JsonObject)current.DeepClone();
			highest["battle_score"] = Math.Max(Json.Int(arena, "highest_score"), Json.Int(arena, "battle_score"));
			JsonObject last = arena["last_record"] as JsonObject ?? new JsonObject
			{
				["battle_score"] = 0, ["ranking"] = 0, ["victory"] = 0, ["defeat"] = 0, ["defense_victory"] = 0, ["defense_defeat"] = 0,
			};
			return new JsonObject
			{
				["result"] = 1,
				["arena_ranking_record"] = new JsonObject { ["current_record"] = current, ["highest_record"] = highest, ["last_record"] = last.DeepClone() },
			};
		}

		/// <summary>The reward of the current place by arena.json's border rewards.</summary>
		private static JsonObject GetRankingReward(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			int rank = Ranking(state, user);
			JsonArray rewards = new JsonArray();
			foreach (JsonObject border in Json.Objects(Json.Arr(Config(state), "arena_border_reward")))
			{
				if (rank >= Json.Int(border, "border_top") && rank <= Json.Int(border, "border_bottom"))
				{
					rewards = (JsonArray)Json.Arr(border, "arena_reward").DeepClone();
					break;
				}
			}
			return new JsonObject { ["result"] = 1, ["arena_ranking_reward"] = new JsonObject { ["ranking"] = rank, ["arena_reward"] = rewards } };
		}

		private static JsonObject GetRewardInfo(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject
			{
				["result"] = 1,
				["arena_reward_info"] = new JsonObject { ["arena_border_reward"] = Json.Arr(Config(call.State), "arena_border_reward").DeepClone() },
			};
		}

		// ---- bosses ----

		/// <summary>arena.json's bosses; refresh_time is the seconds until a beaten boss returns, mask_flag 1 once its target mission is cleared.</summary>
		private static List<JsonObject> BossList(GameState state, JsonObject user)
		{
			List<JsonObject> list = new List<JsonObject>();
			JsonObject beaten = Json.Obj(Arena(user), "boss_beaten");
			foreach (JsonObject boss in Json.Objects(Json.Arr(Config(state), "boss_list")))
			{
				JsonObject row = (JsonObject)boss.DeepClone();
				int left = Json.Int(beaten, Json.Str(boss, "boss_mission_id")) + Json.Int(Config(state), "boss_refresh_seconds") - state.Now;
				row["refresh_time"] = Json.Int(beaten, Json.Str(boss, "boss_mission_id")) == 0 ? 0 : Math.Max(0, left);
				long target = Json.Long(boss, "target_mission_id");
				JsonObject opened = Json.Find(Json.Arr(user, "opened_missions"), "released_id", target);
				row["mask_flag"] = target == 0 || opened != null && Json.Int(opened, "status") == 1 ? 1 : 0;
				list.Add(row);
			}
			return list;
		}

		private static JsonObject GetBossList(Call call)
		{
			JsonObject user = call.User;
			JsonArray list = new JsonArray();
			foreach (JsonObject boss in BossList(call.State, user)) list.Add(boss);
			return new JsonObject { ["result"] = 1, ["boss_battle_list"] = list };
		}

		private static JsonObject StartBossBattle(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			long id = call.Int("boss_battle_id");
			JsonObject boss = BossList(state, user).Find(b => Json.Long(b, "boss_mission_id") == id);
			if (boss == null || Json.Int(boss, "mask_flag") != 1 || Json.Int(boss, "refresh_time") > 0)
			{
				throw ApiError.Refuse("60007", "このボスには挑戦できません。");
			}
			if (!Players.TrySpendStamina(state, user, 1, Math.Max(1, Json.Int(Config(state), "fight_cost"))))
			{
				throw ApiError.Refuse("60004", "バトルポイントが足りません。");
			}
			Arena(user)["boss_fight"] = id;
			return new JsonObject { ["result"] = 1, ["seed"] = state.Random.Next(1, int.MaxValue), ["battle_bgm"] = Json.Int(Config(state), "boss_bgm") };
		}

		private static JsonObject ArenaBossBattleResult(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject arena = Arena(user);
			long id = call.Int("boss_mission_id");
			if (Json.Long(arena, "boss_fight") != id)
			{
				throw ApiError.Refuse("60005", "進行中のバトルがありません。");
			}
			arena.Remove("boss_fight");
			JsonObject answer = new JsonObject { ["battle_medal"] = 0, ["stone"] = 0, ["gem"] = 0, ["exp"] = 0 };
			if (call.Int("battle_result") == 1)
			{
				JsonObject boss = Json.Find(Json.Arr(Config(state), "boss_list"), "boss_mission_id", id);
				answer["battle_medal"] = Json.Int(boss, "battle_medal");
				answer["gem"] = Json.Int(boss, "gem");
				answer["stone"] = Json.Int(Config(state), "boss_stone");
				answer["exp"] = Json.Int(Config(state), "boss_exp");
				Players.AddItem(user, Players.Medal, Json.Int(answer, "battle_medal"));
				Players.AddItem(user, Players.FreeGem, Json.Int(answer, "gem"));
				Players.AddItem(user, Players.Stone, Json.Int(answer, "stone"));
				Players.AddExp(state, user, Json.Int(answer, "exp"));
				Json.Obj(arena, "boss_beaten")[id.ToString()] = state.Now;
			}
			return new JsonObject { ["result"] = 1, ["boss_battle_result"] = answer };
		}
	}
}
