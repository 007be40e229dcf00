// Stand-in for the game's server: the quest, mission and speedrun calls.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// Missions are the sections of the story lists (master main_story, quest.json event and advent
	/// lists); their ids read "10" + kind + story + chapter + section. The user's opened missions are
	/// ReleaseStatus rows (status 0 opened, 1 cleared). A started quest is kept as the user's
	/// quest_run until its result; a speedrun as speedrun_run.
	/// </summary>
	public static class QuestHandlers
	{
		/// <summary>The party id of the story and other ordinary missions.</summary>
		public const string MainParty = "1000";
		/// <summary>The party id under which the client keeps the three speedrun teams.</summary>
		public const int SpeedrunParty = 2001;

		public static void Register(Dictionary<string, Handler> table)
		{
			table["quest/getOpenedQuest"] = GetOpenedQuest;
			table["quest/getParty"] = GetParty;
			table["quest/setParty"] = SetParty;
			table["quest/setPartySpeedrun"] = SetPartySpeedrun;
			table["quest/questStart"] = QuestStart;
			table["quest/questResult"] = QuestResult;
			table["quest/returnMission"] = ReturnMission;
			table["quest/getSetData"] = GetSetData;
			table["quest/equipSymbol"] = EquipSymbol;
			table["mission/getEvent"] = c => StoryList(c, "event_story_list");
			table["mission/getAdvent"] = c => StoryList(c, "advent_story_list");
			table["mission/getNewIcon"] = GetNewIcon;
			table["speedrun/getArea"] = GetArea;
			table["quest/startSpeedrun"] = StartSpeedrun;
			table["quest/updateSpeedrun"] = UpdateSpeedrun;
			table["quest/speedRunResult"] = SpeedRunResult;
			table["quest/speedrunRetire"] = SpeedrunRetire;
			table["quest/questSpeedrunComeBack"] = SpeedrunComeBack;
			table["quest/returnSpeedrun"] = ReturnSpeedrun;
			table["quest/getActiveSpeedrunItem"] = GetActiveSpeedrunItem;
			table["quest/buySpeedrunShopItem"] = BuySpeedrunShopItem;
		}

		// ---- missions ----

		/// <summary>Every mission section in story order: main story, events, advents.</summary>
		private static List<JsonObject> AllSections(GameState state)
		{
			List<JsonObject> sections = new List<JsonObject>();
			AddSections(sections, state.Master["main_story"] as JsonArray);
			AddSections(sections, Json.Arr(state.File("quest"), "event_story_list"));
			AddSections(sections, Json.Arr(state.File("quest"), "advent_story_list"));
			return sections;
		}

		private static void AddSections(List<JsonObject> sections, JsonArray stories)
		{
			foreach (JsonObject story in Json.Objects(stories))
			{
				foreach (JsonObject chapter in Json.Objects(story["chapter_list"] as JsonArray))
				{
					foreach (JsonObject difficulty in Json.Objects(chapter["difficulty"] as JsonArray))
					{
						sections.AddRange(Json.Objects(difficulty["secsion_list"] as JsonArray));
					}
				}
			}
		}

		private static JsonObject Section(GameState state, long mission_id)
		{
			return AllSections(state).Find(s => Json.Long(s, "mission_id") == mission_id);
		}

		/// <summary>The kind digit of a mission id (third digit): 1, 5 and 6 story, 2 event, 3 speedrun, 4 advent.</summary>
		public static int MissionKind(long mission_id)
		{
			string text = mission_id.ToString();
			return text.Length >= 3 ? text[2] - '0' : 0;
		}

		/// <summary>Opens a mission (status 0) unless it is already open.</summary>
		private static void OpenMission(JsonObject user, long mission_id)
		{
			JsonArray opened = Json.Arr(user, "opened_missions");
			if (Json.Find(opened, "released_id", mission_id) == null)
			{
				opened.Add(new JsonObject { ["released_id"] = mission_id, ["status"] = 0 });
			}
		}

		public static void OpenAllMissions(GameState state, JsonObject user)
		{
			foreach (JsonObject section in AllSections(state))
			{
				OpenMission(user, Json.Long(section, "mission_id"));
			}
		}

		private static JsonObject GetOpenedQuest(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["mission_ids"] = Json.Arr(user, "opened_missions").DeepClone() };
		}

		private static JsonObject StoryList(Call call, string key)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["story_list"] = Json.Arr(call.State.File("quest"), key).DeepClone() };
		}

		/// <summary>The "new" marks of the mission top tabs (at least four, as the client reads index 3).</summary>
		private static JsonObject GetNewIcon(Call call)
		{
			JsonObject user = call.User;
			JsonArray marks = (JsonArray)Json.Arr(call.State.File("quest"), "new_icon").DeepClone();
			while (marks.Count < 5) marks.Add(0);
			return new JsonObject { ["result"] = 1, ["mission_list"] = marks };
		}

		// ---- parties ----

		/// <summary>Four empty slots (costume and weapon instance ids 0).</summary>
		private static JsonArray EmptyParty()
		{
			JsonArray party = new JsonArray();
			for (int i = 0; i < 4; i++) party.Add(new JsonObject { ["costume"] = 0, ["weapon"] = 0 });
			return party;
		}

		/// <summary>Reads member1_cos, member1_weapon... (or prefix_cos_N / prefix_wea_N) into four slots, checking ownership.</summary>
		public static JsonArray ReadParty(Call call, Func<int, string> costume_name, Func<int, string> weapon_name, bool with_friend = false)
		{
			JsonObject user = call.User;
			JsonArray party = new JsonArray();
			for (int i = 0; i < 4; i++)
			{
				long costume = call.Long(costume_name(i));
				long weapon = call.Long(weapon_name(i));
				// A quest's last slot may hold a friend: another user's main costume and weapon, lent for the
				// quest (chosen again each time), so the slot is kept empty.
				if (with_friend && i == 3 && IsLentPair(call.State, user, costume, weapon))
				{
					party.Add(new JsonObject { ["costume"] = 0, ["weapon"] = 0 });
					continue;
				}
				if (costume != 0 && Json.Find(Json.Arr(user, "costumes"), "instance_id", costume) == null
					|| weapon != 0 && Json.Find(Json.Arr(user, "weapons"), "instance_id", weapon) == null)
				{
					throw ApiError.Refuse("40001", "所持していないメモリアは編成できません。");
				}
				party.Add(new JsonObject { ["costume"] = costume, ["weapon"] = weapon });
			}
			return party;
		}

		/// <summary>True when costume and weapon are another user's main costume and main weapon.</summary>
		private static bool IsLentPair(GameState state, JsonObject user, long costume, long weapon)
		{
			if (costume == 0 || weapon == 0) return false;
			foreach (JsonObject other in state.Users)
			{
				if (other == user) continue;
				JsonObject main_costume = Players.MainEquip(other, "costumes");
				JsonObject main_weapon = Players.MainEquip(other, "weapons");
				if (main_costume != null && main_weapon != null && Json.Long(main_costume, "instance_id") == costume
					&& Json.Long(main_weapon, "instance_id") == weapon)
				{
					return true;
				}
			}
			return false;
		}

		private static JsonObject GetParty(Call call)
		{
			JsonObject user = call.User;
			int mission_id = call.Int("mission_id");
			JsonObject answer = new JsonObject { ["result"] = 1 };
			if (mission_id == SpeedrunParty)
			{
				JsonArray teams = Json.Arr(user, "speedrun_parties");
				answer["party_data"] = teams.Count > 0 ? teams[0].DeepClone() : EmptyParty();
				answer["party_data2"] = teams.Count > 1 ? teams[1].DeepClone() : EmptyParty();
				answer["party_data3"] = teams.Count > 2 ? teams[2].DeepClone() : EmptyParty();
				return answer;
			}
			JsonObject parties = Json.Obj(user, "parties");
			JsonNode party = parties[mission_id.ToString()] ?? parties[MainParty];
			answer["party_data"] = party == null ? EmptyParty() : party.DeepClone();
			answer["party_data2"] = new JsonArray();
			answer["party_data3"] = new JsonArray();
			return answer;
		}

		private static JsonObject SetParty(Call call)
		{
			JsonObject user = call.User;
			JsonArray party = ReadParty(call, i => "member" + (i + 1) + "_cos", i => "member" + (i + 1) + "_weapon", true);
			if (Json.Long(party[0], "costume") == 0)
			{
				throw ApiError.Refuse("40002", "リーダーを編成してください。");
			}
			int mission_id = call.Int("mission_id");
			Json.Obj(user, "parties")[mission_id == 0 ? MainParty : mission_id.ToString()] = party;
			return UserHandlers.Ok();
		}

		private static JsonObject SetPartySpeedrun(Call call)
		{
			JsonObject user = call.User;
			JsonArray teams = new JsonArray();
			for (int team = 1; team <= 3; team++)
			{
				int t = team;
				teams.Add(ReadParty(call, i => "party_" + t + "_cos_" + i, i => "party_" + t + "_wea_" + i));
			}
			user["speedrun_parties"] = teams;
			return UserHandlers.Ok();
		}

		// ---- floors ----

		/// <summary>
		/// The FloorData of a mission: its own entry of the floors map of the file, or the file's
		/// default_floor, with info_id, a fresh seed and a hash set.
		/// </summary>
		private static JsonObject Floor(GameState state, string file, long mission_id)
		{
			JsonObject data = state.File(file);
			JsonNode found = Json.Obj(data, "floors")[mission_id.ToString()] ?? data["default_floor"];
			JsonObject floor = found == null ? new JsonObject() : (JsonObject)found.DeepClone();
			floor["info_id"] = mission_id;
			floor["seed"] = state.Random.Next(1, int.MaxValue);
			floor["hash"] = Guid.NewGuid().ToString("N");
			foreach (string list in new string[] { "wavedata_list", "enemy_list", "event_item_list" })
			{
				Json.Arr(floor, list);
			}
			return floor;
		}

		/// <summary>Every enemy of a floor (EnemyIdData rows of its enemy sets).</summary>
		private static List<JsonObject> FloorEnemies(JsonObject floor)
		{
			List<JsonObject> enemies = new List<JsonObject>();
			foreach (JsonObject set in Json.Objects(Json.Arr(floor, "enemy_list")))
			{
				enemies.AddRange(Json.Objects(Json.Arr(set, "set_list")));
			}
			return enemies;
		}

		// ---- quests ----

		private static JsonObject QuestStart(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			long mission_id = call.Int("mission_id");
			JsonObject section = Section(state, mission_id);
			JsonObject opened = Json.Find(Json.Arr(user, "opened_missions"), "released_id", mission_id);
			int kind = MissionKind(mission_id);
			if (section != null && opened == null && (kind == 2 || kind == 4))
			{
				// An event's or advent's missions are open while their story is listed (the mission select shows
				// them so): the first start opens one for the user.
				OpenMission(user, mission_id);
				opened = Json.Find(Json.Arr(user, "opened_missions"), "released_id", mission_id);
			}
			if (section == null || opened == null)
			{
				throw ApiError.Refuse("40003", "このミッションには挑戦できません。");
			}
			if (!Players.TrySpendStamina(state, user, 0, Json.Int(section, "stamina")))
			{
				throw ApiError.Refuse("40004", "スタミナが足りません。");
			}
			JsonObject floor = Floor(state, "quest", mission_id);
			if (Json.Int(floor, "exp") == 0) floor["exp"] = Json.Int(section, "exp");
			user["quest_run"] = new JsonObject
			{
				["mission_id"] = mission_id,
				["floor"] = floor.DeepClone(),
				["party"] = call.Int("party"),
				["friend_data"] = call.Str("friend_data"),
			};
			return new JsonObject { ["result"] = 1, ["floorData"] = floor };
		}

		/// <summary>
		/// Ends the quest_run. A clear (1, or 2 for a clear with nobody down) gives the floor's
		/// drops, money, stones and experience, clears the mission and opens the next one, and
		/// may open content (quest.json content_unlocks); a retire (0) gives nothing.
		/// </summary>
		private static JsonObject QuestResult(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject run = user["quest_run"] as JsonObject;
			if (run == null)
			{
				throw ApiError.Refuse("40005", "進行中のミッションがありません。");
			}
			user.Remove("quest_run");
			int status = call.Int("result_status");
			JsonObject action = ParseAction(call.Str("mission_action"));
			JsonObject answer = new JsonObject
			{
				["result"] = 1,
				["drop"] = new JsonArray(),
				["exp"] = 0,
				["rank_up"] = 0,
				["gold"] = 0,
				["total_exp"] = Json.Int(user["user_info"], "exp"),
				["material"] = 0,
				["nodeath_reward"] = new JsonArray(),
				["open_list"] = new JsonArray(),
			};
			if (status != 1 && status != 2)
			{
				return answer;
			}
			long mission_id = Json.Long(run, "mission_id");
			JsonObject floor = (JsonObject)run["floor"];
			JsonObject section = Section(state, mission_id);
			int gold = 0, material = Json.Int(action, "roulette_power_up_stone");
			Dictionary<long, int> drops = new Dictionary<long, int>();
			foreach (JsonObject enemy in FloorEnemies(floor))
			{
				gold += Json.Int(enemy, "drop_gold");
				material += Json.Int(enemy, "drop_material");
				foreach (JsonObject drop in Json.Objects(Json.Arr(enemy, "drop_item_list")))
				{
					long id = Json.Long(drop, "drop_id");
					if (id == 0) continue;
					drops[id] = (drops.ContainsKey(id) ? drops[id] : 0) + Math.Max(1, Json.Int(drop, "drop_cnt"));
				}
			}
			JsonArray drop_list = (JsonArray)answer["drop"];
			foreach (KeyValuePair<long, int> drop in drops)
			{
				bool is_new = GameState.Kind(drop.Key) == GameState.KindItem ? Players.ItemCount(user, drop.Key) == 0
					: Json.Find(Json.Arr(user, Players.EquipListName(drop.Key)), "master_id", drop.Key) == null;
				Players.Give(state, user, drop.Key, drop.Value);
				drop_list.Add(new JsonObject { ["drop_id"] = drop.Key, ["drop_cnt"] = drop.Value, ["is_new"] = is_new ? 1 : 0, ["rarity"] = Players.Rarity(state, drop.Key) });
			}
			user["coin"] = Json.Int(user, "coin") + gold;
			Players.AddItem(user, Players.Stone, material);
			Players.AddItem(user, Players.FriendPoint, Json.Int(action, "roulette_friend_point"));
			int exp = Json.Int(floor, "exp");
			bool rank_up = Players.AddExp(state, user, exp);
			answer["gold"] = gold;
			answer["material"] = material;
			answer["exp"] = exp;
			answer["rank_up"] = rank_up ? 1 : 0;
			answer["total_exp"] = Json.Int(user["user_info"], "exp");

			// The first clear with nobody down gives the section's no-death reward.
			JsonObject cleared = Json.Find(Json.Arr(user, "opened_missions"), "released_id", mission_id);
			JsonObject reward = section == null ? null : section["nodeath_reward"] as JsonObject;
			JsonArray perfect = Json.Arr(user, "perfect_missions");
			if (status == 2 && reward != null && Json.Long(reward, "id") != 0 && !Json.Contains(perfect, mission_id))
			{
				perfect.Add(mission_id);
				Players.Give(state, user, Json.Long(reward, "id"), Math.Max(1, Json.Int(reward, "cnt")));
				((JsonArray)answer["nodeath_reward"]).Add(reward.DeepClone());
			}
			if (cleared != null) cleared["status"] = 1;
			SocialHandlers.Progress(user, "quest_clear", 1);
			// The clear opens the next mission of its own kind.
			List<JsonObject> sections = AllSections(state);
			int index = sections.FindIndex(s => Json.Long(s, "mission_id") == mission_id);
			int next = index < 0 ? -1 : sections.FindIndex(index + 1, s => MissionKind(Json.Long(s, "mission_id")) == MissionKind(mission_id));
			if (next >= 0)
			{
				OpenMission(user, Json.Long(sections[next], "mission_id"));
			}

			// Content that this clear opens: open_list[index] from 0 (locked) to 1 (opened).
			bool opened_content = false;
			JsonArray open_list = Json.Arr(user, "open_list");
			foreach (JsonObject unlock in Json.Objects(Json.Arr(state.File("quest"), "content_unlocks")))
			{
				int content = Json.Int(unlock, "index");
				if (Json.Long(unlock, "mission_id") != mission_id) continue;
				while (open_list.Count <= content) open_list.Add(0);
				if (Json.ToLong(open_list[content]) == 0)
				{
					open_list[content] = 1;
					opened_content = true;
				}
			}
			if (opened_content) answer["open_list"] = open_list.DeepClone();

			// The party's characters grow closer.
			int intimacy = Json.Int(state.Settings, "quest_intimacy");
			JsonArray party = Json.Obj(user, "parties")[MainParty] as JsonArray;
			foreach (JsonObject unit in Json.Objects(party))
			{
				JsonObject costume = Json.Find(Json.Arr(user, "costumes"), "instance_id", Json.Long(unit, "costume"));
				JsonObject master = costume == null ? null : Players.EquipMaster(state, Json.Long(costume, "master_id"));
				JsonObject character = master == null ? null : Json.Find(Json.Arr(user, "characters"), "master_id", Json.Long(master, "character_id"));
				if (character != null && intimacy > 0) MemoriaHandlers.AddIntimacy(state, user, character, intimacy);
			}
			return answer;
		}

		/// <summary>The mission_action text (JSON of the battle figures); empty when unreadable.</summary>
		private static JsonObject ParseAction(string text)
		{
			try
			{
				return JsonNode.Parse(string.IsNullOrEmpty(text) ? "{}" : text) as JsonObject ?? new JsonObject();
			}
			catch (JsonException)
			{
				return new JsonObject();
			}
		}

		/// <summary>The floor of the unfinished quest, for the client to resume it.</summary>
		private static JsonObject ReturnMission(Call call)
		{
			JsonObject user = call.User;
			JsonObject run = user["quest_run"] as JsonObject;
			if (run == null)
			{
				throw ApiError.Refuse("40005", "進行中のミッションがありません。");
			}
			return new JsonObject { ["result"] = 1, ["resume_data"] = run["floor"].DeepClone() };
		}

		/// <summary>The enemy sets of quest.json named by id_list (comma-separated set ids).</summary>
		private static JsonObject GetSetData(Call call)
		{
			JsonObject user = call.User;
			List<long> ids = call.Longs("id_list");
			JsonArray list = new JsonArray();
			foreach (JsonObject set in Json.Objects(Json.Arr(call.State.File("quest"), "enemy_sets")))
			{
				if (ids.Contains(Json.Long(set, "set_id"))) list.Add(set.DeepClone());
			}
			return new JsonObject { ["result"] = 1, ["set_list"] = list };
		}

		/// <summary>Records which place the symbol quest's symbol goes to.</summary>
		private static JsonObject EquipSymbol(Call call)
		{
			JsonObject user = call.User;
			user["symbol_equip_place"] = call.Int("equip_place");
			return UserHandlers.Ok();
		}

		// ---- speedrun ----

		/// <summary>
		/// The areas with the user's status of each (ReleaseType): a closed area (status 1 in the
		/// data) stays closed, an area whose last floor the user has cleared is 0 (cleared), any
		/// other is 2 (new).
		/// </summary>
		private static JsonObject GetArea(Call call)
		{
			JsonObject user = call.User;
			JsonObject data = call.State.File("speedrun");
			JsonArray areas = (JsonArray)Json.Arr(data, "area_list").DeepClone();
			JsonArray cleared = Json.Arr(user, "speedrun_cleared");
			foreach (JsonObject area in Json.Objects(areas))
			{
				if (Json.Int(area, "status") == 1) continue;
				area["status"] = Json.Contains(cleared, Json.Long(area, "area_id")) ? 0 : 2;
			}
			return new JsonObject
			{
				["result"] = 1,
				["area_list"] = areas,
				["banner"] = Json.Str(data, "banner"),
				["free_flag"] = Json.Int(data, "free_flag"),
			};
		}

		/// <summary>The area whose floor list has the mission, and the floor's index in it.</summary>
		private static JsonObject AreaOf(GameState state, long mission_id, out int floor_index)
		{
			foreach (JsonObject area in Json.Objects(Json.Arr(state.File("speedrun"), "area_list")))
			{
				JsonArray floors = Json.Arr(area, "floor_list");
				for (int i = 0; i < floors.Count; i++)
				{
					if (Json.Long(floors[i], "mission_id") == mission_id)
					{
						floor_index = i;
						return area;
					}
				}
			}
			floor_index = -1;
			return null;
		}

		/// <summary>
		/// Starts a floor. The first floor of an area starts a run (and takes the area's stamina);
		/// a later floor must be the run's next floor.
		/// </summary>
		private static JsonObject StartSpeedrun(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			long mission_id = call.Int("mission_id");
			int floor_index;
			JsonObject area = AreaOf(state, mission_id, out floor_index);
			if (area == null)
			{
				throw ApiError.Refuse("40006", "この階層には挑戦できません。");
			}
			JsonObject run = user["speedrun_run"] as JsonObject;
			if (run == null || Json.Long(run, "area_id") != Json.Long(area, "area_id"))
			{
				if (floor_index != 0)
				{
					throw ApiError.Refuse("40006", "この階層には挑戦できません。");
				}
				// A free day (speedrun.json free_flag 1) costs no stamina.
				int stamina = Json.Int(state.File("speedrun"), "free_flag") == 1 ? 0 : Json.Int(area, "stamina");
				if (!Players.TrySpendStamina(state, user, 0, stamina))
				{
					throw ApiError.Refuse("40004", "スタミナが足りません。");
				}
				run = new JsonObject
				{
					["area_id"] = Json.Long(area, "area_id"),
					["point"] = 0,
					["floor_point"] = 0,
					// No floor ended yet: no HP is kept (the client reads remain_hp as its RemainHpData).
					["remain_hp"] = "{\"hp_list\":[]}",
					["kizuna_gage"] = new JsonArray(),
					["item_list"] = new JsonArray(),
					["active_items"] = new JsonArray(),
				};
				user["speedrun_run"] = run;
			}
			JsonObject floor = Floor(state, "speedrun", mission_id);
			run["mission_id"] = mission_id;
			run["floor"] = floor.DeepClone();
			run["start_point"] = Json.Int(run, "point");
			return new JsonObject
			{
				["result"] = 1,
				["next_floor"] = mission_id,
				["floorData"] = floor,
				["point"] = Json.Int(run, "point"),
			};
		}

		private static JsonObject SpeedrunRun(JsonObject user)
		{
			JsonObject run = user["speedrun_run"] as JsonObject;
			if (run == null)
			{
				throw ApiError.Refuse("40007", "進行中の追憶の回廊がありません。");
			}
			return run;
		}

		/// <summary>Keeps the party's remaining HP (JSON text) and kizuna gauges between floors.</summary>
		private static JsonObject UpdateSpeedrun(Call call)
		{
			JsonObject run = SpeedrunRun(call.User);
			run["remain_hp"] = call.Str("remain_hp");
			run["kizuna_gage"] = Json.Ints(ToInts(call.Longs("kizuna_gage")));
			return UserHandlers.Ok();
		}

		private static List<int> ToInts(List<long> values)
		{
			List<int> ints = new List<int>();
			foreach (long value in values) ints.Add((int)value);
			return ints;
		}

		/// <summary>
		/// The result of a floor: a clear gives experience, the floor's points (speedrun.json
		/// floor_point, plus its bonuses) and drops, and names the next floor (0 after the last);
		/// a retire or a wiped party ends the floor without them (next_floor is then the failed
		/// floor, whose number the client shows).
		/// </summary>
		private static JsonObject SpeedRunResult(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject run = SpeedrunRun(user);
			JsonObject data = state.File("speedrun");
			int status = call.Int("result_status");
			long mission_id = Json.Long(run, "mission_id");
			JsonObject floor = run["floor"] as JsonObject ?? new JsonObject();
			JsonObject action = ParseAction(call.Str("mission_action"));
			JsonObject answer = new JsonObject
			{
				["result"] = 1,
				["next_floor"] = 0,
				["exp"] = 0,
				["total_exp"] = Json.Int(user["user_info"], "exp"),
				["rank_up"] = 0,
				["point"] = 0,
				["speed_bonus"] = 0,
				["chain_bonus"] = 0,
				["damage_bonus"] = 0,
				["item_list"] = new JsonArray(),
			};
			if (status != 1 && status != 2)
			{
				answer["next_floor"] = mission_id;
				return answer;
			}
			int exp = Json.Int(floor, "exp");
			if (exp == 0) exp = Json.Int(data, "floor_exp");
			bool rank_up = Players.AddExp(state, user, exp);
			int point = Json.Int(data, "floor_point");
			int speed_bonus = Json.Int(action, "action_turn") > 0 && Json.Int(action, "action_turn") <= Json.Int(data, "speed_bonus_turns") ? Json.Int(data, "speed_bonus") : 0;
			int chain_bonus = Json.Int(action, "total_chain_count") * Json.Int(data, "chain_bonus_per_chain");
			int damage_bonus = Json.Int(action, "max_damage") >= Json.Int(data, "damage_bonus_border") && Json.Int(data, "damage_bonus_border") > 0 ? Json.Int(data, "damage_bonus") : 0;
			int floor_total = point + speed_bonus + chain_bonus + damage_bonus + Json.Int(action, "roulette_speedrun_point");
			run["point"] = Json.Int(run, "point") + floor_total;
			run["floor_point"] = floor_total;
			JsonArray items = new JsonArray();
			foreach (JsonObject enemy in FloorEnemies(floor))
			{
				foreach (JsonObject drop in Json.Objects(Json.Arr(enemy, "drop_item_list")))
				{
					long id = Json.Long(drop, "drop_id");
					if (id == 0) continue;
					int count = Math.Max(1, Json.Int(drop, "drop_cnt"));
					Players.Give(state, user, id, count);
					items.Add(new JsonObject { ["id"] = id, ["cnt"] = count });
					Json.Arr(run, "item_list").Add(new JsonObject { ["id"] = id, ["cnt"] = count });
				}
			}
			int floor_index;
			JsonObject area = AreaOf(state, mission_id, out floor_index);
			JsonArray floors = area == null ? new JsonArray() : Json.Arr(area, "floor_list");
			long next = floor_index >= 0 && floor_index + 1 < floors.Count ? Json.Long(floors[floor_index + 1], "mission_id") : 0;
			if (next == 0 && area != null)
			{
				// The last floor: the area is cleared.
				JsonArray cleared = Json.Arr(user, "speedrun_cleared");
				if (!Json.Contains(cleared, Json.Long(area, "area_id"))) cleared.Add(Json.Long(area, "area_id"));
			}
			answer["next_floor"] = next;
			answer["exp"] = exp;
			answer["total_exp"] = Json.Int(user["user_info"], "exp");
			answer["rank_up"] = rank_up ? 1 : 0;
			answer["point"] = point;
			answer["speed_bonus"] = speed_bonus;
			answer["chain_bonus"] = chain_bonus;
			answer["damage_bonus"] = damage_bonus;
			answer["item_list"] = items;
			return answer;
		}

		/// <summary>Gives up the run: its points are lost.</summary>
		private static JsonObject SpeedrunRetire(Call call)
		{
			JsonObject user = call.User;
			SpeedrunRun(user);
			user.Remove("speedrun_run");
			return UserHandlers.Ok();
		}

		/// <summary>Leaves the run between floors: its points become speedrun points (item 71000002).</summary>
		private static JsonObject SpeedrunComeBack(Call call)
		{
			JsonObject user = call.User;
			JsonObject run = SpeedrunRun(user);
			int point = Json.Int(run, "point");
			Players.AddItem(user, Players.SpeedrunPoint, point);
			user.Remove("speedrun_run");
			return new JsonObject { ["result"] = 1, ["point"] = point };
		}

		/// <summary>The unfinished run's floor and state, for the client to resume it; floor_point is the run's points at the
		/// floor's start, as startSpeedrun's point gave them (the map shows them; a purchase since lowers only point).</summary>
		private static JsonObject ReturnSpeedrun(Call call)
		{
			JsonObject run = SpeedrunRun(call.User);
			return new JsonObject
			{
				["result"] = 1,
				["resume_floor"] = (run["floor"] ?? new JsonObject()).DeepClone(),
				["kizuna_gage"] = Json.Arr(run, "kizuna_gage").DeepClone(),
				["point"] = Json.Int(run, "point"),
				["floor_point"] = Json.Int(run, "start_point"),
				["remain_hp"] = Json.Str(run, "remain_hp"),
				["item_list"] = Json.Arr(run, "item_list").DeepClone(),
			};
		}

		private static JsonObject GetActiveSpeedrunItem(Call call)
		{
			JsonObject user = call.User;
			JsonObject run = user["speedrun_run"] as JsonObject;
			JsonArray items = run == null ? new JsonArray() : (JsonArray)Json.Arr(run, "active_items").DeepClone();
			return new JsonObject { ["result"] = 1, ["items"] = items };
		}

		/// <summary>
		/// Buys an item of the strategy shop (shop.json products of manage shop 170600001; item_id is
		/// the good's item id, as the client sends it, or the product's place in that list, from 1,
		/// or its sale_item_id) with the run's points (the unbanked speedrun points, pay_item_id
		/// 71000002), at most limit_max_pay_count of each per run; the item works for the current run
		/// (speedrun.json active_items describes its effect).
		/// </summary>
		private static JsonObject BuySpeedrunShopItem(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject run = SpeedrunRun(user);
			int item_id = call.Int("item_id");
			List<JsonObject> products = ShopHandlers.Products(state, ShopHandlers.StrategyShop);
			JsonObject product = products.Find(p => Json.ToLong((p["item_id"] as JsonArray)?[0]) == item_id)
				?? (item_id >= 1 && item_id <= products.Count ? products[item_id - 1]
				: products.Find(p => Json.Int(p, "sale_item_id") == item_id));
			if (product == null)
			{
				throw ApiError.Refuse("40008", "購入できません。");
			}
			if (StrategyRemaining(run, product) <= 0)
			{
				throw ApiError.Refuse("40010", "この階層ではこれ以上購入できません。");
			}
			int price = Json.Int(product, "pay_count");
			int point = Json.Int(run, "point");
			if (point < price)
			{
				throw ApiError.Refuse("40009", "ポイントが足りません。");
			}
			run["point"] = point - price;
			JsonObject bought_counts = run["bought"] as JsonObject;
			if (bought_counts == null)
			{
				bought_counts = new JsonObject();
				run["bought"] = bought_counts;
			}
			string sale = Json.Str(product, "sale_item_id");
			bought_counts[sale] = Json.Int(bought_counts, sale) + 1;
			long bought = Json.ToLong((product["item_id"] as JsonArray)?[0]);
			JsonArray active = Json.Arr(run, "active_items");
			JsonObject row = Json.Find(active, "item_id", bought);
			if (row == null)
			{
				JsonObject effect = Json.Find(Json.Arr(state.File("speedrun"), "active_items"), "item_id", bought);
				row = effect == null ? new JsonObject { ["item_id"] = bought, ["item_name"] = Json.Str(product, "product_name"), ["item_txt"] = "", ["active_cnt"] = 0, ["effect_target"] = 0, ["effect_value"] = 0 }
					: (JsonObject)effect.DeepClone();
				row["active_cnt"] = 0;
				active.Add(row);
			}
			JsonArray counts = product["count"] as JsonArray;
			row["active_cnt"] = Json.Int(row, "active_cnt") + (counts == null || counts.Count == 0 ? 1 : (int)Json.ToLong(counts[0]));
			return UserHandlers.Ok();
		}

		/// <summary>How many more of a strategy shop product the run may buy (its limit_max_pay_count
		/// is the limit per run).</summary>
		private static int StrategyRemaining(JsonObject run, JsonObject product)
		{
			int limit = Json.Int(product, "limit_max_pay_count");
			if (Json.Int(product, "buy_limit_flg") == 0) return int.MaxValue;
			JsonObject bought = run == null ? null : run["bought"] as JsonObject;
			return limit - (bought == null ? 0 : Json.Int(bought, Json.Str(product, "sale_item_id")));
		}

		/// <summary>A strategy shop product as the client reads it: limit_max_pay_count is what the
		/// user's current run may still buy.</summary>
		public static JsonObject StrategyProduct(JsonObject user, JsonObject product)
		{
			JsonObject copy = (JsonObject)product.DeepClone();
			if (Json.Int(product, "buy_limit_flg") != 0)
			{
				copy["limit_max_pay_count"] = Math.Max(0, StrategyRemaining(user["speedrun_run"] as JsonObject, product));
			}
			return copy;
		}
	}
}
