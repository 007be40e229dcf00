// Stand-in for the game's server: the memoria (costume and weapon), character and boost calls.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class MemoriaHandlers
	{
		/// <summary>The item that raises a skill level by one (the "skill raiser").</summary>
		public const int SkillRaiser = 70400001;
		public const int MaxRack = 10;
		public const int MaxSkillLevel = 5;

		public static void Register(Dictionary<string, Handler> table)
		{
			table["memoria/getAllInventory"] = GetAllInventory;
			table["memoria/powerup"] = Powerup;
			table["tutorial/powerup"] = TutorialPowerup;
			table["memoria/evolution"] = Evolution;
			table["memoria/awake"] = Awake;
			table["memoria/skillLevel"] = SkillLevel;
			table["memoria/dismantle"] = Dismantle;
			table["memoria/setFavorite"] = SetFavorite;
			table["memoria/setMain"] = SetMain;
			table["memoria/refreshNew"] = RefreshNew;
			table["memoria/getRestorationList"] = GetRestorationList;
			table["memoria/restorationMemoria"] = RestorationMemoria;
			table["memoria/symbolPowerUp"] = SymbolPowerUp;
			table["character/getCharacterData"] = GetCharacterData;
			table["character/getCharacterList"] = GetCharacterList;
			table["character/resetNewCharacter"] = ResetNewCharacter;
			table["character/getIntimacyRewardInfo"] = c => UserHandlers.Ok(c.User);
			table["character/getPresent"] = c => UserHandlers.Ok(c.User);
			table["character/sendPresent"] = SendPresent;
			table["character/checkIntimacy"] = CheckIntimacy;
			table["character/getPauseData"] = GetPauseData;
			table["character/setAvatar"] = SetAvatar;
			table["boost/getList"] = GetBoostList;
		}

		/// <summary>The user's memoria of the instance id; refused when the user has none.</summary>
		private static JsonObject OwnEquip(JsonObject user, long instance_id)
		{
			JsonObject equip = Players.FindEquip(user, instance_id);
			if (equip == null)
			{
				throw ApiError.Refuse("30001", "メモリアが見つかりません。");
			}
			return equip;
		}

		/// <summary>True when the memoria is in a quest, arena or speedrun party.</summary>
		public static bool InParty(JsonObject user, long instance_id)
		{
			foreach (string key in new string[] { "parties", "speedrun_parties" })
			{
				foreach (JsonNode party in Json.Arr(user, key))
				{
					foreach (JsonObject unit in Json.Objects(party as JsonArray))
					{
						if (Json.Long(unit, "costume") == instance_id || Json.Long(unit, "weapon") == instance_id) return true;
					}
				}
			}
			foreach (string key in new string[] { "arena_attack_party", "arena_defense_party" })
			{
				foreach (JsonObject unit in Json.Objects(Json.Arr(user, key)))
				{
					if (Json.Long(unit, "costume") == instance_id || Json.Long(unit, "weapon") == instance_id) return true;
				}
			}
			return false;
		}

		/// <summary>A memoria that may be used up (sold, dismantled, fed): not locked, not main, in no party.</summary>
		private static void CheckConsumable(JsonObject user, JsonObject equip)
		{
			int status = Json.Int(equip, "status");
			if (status != 0)
			{
				throw ApiError.Refuse("30002", "ロック中またはメインのメモリアは使えません。");
			}
			if (InParty(user, Json.Long(equip, "instance_id")))
			{
				throw ApiError.Refuse("30003", "パーティに編成中のメモリアは使えません。");
			}
		}

		// ---- inventory ----

		private static JsonObject GetAllInventory(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject
			{
				["result"] = 1,
				["weapons"] = Players.EquipDataList(Json.Arr(user, "weapons")),
				["costumes"] = Players.EquipDataList(Json.Arr(user, "costumes")),
				["characters"] = CharacterDataList(user, 0),
				["defence_party"] = Json.Arr(user, "arena_defense_party").DeepClone(),
			};
		}

		/// <summary>The user's characters as List&lt;CharacterData&gt; (all, or the one id).</summary>
		private static JsonArray CharacterDataList(JsonObject user, long only_id)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject character in Json.Objects(Json.Arr(user, "characters")))
			{
				if (only_id != 0 && Json.Long(character, "master_id") != only_id) continue;
				list.Add(Json.Pick(character, "master_id", "intimacy", "status", "avatar_id", "avatar_acce_id"));
			}
			return list;
		}

		// ---- level, rarity, awakening, skills ----

		/// <summary>
		/// Raises the level powerup_times times (up to the rarity's highest level); each step from
		/// level L costs the master powerup row of level L + 1 (item master_id, num).
		/// </summary>
		private static JsonObject Powerup(Call call)
		{
			return DoPowerup(call, false);
		}

		private static JsonObject TutorialPowerup(Call call)
		{
			return DoPowerup(call, true);
		}

		private static JsonObject DoPowerup(Call call, bool is_tutorial)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject equip = OwnEquip(user, call.Long("instance_id"));
			int times = Math.Max(1, call.Int("powerup_times"));
			int level = Json.Int(equip, "level");
			int max_level = Players.MaxLevel(state, Json.Long(equip, "master_id"), Json.Int(equip, "rarity"));
			JsonArray table = state.Master["powerup"] as JsonArray ?? new JsonArray();
			if (level + times > max_level)
			{
				throw ApiError.Refuse("30004", "これ以上レベルを上げられません。");
			}
			Dictionary<long, int> cost = new Dictionary<long, int>();
			for (int step = 0; step < times; step++)
			{
				int index = level + step; // the row of level (level + step + 1)
				if (index >= table.Count) break;
				long item = Json.Long(table[index], "master_id");
				int num = Json.Int(table[index], "num");
				if (item == 0 || num == 0) continue;
				cost[item] = (cost.ContainsKey(item) ? cost[item] : 0) + num;
			}
			// In the tutorial the first strengthening is free.
			if (!is_tutorial)
			{
				foreach (KeyValuePair<long, int> pay in cost)
				{
					if (Players.ItemCount(user, pay.Key) < pay.Value)
					{
						throw ApiError.Refuse("30005", "強化素材が足りません。");
					}
				}
				foreach (KeyValuePair<long, int> pay in cost) Players.TrySpend(user, pay.Key, pay.Value);
			}
			equip["level"] = level + times;
			JsonObject answer = new JsonObject
			{
				["equip_data"] = Players.EquipData(equip),
				["item_info"] = Players.ItemCounts(user, cost.Keys),
			};
			if (is_tutorial)
			{
				user["tutorial_flag"] = Json.Int(user, "tutorial_flag") + 1;
				answer["result"] = 1;
			}
			else
			{
				answer["bonus_message"] = new JsonArray();
			}
			return answer;
		}

		/// <summary>
		/// The evolution cost of a memoria as the client looks it up: a row for its own id, else
		/// for weapons the row 30000 + attribute (last digit), else the costume row (id up to 29999),
		/// always of its current rarity.
		/// </summary>
		private static JsonObject EvolutionRow(GameState state, JsonObject equip)
		{
			long id = Json.Long(equip, "master_id");
			int rarity = Json.Int(equip, "rarity");
			JsonObject costume_row = null, weapon_row = null;
			foreach (JsonObject row in Json.Objects(state.Master["evolution"] as JsonArray))
			{
				if (Json.Int(row, "rarity") != rarity) continue;
				long memoria_id = Json.Long(row, "memoria_id");
				if (memoria_id == id) return row;
				if (memoria_id > 29999 && memoria_id <= 99999 && memoria_id == 30000 + id % 10) weapon_row = row;
				if (memoria_id <= 29999) costume_row = row;
			}
			return GameState.Kind(id) == GameState.KindWeapon ? weapon_row : costume_row;
		}

		/// <summary>Raises the rarity by one (up to 6) at the master evolution cost; the level starts again at 1
		/// (the client shows the evolved memoria at level 1, and its sell value counts the earlier rarities
		/// as fully levelled).</summary>
		private static JsonObject Evolution(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject equip = OwnEquip(user, call.Long("instance_id"));
			int rarity = Json.Int(equip, "rarity");
			JsonObject row = EvolutionRow(state, equip);
			if (rarity >= 6 || row == null)
			{
				throw ApiError.Refuse("30006", "これ以上進化できません。");
			}
			if (Json.Int(equip, "level") < Players.MaxLevel(state, Json.Long(equip, "master_id"), rarity))
			{
				throw ApiError.Refuse("30007", "レベルが最大になっていません。");
			}
			List<long> used = new List<long>();
			foreach (JsonObject cost in Json.Objects(row["cost_item_list"] as JsonArray))
			{
				if (Players.ItemCount(user, Json.Long(cost, "master_id")) < Json.Int(cost, "num"))
				{
					throw ApiError.Refuse("30008", "進化素材が足りません。");
				}
				used.Add(Json.Long(cost, "master_id"));
			}
			foreach (JsonObject cost in Json.Objects(row["cost_item_list"] as JsonArray))
			{
				Players.TrySpend(user, Json.Long(cost, "master_id"), Json.Int(cost, "num"));
			}
			equip["rarity"] = rarity + 1;
			equip["level"] = 1;
			return new JsonObject
			{
				["result"] = 1,
				["equip_data"] = Players.EquipData(equip),
				["item_info"] = Players.ItemCounts(user, used),
			};
		}

		/// <summary>
		/// Awakening: the master awake row of the memoria names the materials (memorias of a master
		/// id with at least a rack) and the memoria it becomes; the materials are used up.
		/// </summary>
		private static JsonObject Awake(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject equip = OwnEquip(user, call.Long("instance_id"));
			JsonObject row = Json.Find(state.Master["awake"] as JsonArray, "memoria_id", Json.Long(equip, "master_id"));
			if (row == null)
			{
				throw ApiError.Refuse("30009", "このメモリアは覚醒できません。");
			}
			List<long> material_ids = call.Longs("material_ids");
			List<JsonObject> materials = new List<JsonObject>();
			foreach (long material_id in material_ids)
			{
				JsonObject material = OwnEquip(user, material_id);
				if (material_id == Json.Long(equip, "instance_id"))
				{
					throw ApiError.Refuse("30010", "素材が正しくありません。");
				}
				CheckConsumable(user, material);
				materials.Add(material);
			}
			foreach (JsonObject need in Json.Objects(row["material_datas"] as JsonArray))
			{
				JsonObject match = materials.Find(m => Json.Long(m, "master_id") == Json.Long(need, "master_id") && Json.Int(m, "rack") >= Json.Int(need, "ruck"));
				if (match == null)
				{
					throw ApiError.Refuse("30011", "覚醒素材が足りません。");
				}
				materials.Remove(match);
				Players.RemoveEquip(user, Json.Long(match, "instance_id"));
			}
			long after = Json.Long(row, "after_memoria_id");
			equip["master_id"] = after;
			JsonObject after_master = Players.EquipMaster(state, after);
			if (after_master != null)
			{
				equip["rarity"] = Math.Max(Json.Int(equip, "rarity"), Json.Int(after_master, "rarity"));
			}
			return new JsonObject
			{
				["result"] = 1,
				["equip_data"] = Players.EquipData(equip),
				["item_info"] = new JsonArray(),
			};
		}

		/// <summary>
		/// Raises skill levels: with a material memoria (used up) the rack rises by one and one skill
		/// level; without, each of lvlup_cnt skill raisers (item 70400001) raises one skill level.
		/// </summary>
		private static JsonObject SkillLevel(Call call)
		{
			JsonObject user = call.User;
			JsonObject equip = OwnEquip(user, call.Long("instance_id"));
			long material_id = call.Long("material_instance_id");
			int raises;
			if (material_id != 0)
			{
				JsonObject material = OwnEquip(user, material_id);
				if (material_id == Json.Long(equip, "instance_id"))
				{
					throw ApiError.Refuse("30010", "素材が正しくありません。");
				}
				CheckConsumable(user, material);
				Players.RemoveEquip(user, material_id);
				equip["rack"] = Math.Min(MaxRack, Json.Int(equip, "rack") + 1);
				raises = 1;
			}
			else
			{
				raises = Math.Max(1, call.Int("lvlup_cnt"));
				if (!Players.TrySpend(user, SkillRaiser, raises))
				{
					throw ApiError.Refuse("30012", "スキル強化アイテムが足りません。");
				}
			}
			JsonArray levels = Json.Arr((JsonObject)Json.Arr(equip, "skill_level_list")[0], "skill_level");
			for (int i = 0; i < raises; i++)
			{
				int lowest = -1;
				for (int slot = 0; slot < levels.Count; slot++)
				{
					int value = (int)Json.ToLong(levels[slot]);
					if (value < MaxSkillLevel && (lowest < 0 || value < (int)Json.ToLong(levels[lowest]))) lowest = slot;
				}
				if (lowest < 0) break;
				levels[lowest] = (int)Json.ToLong(levels[lowest]) + 1;
			}
			return new JsonObject
			{
				["result"] = 1,
				["equip_data"] = Players.EquipData(equip),
				["item_info"] = Players.ItemCounts(user, new long[] { SkillRaiser }),
			};
		}

		/// <summary>
		/// Sells memorias for what the client shows: the master dismantle items, plus a third of the
		/// strengthening stones spent on them (powerup costs from the base rarity to the current level).
		/// </summary>
		private static JsonObject Dismantle(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			List<long> ids = call.Longs("costumes");
			ids.AddRange(call.Longs("weapons"));
			if (ids.Count == 0)
			{
				throw ApiError.Refuse("30013", "売却するメモリアを選んでください。");
			}
			List<JsonObject> sold = new List<JsonObject>();
			foreach (long id in ids)
			{
				JsonObject equip = OwnEquip(user, id);
				CheckConsumable(user, equip);
				sold.Add(equip);
			}
			Dictionary<long, int> gained = new Dictionary<long, int>();
			gained[Players.Stone] = 0;
			foreach (JsonObject equip in sold)
			{
				JsonObject row = Json.Find(state.Master["dismantle"] as JsonArray, "master_id", Json.Long(equip, "master_id"));
				foreach (JsonObject item in Json.Objects(row == null ? null : row["item_list"] as JsonArray))
				{
					long item_id = Json.Long(item, "master_id");
					gained[item_id] = (gained.ContainsKey(item_id) ? gained[item_id] : 0) + Json.Int(item, "num");
				}
				gained[Players.Stone] += StrengthenStones(state, equip);
				Players.RemoveEquip(user, Json.Long(equip, "instance_id"));
			}
			foreach (KeyValuePair<long, int> item in gained) Players.AddItem(user, item.Key, item.Value);
			return new JsonObject
			{
				["result"] = 1,
				["item_info"] = Players.ItemCounts(user, gained.Keys),
			};
		}

		private static int StrengthenStones(GameState state, JsonObject equip)
		{
			JsonArray table = state.Master["powerup"] as JsonArray ?? new JsonArray();
			JsonObject master = Players.EquipMaster(state, Json.Long(equip, "master_id"));
			int base_rarity = master == null ? 1 : Math.Max(1, Json.Int(master, "rarity"));
			int rarity = Json.Int(equip, "rarity");
			int total = 0;
			for (int r = base_rarity; r <= rarity; r++)
			{
				int steps = r == rarity ? Json.Int(equip, "level") - 1 : Players.MaxLevel(state, Json.Long(equip, "master_id"), r) - 1;
				for (int i = 0; i < steps && 1 + i < table.Count; i++)
				{
					total += Json.Int(table[1 + i], "num");
				}
			}
			return total / 3;
		}

		// ---- flags ----

		/// <summary>Toggles the lock (status 0 ok, 1 lock, 2 main, 3 main and lock).</summary>
		private static JsonObject SetFavorite(Call call)
		{
			JsonObject equip = OwnEquip(call.User, call.Long("instance_id"));
			int status = Json.Int(equip, "status");
			equip["status"] = status ^ 1;
			return UserHandlers.Ok();
		}

		/// <summary>Makes the memoria the main one of its list (shown to other players), keeping locks.</summary>
		private static JsonObject SetMain(Call call)
		{
			JsonObject user = call.User;
			JsonObject equip = OwnEquip(user, call.Long("instance_id"));
			foreach (JsonObject other in Json.Objects(Json.Arr(user, Players.EquipListName(Json.Long(equip, "master_id")))))
			{
				other["status"] = Json.Int(other, "status") & 1;
			}
			equip["status"] = (Json.Int(equip, "status") & 1) | 2;
			return UserHandlers.Ok();
		}

		private static JsonObject RefreshNew(Call call)
		{
			JsonObject user = call.User;
			foreach (string list in new string[] { "costumes", "weapons" })
			{
				foreach (JsonObject equip in Json.Objects(Json.Arr(user, list))) equip["is_new"] = 0;
			}
			return UserHandlers.Ok();
		}

		// ---- piece restoration ----

		private static JsonObject GetRestorationList(Call call)
		{
			JsonObject user = call.User;
			JsonArray list = new JsonArray();
			foreach (JsonObject recipe in Json.Objects(Json.Arr(call.State.File("exchange"), "restoration_list")))
			{
				JsonObject row = (JsonObject)recipe.DeepClone();
				row["user_hold_count"] = Players.ItemCount(user, Json.Long(recipe, "use_item_id"));
				list.Add(row);
			}
			return new JsonObject { ["result"] = 1, ["restoration_list"] = list };
		}

		/// <summary>Turns comp_val pieces (use_item_id) into the memoria change_item_id (status 7 when first got).</summary>
		private static JsonObject RestorationMemoria(Call call)
		{
			JsonObject user = call.User;
			JsonObject recipe = Json.Find(Json.Arr(call.State.File("exchange"), "restoration_list"), "restoration_id", call.Int("restoration_id"));
			if (recipe == null)
			{
				throw ApiError.Refuse("30014", "復元できません。");
			}
			if (!Players.TrySpend(user, Json.Long(recipe, "use_item_id"), Json.Int(recipe, "comp_val")))
			{
				throw ApiError.Refuse("30015", "欠片が足りません。");
			}
			JsonArray made = new JsonArray();
			foreach (JsonObject data in Players.GiveFirstMarked(call.State, user, Json.Long(recipe, "change_item_id"), 1))
			{
				made.Add(data);
			}
			return new JsonObject { ["result"] = 1, ["memoria_list"] = made };
		}

		// ---- symbols ----

		/// <summary>Raises a symbol (on one of the user's memorias) by powerup_times levels; each level costs its
		/// symbol_cost "coin" in strengthening stones (the client pays the symbol page's cost in them).</summary>
		private static JsonObject SymbolPowerUp(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			long instance_id = call.Long("instance_id");
			JsonObject symbol = null;
			foreach (string list in new string[] { "costumes", "weapons" })
			{
				foreach (JsonObject equip in Json.Objects(Json.Arr(user, list)))
				{
					symbol = symbol ?? Json.Find(equip["symbol"] as JsonArray, "instance_id", instance_id);
				}
			}
			if (symbol == null)
			{
				throw ApiError.Refuse("30016", "紋章が見つかりません。");
			}
			int times = Math.Max(1, call.Int("powerup_times"));
			int level = Json.Int(symbol, "level");
			int cost = 0;
			for (int i = 1; i <= times; i++)
			{
				JsonObject row = state.MasterRow("symbol_cost", "level", level + i);
				if (row == null)
				{
					throw ApiError.Refuse("30017", "これ以上強化できません。");
				}
				cost += Json.Int(row, "coin");
			}
			if (!Players.TrySpend(user, Players.Stone, cost))
			{
				throw ApiError.Refuse("30018", "強化素材が足りません。");
			}
			JsonArray results = new JsonArray();
			for (int i = 0; i < times; i++)
			{
				symbol["level"] = Json.Int(symbol, "level") + 1;
				JsonArray effects = Json.Arr(symbol, "sub_effect");
				JsonObject raised = new JsonObject { ["param_type"] = 1 + (Json.Int(symbol, "level") % 6), ["value"] = 1, ["level"] = 1 };
				JsonObject same = Json.Find(effects, "param_type", Json.Int(raised, "param_type"));
				if (same != null)
				{
					same["value"] = Json.Int(same, "value") + 1;
					same["level"] = Json.Int(same, "level") + 1;
					raised = (JsonObject)same.DeepClone();
				}
				else
				{
					effects.Add(raised.DeepClone());
				}
				results.Add(new JsonObject { ["result"] = 1, ["sub_effect"] = raised });
			}
			return new JsonObject { ["result"] = 1, ["symblo_data"] = symbol.DeepClone(), ["result_list"] = results };
		}

		// ---- characters ----

		private static JsonObject GetCharacterData(Call call)
		{
			JsonObject user = call.User;
			long id;
			long.TryParse(call.Str("character_id"), out id);
			JsonArray list = CharacterDataList(user, id);
			if (id != 0 && list.Count == 0)
			{
				throw ApiError.Refuse("30019", "キャラクターが見つかりません。");
			}
			return new JsonObject { ["result"] = 1, ["character_data"] = list };
		}

		private static JsonObject GetCharacterList(Call call)
		{
			JsonObject user = call.User;
			long id;
			long.TryParse(call.Str("character_id"), out id);
			JsonArray list = new JsonArray();
			foreach (JsonObject character in Json.Objects(Json.Arr(user, "characters")))
			{
				if (id != 0 && Json.Long(character, "master_id") != id) continue;
				list.Add(Json.Pick(character, "master_id", "intimacy", "status", "new_episode_num"));
			}
			return new JsonObject { ["result"] = 1, ["character_data"] = list };
		}

		/// <summary>Clears the "new" mark (status 6) of the characters named (comma-separated; 0 or empty: all).</summary>
		private static JsonObject ResetNewCharacter(Call call)
		{
			JsonObject user = call.User;
			List<long> ids = call.Longs("character_id");
			foreach (JsonObject character in Json.Objects(Json.Arr(user, "characters")))
			{
				bool named = ids.Count == 0 || ids.Contains(0) || ids.Contains(Json.Long(character, "master_id"));
				if (named && Json.Int(character, "status") == 6) character["status"] = 1;
			}
			return UserHandlers.Ok();
		}

		/// <summary>Gives one present item to a character: intimacy rises by the settings' present_intimacy.</summary>
		private static JsonObject SendPresent(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject character = Json.Find(Json.Arr(user, "characters"), "master_id", call.Int("character_id"));
			if (character == null)
			{
				throw ApiError.Refuse("30019", "キャラクターが見つかりません。");
			}
			if (!Players.TrySpend(user, call.Int("present_id"), 1))
			{
				throw ApiError.Refuse("30020", "プレゼントを持っていません。");
			}
			AddIntimacy(state, user, character, Math.Max(1, Json.Int(state.Settings, "present_intimacy")));
			return UserHandlers.Ok();
		}

		/// <summary>Adds intimacy and, when a rank is gained, notes it for character/checkIntimacy: the ranks gained (master
		/// thresholds crossed) since the last check, which the client takes from the character's rank for the rank before.</summary>
		public static void AddIntimacy(GameState state, JsonObject user, JsonObject character, int points)
		{
			int before = Json.Int(character, "intimacy");
			int after = before + points;
			character["intimacy"] = after;
			int rank_up = 0;
			foreach (JsonObject rank in Json.Objects(state.Master["character_intimacy_rank"] as JsonArray))
			{
				int threshold = Json.Int(rank, "intimacy");
				if (before < threshold && after >= threshold) rank_up++;
			}
			if (rank_up == 0) return;
			JsonArray pending = Json.Arr(user, "pending_intimacy");
			JsonObject row = Json.Find(pending, "master_id", Json.Long(character, "master_id"));
			if (row == null)
			{
				row = new JsonObject { ["master_id"] = Json.Long(character, "master_id"), ["intimacy"] = 0, ["is_rankup"] = 0, ["item"] = new JsonArray() };
				pending.Add(row);
			}
			row["intimacy"] = Json.Int(row, "intimacy") + rank_up;
			row["is_rankup"] = 1;
		}

		/// <summary>The intimacy changes since the last check (then forgotten).</summary>
		private static JsonObject CheckIntimacy(Call call)
		{
			JsonObject user = call.User;
			JsonArray pending = Json.Arr(user, "pending_intimacy");
			user["pending_intimacy"] = new JsonArray();
			return new JsonObject { ["result"] = 1, ["add_result"] = pending };
		}

		/// <summary>The dress-up choices of a character: its costumes the user owns, the user's accessories, every pose.</summary>
		private static JsonObject GetPauseData(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			long character_id = call.Int("character_id");
			List<int> costumes = new List<int>();
			foreach (JsonObject equip in Json.Objects(Json.Arr(user, "costumes")))
			{
				JsonObject master = Players.EquipMaster(state, Json.Long(equip, "master_id"));
				int id = Json.Int(equip, "master_id");
				if (master != null && Json.Long(master, "character_id") == character_id && !costumes.Contains(id)) costumes.Add(id);
			}
			JsonArray poses = new JsonArray();
			foreach (JsonObject pose in Json.Objects(state.Master["pause"] as JsonArray))
			{
				poses.Add(new JsonObject { ["pause_id"] = Json.Int(pose, "pause_id") });
			}
			return new JsonObject
			{
				["result"] = 1,
				["costume_list"] = Json.Ints(costumes),
				["accesary_list"] = Json.Arr(user, "accessories").DeepClone(),
				["pause_list"] = poses,
			};
		}

		/// <summary>Saves a character's look: its avatar (costume) and accessories (zeros dropped).</summary>
		private static JsonObject SetAvatar(Call call)
		{
			JsonObject user = call.User;
			JsonObject character = Json.Find(Json.Arr(user, "characters"), "master_id", call.Int("character_id"));
			if (character == null)
			{
				throw ApiError.Refuse("30019", "キャラクターが見つかりません。");
			}
			character["avatar_id"] = call.Int("costume");
			character["hair_id"] = call.Int("hair_id");
			JsonArray accessories = new JsonArray();
			for (int i = 1; i <= 7; i++)
			{
				int id = call.Int("accessory_" + i);
				if (id != 0) accessories.Add(id);
			}
			character["avatar_acce_id"] = accessories;
			return UserHandlers.Ok();
		}

		// ---- boosts ----

		/// <summary>The boosts (campaign bonuses) of quest.json of a type (0: all).</summary>
		private static JsonObject GetBoostList(Call call)
		{
			JsonObject user = call.User;
			int type = call.Int("type");
			JsonArray list = new JsonArray();
			foreach (JsonObject boost in Json.Objects(Json.Arr(call.State.File("quest"), "boost_list")))
			{
				if (type == 0 || Json.Int(boost, "type") == type) list.Add(boost.DeepClone());
			}
			return new JsonObject { ["result"] = 1, ["data"] = list };
		}
	}
}
