// Stand-in for the game's server: the rules on a player's record shared by the handlers (items, stamina, memorias, prizes).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A player's record is a copy of new_user.json: user_info, items [{master_id, num}], stamina_list,
	/// characters, costumes and weapons (EquipData), parties, gifts and the rest. These helpers keep
	/// its rules in one place.
	/// </summary>
	public static class Players
	{
		public const int FreeGem = 70100001;
		public const int PaidGem = 70100002;
		/// <summary>The gem count the shop and the gacha read: free and paid gems together.</summary>
		public const int Gem = 70100003;
		/// <summary>The strengthening stone: the cost of levels, what selling memorias gives.</summary>
		public const int Stone = 70200001;
		public const int Ticket = 70500001;
		public const int FriendPoint = 70600001;
		public const int Medal = 70800001;
		public const int SpeedrunPoint = 71000002;

		// ---- items ----

		public static int ItemCount(JsonObject user, long item_id)
		{
			if (item_id == Gem)
			{
				return ItemCount(user, FreeGem) + ItemCount(user, PaidGem);
			}
			return Json.Int(Json.Find(Json.Arr(user, "items"), "master_id", item_id), "num");
		}

		/// <summary>Adds (or with a negative count takes) items; gems given as 70100003 are free gems.</summary>
		public static void AddItem(JsonObject user, long item_id, int count)
		{
			if (item_id == Gem)
			{
				item_id = FreeGem;
			}
			JsonArray items = Json.Arr(user, "items");
			JsonObject row = Json.Find(items, "master_id", item_id);
			if (row == null)
			{
				row = new JsonObject { ["master_id"] = item_id, ["num"] = 0 };
				items.Add(row);
			}
			row["num"] = Math.Max(0, Json.Int(row, "num") + count);
		}

		/// <summary>Takes count items if the user has them (gems: paid ones first, as the client counts a draw's price);
		/// false and nothing taken otherwise.</summary>
		public static bool TrySpend(JsonObject user, long item_id, int count)
		{
			if (count <= 0) return true;
			if (ItemCount(user, item_id) < count) return false;
			if (item_id == Gem)
			{
				int paid = Math.Min(count, ItemCount(user, PaidGem));
				AddItem(user, PaidGem, -paid);
				AddItem(user, FreeGem, -(count - paid));
				return true;
			}
			AddItem(user, item_id, -count);
			return true;
		}

		/// <summary>The user's items as the client's List&lt;UserItem&gt;, with the gem total as 70100003.</summary>
		public static JsonArray ItemList(JsonObject user)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject row in Json.Objects(Json.Arr(user, "items")))
			{
				if (Json.Long(row, "master_id") == Gem) continue;
				list.Add(new JsonObject { ["master_id"] = Json.Long(row, "master_id"), ["num"] = Json.Int(row, "num") });
			}
			list.Add(new JsonObject { ["master_id"] = Gem, ["num"] = ItemCount(user, Gem) });
			return list;
		}

		/// <summary>The named items as List&lt;DicEvolutionCost&gt; {master_id, num}: what is left after a use.</summary>
		public static JsonArray ItemCounts(JsonObject user, IEnumerable<long> item_ids)
		{
			JsonArray list = new JsonArray();
			HashSet<long> seen = new HashSet<long>();
			foreach (long id in item_ids)
			{
				if (!seen.Add(id)) continue;
				list.Add(new JsonObject { ["master_id"] = id, ["num"] = ItemCount(user, id) });
			}
			return list;
		}

		// ---- stamina (stamina_list[0]) and arena points (stamina_list[1]) ----

		/// <summary>Adds the points recovered since last_recover (one per revocer_interval seconds) up to max.</summary>
		public static JsonObject Stamina(GameState state, JsonObject user, int index)
		{
			JsonArray list = Json.Arr(user, "stamina_list");
			if (index >= list.Count) return new JsonObject();
			JsonObject stamina = (JsonObject)list[index];
			int now = state.Now;
			int current = Json.Int(stamina, "current");
			int max = Json.Int(stamina, "max");
			int interval = Json.Int(stamina, "revocer_interval");
			int last = Json.Int(stamina, "last_recover");
			if (current >= max || interval <= 0)
			{
				stamina["last_recover"] = now;
			}
			else if (now > last)
			{
				int gained = (now - last) / interval;
				if (current + gained >= max)
				{
					stamina["current"] = max;
					stamina["last_recover"] = now;
				}
				else
				{
					stamina["current"] = current + gained;
					stamina["last_recover"] = last + gained * interval;
				}
			}
			return stamina;
		}

		/// <summary>Takes points of stamina_list[index] if there are enough.</summary>
		public static bool TrySpendStamina(GameState state, JsonObject user, int index, int points)
		{
			JsonObject stamina = Stamina(state, user, index);
			int current = Json.Int(stamina, "current");
			if (points <= 0) return true;
			if (current < points) return false;
			if (current >= Json.Int(stamina, "max"))
			{
				// The recovery clock starts when the stamina drops below full.
				stamina["last_recover"] = state.Now;
			}
			stamina["current"] = current - points;
			return true;
		}

		// ---- experience and rank ----

		/// <summary>Adds experience and raises the level by the user_rank table; true when the level rose.</summary>
		public static bool AddExp(GameState state, JsonObject user, int exp)
		{
			JsonObject info = Json.Obj(user, "user_info");
			int total = Json.Int(info, "exp") + Math.Max(0, exp);
			info["exp"] = total;
			int level = Json.Int(info, "level");
			int new_level = level;
			foreach (JsonObject rank in Json.Objects(state.Master["user_rank"] as JsonArray))
			{
				if (Json.Int(rank, "exp") <= total && Json.Int(rank, "user_rank") > new_level)
				{
					new_level = Json.Int(rank, "user_rank");
				}
			}
			if (new_level == level) return false;
			info["level"] = new_level;
			// Each new rank below the top one sets the stamina's maximum from the table and adds it to the current
			// stamina, and sets the arena points' maximum and current to its arena figure, as the client's result does
			// (ResultGetReward).
			JsonObject stamina = Stamina(state, user, 0);
			JsonObject arena = Stamina(state, user, 1);
			for (int rank = level + 1; rank <= new_level; rank++)
			{
				JsonObject row = state.MasterRow("user_rank", "user_rank", rank);
				if (row == null || state.MasterRow("user_rank", "user_rank", rank + 1) == null) continue;
				stamina["max"] = Json.Int(row, "stamina");
				stamina["current"] = Json.Int(stamina, "current") + Json.Int(row, "stamina");
				arena["max"] = Json.Int(row, "arena");
				arena["current"] = Json.Int(row, "arena");
			}
			stamina["last_recover"] = state.Now;
			return true;
		}

		// ---- memorias (costumes and weapons) ----

		/// <summary>
		/// A new symbol (level 1) set on the user's main weapon when quest/equipSymbol chose place 2,
		/// else on the main costume: symbols live on memorias.
		/// </summary>
		public static JsonObject NewSymbol(JsonObject user, long master_id)
		{
			JsonObject equip = MainEquip(user, Json.Int(user, "symbol_equip_place") == 2 ? "weapons" : "costumes");
			if (equip == null) return null;
			long instance_id = Json.Long(user, "next_instance_id");
			user["next_instance_id"] = instance_id + 1;
			JsonObject symbol = new JsonObject
			{
				["instance_id"] = instance_id,
				["master_id"] = master_id,
				["level"] = 1,
				["sub_effect"] = new JsonArray(),
				["status"] = 0,
				["item_type"] = GameState.Kind(Json.Long(equip, "master_id")),
				["item"] = Json.Long(equip, "instance_id"),
			};
			Json.Arr(equip, "symbol").Add(symbol);
			return symbol;
		}

		/// <summary>"costumes" for kind 2, "weapons" for kind 3.</summary>
		public static string EquipListName(long master_id_or_kind)
		{
			int kind = master_id_or_kind >= 10000000 ? GameState.Kind(master_id_or_kind) : (int)master_id_or_kind;
			return kind == GameState.KindWeapon ? "weapons" : "costumes";
		}

		/// <summary>The user's memoria with the instance id, in either list, or null.</summary>
		public static JsonObject FindEquip(JsonObject user, long instance_id)
		{
			JsonObject found = Json.Find(Json.Arr(user, "costumes"), "instance_id", instance_id);
			return found ?? Json.Find(Json.Arr(user, "weapons"), "instance_id", instance_id);
		}

		public static bool RemoveEquip(JsonObject user, long instance_id)
		{
			foreach (string list_name in new string[] { "costumes", "weapons" })
			{
				JsonArray list = Json.Arr(user, list_name);
				JsonObject found = Json.Find(list, "instance_id", instance_id);
				if (found != null)
				{
					list.Remove(found);
					return true;
				}
			}
			return false;
		}

		/// <summary>True when the user's costumes and weapons leave room for this many more memorias.</summary>
		public static bool HasRoom(JsonObject user, int memorias)
		{
			int owned = Json.Arr(user, "costumes").Count + Json.Arr(user, "weapons").Count;
			return memorias == 0 || owned + memorias <= Json.Int(user, "costume_max") + Json.Int(user, "weapon_max");
		}

		/// <summary>The master row of a costume or weapon.</summary>
		public static JsonObject EquipMaster(GameState state, long master_id)
		{
			return GameState.Kind(master_id) == GameState.KindWeapon
				? state.MasterRow("weapon", "weapon_id", master_id)
				: state.MasterRow("costume", "costume_id", master_id);
		}

		/// <summary>A new memoria of the master id at level 1, added to the user's costumes or weapons.</summary>
		public static JsonObject NewEquip(GameState state, JsonObject user, long master_id)
		{
			JsonObject master = EquipMaster(state, master_id);
			long instance_id = Json.Long(user, "next_instance_id");
			if (instance_id <= 0) instance_id = 1000;
			user["next_instance_id"] = instance_id + 1;
			JsonArray levels = new JsonArray();
			for (int i = 0; i < 12; i++) levels.Add(1);
			JsonObject equip = new JsonObject
			{
				["master_id"] = master_id,
				["item_type"] = GameState.Kind(master_id),
				["item"] = 1,
				["instance_id"] = instance_id,
				["level"] = 1,
				["rarity"] = master == null ? 1 : Math.Max(1, Json.Int(master, "rarity")),
				["rack"] = 1,
				["skill_level_list"] = new JsonArray { new JsonObject { ["skill_level"] = levels } },
				["status"] = 0,
				["symbol"] = new JsonArray(),
				["is_new"] = 1,
			};
			Json.Arr(user, EquipListName(master_id)).Add(equip);
			if (GameState.Kind(master_id) == GameState.KindCostume && master != null)
			{
				AddCharacter(state, user, Json.Long(master, "character_id"));
			}
			return equip;
		}

		/// <summary>A memoria as the client's EquipData (without the server's own fields).</summary>
		public static JsonObject EquipData(JsonObject equip)
		{
			return Json.Pick(equip, "master_id", "item_type", "item", "instance_id", "level", "rarity", "rack", "skill_level_list", "status", "symbol");
		}

		public static JsonArray EquipDataList(JsonArray equips)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject equip in Json.Objects(equips)) list.Add(EquipData(equip));
			return list;
		}

		/// <summary>
		/// The highest level of a memoria or symbol: the master rarity_list holds one row per kind
		/// from kind 2 (costume, weapon, symbol) whose max_level is indexed by rarity - 1.
		/// </summary>
		public static int MaxLevel(GameState state, long master_id, int rarity)
		{
			JsonArray rows = state.Master["rarity_list"] as JsonArray;
			int index = GameState.Kind(master_id) - 2;
			if (rows == null || index < 0 || index >= rows.Count) return 1;
			JsonArray levels = rows[index]["max_level"] as JsonArray;
			if (levels == null || rarity < 1 || rarity > levels.Count) return 1;
			return (int)Json.ToLong(levels[rarity - 1]);
		}

		// ---- characters ----

		/// <summary>Adds a character (status 6: new) unless the user has it.</summary>
		public static void AddCharacter(GameState state, JsonObject user, long character_id)
		{
			if (character_id <= 0) return;
			JsonArray characters = Json.Arr(user, "characters");
			if (Json.Find(characters, "master_id", character_id) != null) return;
			characters.Add(new JsonObject
			{
				["master_id"] = character_id,
				["intimacy"] = 0,
				["status"] = 6,
				["avatar_id"] = 0,
				["avatar_acce_id"] = new JsonArray(),
				["new_episode_num"] = 0,
			});
		}

		// ---- prizes ----

		/// <summary>
		/// Gives count of a master id: items go to the item list, costumes and weapons become new
		/// memorias (returned, as EquipData), characters join. Returns the new memorias.
		/// </summary>
		public static List<JsonObject> Give(GameState state, JsonObject user, long master_id, int count)
		{
			List<JsonObject> made = new List<JsonObject>();
			switch (GameState.Kind(master_id))
			{
				case GameState.KindCostume:
				case GameState.KindWeapon:
					for (int i = 0; i < Math.Max(1, count); i++)
					{
						made.Add(NewEquip(state, user, master_id));
					}
					break;
				case GameState.KindCharacter:
					AddCharacter(state, user, master_id);
					break;
				case GameState.KindSymbol:
					for (int i = 0; i < Math.Max(1, count); i++) NewSymbol(user, master_id);
					break;
				default:
					AddItem(user, master_id, count);
					break;
			}
			return made;
		}

		/// <summary>True when the user holds a memoria of the master id.</summary>
		public static bool Holds(JsonObject user, long master_id)
		{
			return Json.Find(Json.Arr(user, EquipListName(master_id)), "master_id", master_id) != null;
		}

		/// <summary>Gives count of a master id (Give) and returns the new memorias as EquipData; a memoria whose master id
		/// the user did not hold has status 7 (first get: the client plays its reveal).</summary>
		public static List<JsonObject> GiveFirstMarked(GameState state, JsonObject user, long master_id, int count)
		{
			bool first_time = !Holds(user, master_id);
			List<JsonObject> list = new List<JsonObject>();
			foreach (JsonObject equip in Give(state, user, master_id, count))
			{
				JsonObject data = EquipData(equip);
				if (first_time) data["status"] = 7;
				list.Add(data);
			}
			return list;
		}

		/// <summary>The rarity of any master id (memoria, item) for drop and gacha rows; 1 when unknown.</summary>
		public static int Rarity(GameState state, long master_id)
		{
			JsonObject row;
			int kind = GameState.Kind(master_id);
			if (kind == GameState.KindCostume || kind == GameState.KindWeapon)
			{
				row = EquipMaster(state, master_id);
			}
			else
			{
				row = state.MasterRow("item", "item_id", master_id);
			}
			return row == null ? 1 : Math.Max(1, Json.Int(row, "rarity"));
		}

		// ---- gifts (mailbox) ----

		/// <summary>Puts a gift with items into the user's mailbox.</summary>
		public static JsonObject AddGift(GameState state, JsonObject user, string title, string message, JsonArray item_info)
		{
			int gift_id = Json.Int(user, "next_gift_id");
			if (gift_id <= 0) gift_id = 1;
			user["next_gift_id"] = gift_id + 1;
			JsonObject gift = new JsonObject
			{
				["gift_id"] = gift_id,
				["item_info"] = item_info ?? new JsonArray(),
				["title"] = title,
				["message"] = message,
				["receipt_period"] = state.Now + 30 * 24 * 3600,
				["invalid"] = 0,
			};
			Json.Arr(user, "gifts").Add(gift);
			return gift;
		}

		// ---- the user's public face (other players see this) ----

		/// <summary>The memoria marked main (status 2 or 3) of the list, or its first one.</summary>
		public static JsonObject MainEquip(JsonObject user, string list_name)
		{
			JsonObject first = null;
			foreach (JsonObject equip in Json.Objects(Json.Arr(user, list_name)))
			{
				int status = Json.Int(equip, "status");
				if (status == 2 || status == 3) return equip;
				if (first == null) first = equip;
			}
			return first;
		}
	}
}
