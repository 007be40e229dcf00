// Stand-in for the game's server: the shop and gacha calls (purchases for money are never granted).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ShopHandlers
	{
		/// <summary>The strategy shop of the speedrun (the client asks for it by this id).</summary>
		public const int StrategyShop = 170600001;
		public const int StaminaRecovery = 71601001;
		public const int ArenaPointRecovery = 71602001;
		/// <summary>The memoria room's extensions: each count raises the weapon or costume maximum by one.</summary>
		public const int WeaponRoom = 71603001;
		public const int CostumeRoom = 71604001;

		public static void Register(Dictionary<string, Handler> table)
		{
			table["shop/getShopList"] = GetShopList;
			table["shop/getProductList"] = GetProductList;
			table["shop/getPackageInfo"] = GetPackageInfo;
			table["shop/getPackageListFromHome"] = GetPackageListFromHome;
			table["shop/recoverItem"] = RecoverItem;
			table["shop/paymentAppStore"] = RefusePayment;
			table["shop/paymentGooglePlay"] = RefusePayment;
			table["shop/paymentLogSet"] = PaymentLogSet;
			table["gatsha/getLotteryList"] = GetLotteryList;
			table["gatsha/getLineUp"] = GetLineUp;
			table["gatsha/pull"] = Pull;
			table["gatsha/getList"] = GetList;
			table["gatsha/lineup"] = Lineup;
			table["gatsha/lotteryDecision"] = LotteryDecision;
			table["tutorial/gatshaList"] = TutorialGatshaList;
			table["tutorial/gatshaLottery"] = TutorialGatshaLottery;
		}

		// ---- shop ----

		/// <summary>The products (ShopItemData) of shop.json that belong to a manage shop id.</summary>
		public static List<JsonObject> Products(GameState state, int manage_shop_id)
		{
			List<JsonObject> products = new List<JsonObject>();
			foreach (JsonObject product in Json.Objects(Json.Arr(state.File("shop"), "products")))
			{
				if (Json.Int(product, "manage_shop_id") == manage_shop_id) products.Add(product);
			}
			return products;
		}

		private static JsonObject Product(GameState state, int sale_item_id)
		{
			return Json.Find(Json.Arr(state.File("shop"), "products"), "sale_item_id", sale_item_id);
		}

		/// <summary>A product as the client reads it, with the user's purchases so far as status; a limited product's
		/// limit_max_pay_count is the number of purchases left (the client counts it down after each purchase).</summary>
		private static JsonObject ProductFor(JsonObject user, JsonObject product)
		{
			JsonObject copy = (JsonObject)product.DeepClone();
			int bought = Json.Int(Json.Obj(user, "purchases"), Json.Str(product, "sale_item_id"));
			copy["status"] = bought;
			int limit = Json.Int(product, "limit_max_pay_count");
			if (limit > 0) copy["limit_max_pay_count"] = Math.Max(0, limit - bought);
			return copy;
		}

		private static JsonObject GetShopList(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["shop_info"] = Json.Arr(call.State.File("shop"), "shop_info").DeepClone() };
		}

		/// <summary>The products of one shop, and every shop's list entry (the client builds its tabs from them).</summary>
		private static JsonObject GetProductList(Call call)
		{
			JsonObject user = call.User;
			JsonArray items = new JsonArray();
			foreach (JsonObject product in Products(call.State, call.Int("manage_shop_id")))
			{
				items.Add(call.Int("manage_shop_id") == StrategyShop ? QuestHandlers.StrategyProduct(user, product) : ProductFor(user, product));
			}
			return new JsonObject
			{
				["result"] = 1,
				["shop_item_list"] = items,
				["shop_list"] = Json.Arr(call.State.File("shop"), "shop_list").DeepClone(),
			};
		}

		private static JsonObject GetPackageInfo(Call call)
		{
			JsonObject user = call.User;
			JsonObject package = Json.Find(Json.Arr(call.State.File("shop"), "package_list"), "package_id", call.Int("package_id"));
			JsonObject product = package == null ? null : Product(call.State, Json.Int(package, "sale_item_id"));
			if (product == null)
			{
				throw ApiError.Refuse("50001", "このパッケージは販売していません。");
			}
			return new JsonObject { ["result"] = 1, ["shop_item_data"] = ProductFor(user, product) };
		}

		private static JsonObject GetPackageListFromHome(Call call)
		{
			JsonObject user = call.User;
			JsonArray list = new JsonArray();
			foreach (JsonObject package in Json.Objects(Json.Arr(call.State.File("shop"), "package_list")))
			{
				list.Add(Json.Pick(package, "package_id", "icon_id", "limit_time"));
			}
			return new JsonObject { ["result"] = 1, ["package_list"] = list };
		}

		/// <summary>
		/// Buys a product with in-game currency (its pay_item_id, pay_count each): the items go to
		/// the user, a stamina or arena-point recovery is used at once, a room extension raises the
		/// weapon_max or costume_max by its count. Products for money (pay
		/// item 0) are refused here; they go through the store, which this server never grants.
		/// </summary>
		private static JsonObject RecoverItem(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject product = Product(state, call.Int("sale_item_id"));
			int num = Math.Max(1, call.Int("num"));
			if (product == null)
			{
				throw ApiError.Refuse("50002", "この商品は販売していません。");
			}
			long pay_item = Json.Long(product, "pay_item_id");
			if (pay_item == 0)
			{
				throw ApiError.Refuse("50003", "この商品はストアで購入してください。");
			}
			JsonObject purchases = Json.Obj(user, "purchases");
			string key = Json.Str(product, "sale_item_id");
			int limit = Json.Int(product, "limit_max_pay_count");
			if (limit > 0 && Json.Int(purchases, key) + num > limit)
			{
				throw ApiError.Refuse("40008", "購入回数の上限に達しています。");
			}
			JsonArray ids = product["item_id"] as JsonArray ?? new JsonArray();
			JsonArray counts = product["count"] as JsonArray ?? new JsonArray();
			int memorias = 0;
			for (int i = 0; i < ids.Count; i++)
			{
				int kind = GameState.Kind(Json.ToLong(ids[i]));
				if (kind == GameState.KindCostume || kind == GameState.KindWeapon)
				{
					memorias += num * Math.Max(1, i < counts.Count ? (int)Json.ToLong(counts[i]) : 1);
				}
			}
			if (!Players.HasRoom(user, memorias))
			{
				throw ApiError.Refuse("40009", "メモリアの所持数が上限です。");
			}
			if (!Players.TrySpend(user, pay_item, Json.Int(product, "pay_count") * num))
			{
				throw ApiError.Refuse("50004", "購入に必要なアイテムが足りません。");
			}
			purchases[key] = Json.Int(purchases, key) + num;
			for (int i = 0; i < ids.Count; i++)
			{
				long id = Json.ToLong(ids[i]);
				int count = num * Math.Max(1, i < counts.Count ? (int)Json.ToLong(counts[i]) : 1);
				if (id == StaminaRecovery || id == ArenaPointRecovery)
				{
					JsonObject stamina = Players.Stamina(state, user, id == StaminaRecovery ? 0 : 1);
					stamina["current"] = Math.Max(Json.Int(stamina, "current"), Json.Int(stamina, "max"));
					stamina["last_recover"] = state.Now;
				}
				else if (id == WeaponRoom || id == CostumeRoom)
				{
					string max = id == WeaponRoom ? "weapon_max" : "costume_max";
					user[max] = Json.Int(user, max) + count;
				}
				else
				{
					Players.Give(state, user, id, count);
				}
			}
			return UserHandlers.Ok();
		}

		/// <summary>Store purchases are not granted by this stand-in (the billing stand-in answers unpaid).</summary>
		private static JsonObject RefusePayment(Call call)
		{
			JsonObject user = call.User;
			throw ApiError.Refuse("50010", "この環境では購入できません。");
		}

		/// <summary>Notes that a store purchase was begun; nothing is granted.</summary>
		private static JsonObject PaymentLogSet(Call call)
		{
			JsonObject user = call.User;
			Json.Arr(user, "payment_log").Add(new JsonObject { ["product_id"] = call.Str("product_id"), ["time"] = call.State.Now });
			return UserHandlers.Ok();
		}

		// ---- gacha ----

		private static JsonObject UserItemList(JsonObject user)
		{
			return new JsonObject
			{
				["gem_count"] = Players.ItemCount(user, Players.Gem),
				["friend_point_count"] = Players.ItemCount(user, Players.FriendPoint),
				["ticket_count"] = Players.ItemCount(user, Players.Ticket),
				["coin_count"] = Json.Int(user, "coin"),
			};
		}

		private static JsonObject GetLotteryList(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["lottery_list"] = Json.Arr(call.State.File("gacha"), "lottery_list").DeepClone() };
		}

		/// <summary>The weighted lineup (gacha.json lineups[lottery_id]: {id, weight, still_id}).</summary>
		private static JsonArray LineupOf(GameState state, int lottery_id)
		{
			JsonArray lineup = Json.Obj(state.File("gacha"), "lineups")[lottery_id.ToString()] as JsonArray;
			if (lineup == null || lineup.Count == 0)
			{
				throw ApiError.Refuse("50020", "このガチャは引けません。");
			}
			return lineup;
		}

		private static JsonObject GetLineUp(Call call)
		{
			JsonObject user = call.User;
			List<int> ids = new List<int>();
			foreach (JsonObject entry in Json.Objects(LineupOf(call.State, call.Int("lottery_id")))) ids.Add(Json.Int(entry, "id"));
			return new JsonObject { ["result"] = 1, ["lineup"] = Json.Ints(ids) };
		}

		/// <summary>Draws one entry of a lineup by weight.</summary>
		private static JsonObject Draw(GameState state, JsonArray lineup)
		{
			int total = 0;
			foreach (JsonObject entry in Json.Objects(lineup)) total += Math.Max(1, Json.Int(entry, "weight"));
			int roll = state.Random.Next(total);
			foreach (JsonObject entry in Json.Objects(lineup))
			{
				roll -= Math.Max(1, Json.Int(entry, "weight"));
				if (roll < 0) return entry;
			}
			return (JsonObject)lineup[lineup.Count - 1];
		}

		/// <summary>Gives the drawn memoria; first_time tells whether the user had none of that id.</summary>
		private static JsonObject GiveDrawn(GameState state, JsonObject user, JsonObject entry, out bool first_time, out int still_id)
		{
			long id = Json.Long(entry, "id");
			first_time = !Players.Holds(user, id);
			List<JsonObject> made = Players.Give(state, user, id, 1);
			still_id = 0;
			int still = Json.Int(entry, "still_id");
			if (still != 0 && SocialHandlers.OpenStill(user, still)) still_id = still;
			return made.Count > 0 ? made[0] : null;
		}

		/// <summary>Checks the room for count memorias and pays the price of a draw; refused when short.</summary>
		private static void PayDraw(JsonObject user, long pay_item, int pay_count, int count)
		{
			if (!Players.HasRoom(user, count))
			{
				throw ApiError.Refuse("40009", "メモリアの所持数が上限です。");
			}
			if (!Players.TrySpend(user, pay_item, pay_count))
			{
				string what = pay_item == Players.FriendPoint ? "フレンドポイント" : pay_item == Players.Gem ? "ジェム" : "アイテム";
				throw ApiError.Refuse("50021", what + "が足りません。");
			}
		}

		/// <summary>Draws pull_count memorias of a lottery at one of its prices (price_info).</summary>
		private static JsonObject Pull(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			int lottery_id = call.Int("lottery_id");
			JsonObject lottery = Json.Find(Json.Arr(state.File("gacha"), "lottery_list"), "lottery_id", lottery_id);
			JsonObject price = lottery == null ? null : Json.Find(lottery["price_info"] as JsonArray, "price_id", call.Int("price_id"));
			if (price == null)
			{
				throw ApiError.Refuse("50020", "このガチャは引けません。");
			}
			JsonArray lineup = LineupOf(state, lottery_id);
			int count = Math.Max(1, Json.Int(price, "pull_count"));
			PayDraw(user, Json.Long(price, "pay_item"), Json.Int(price, "pay_item_count"), count);
			SocialHandlers.Progress(user, "gacha", count);
			JsonArray pulls = new JsonArray();
			for (int i = 0; i < count; i++)
			{
				bool first_time;
				int still_id;
				JsonObject equip = GiveDrawn(state, user, Draw(state, lineup), out first_time, out still_id);
				if (equip == null) continue;
				JsonObject data = Players.EquipData(equip);
				// The client takes status 3 in a pull for "newly obtained".
				data["status"] = first_time ? 3 : 0;
				pulls.Add(new JsonObject { ["equip_data"] = data, ["new_still_id"] = still_id });
			}
			return new JsonObject { ["result"] = 1, ["pull_list"] = pulls };
		}

		// ---- the older gacha calls (schedules) ----

		private static JsonObject GetList(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject
			{
				["result"] = 1,
				["gatsha_list"] = Json.Arr(call.State.File("gacha"), "gatsha_list").DeepClone(),
				["user_item_list"] = UserItemList(user),
			};
		}

		private static JsonArray LineupRows(GameState state, int lottery_id)
		{
			JsonArray rows = new JsonArray();
			int index = 0;
			foreach (JsonObject entry in Json.Objects(LineupOf(state, lottery_id)))
			{
				long id = Json.Long(entry, "id");
				rows.Add(new JsonObject
				{
					["gatsha_id"] = ++index,
					["gatsha_lottery_id"] = lottery_id,
					["sale_item_id"] = id,
					["rarity"] = Players.Rarity(state, id),
					["lineup_list"] = index,
					["first_gatsha"] = 0,
					["get_still_id"] = 0,
				});
			}
			return rows;
		}

		private static JsonObject Lineup(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["gatsha"] = LineupRows(call.State, call.Int("lottery_id")) };
		}

		/// <summary>Draws lot_count times of a schedule (gatsha_list): cost1 or cost10 of its pay item, 10 for the price of cost10.</summary>
		private static JsonObject LotteryDecision(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonObject schedule = Json.Find(Json.Arr(state.File("gacha"), "gatsha_list"), "gatsha_schedule_id", call.Int("gatsha_schedule_id"));
			if (schedule == null)
			{
				throw ApiError.Refuse("50020", "このガチャは引けません。");
			}
			int count = call.Int("lot_count") >= 10 ? 10 : 1;
			long pay_item = Json.Long(schedule, "pay_item") == 0 ? Players.Gem : Json.Long(schedule, "pay_item");
			PayDraw(user, pay_item, count == 10 ? Json.Int(schedule, "cost10") : Json.Int(schedule, "cost1"), count);
			SocialHandlers.Progress(user, "gacha", count);
			return new JsonObject { ["result"] = 1, ["gatsha"] = DrawRows(state, user, Json.Int(schedule, "gatsha_lottery_id"), count) };
		}

		private static JsonArray DrawRows(GameState state, JsonObject user, int lottery_id, int count)
		{
			JsonArray lineup = LineupOf(state, lottery_id);
			JsonArray rows = new JsonArray();
			for (int i = 0; i < count; i++)
			{
				JsonObject entry = Draw(state, lineup);
				bool first_time;
				int still_id;
				GiveDrawn(state, user, entry, out first_time, out still_id);
				long id = Json.Long(entry, "id");
				rows.Add(new JsonObject
				{
					["gatsha_id"] = i + 1,
					["gatsha_lottery_id"] = lottery_id,
					["sale_item_id"] = id,
					["rarity"] = Players.Rarity(state, id),
					["lineup_list"] = 0,
					["first_gatsha"] = first_time ? 1 : 0,
					["get_still_id"] = still_id,
				});
			}
			return rows;
		}

		// ---- the tutorial's gacha: free, once ----

		private static JsonObject TutorialGatshaList(Call call)
		{
			JsonObject user = call.User;
			return new JsonObject { ["result"] = 1, ["gatsha_list"] = Json.Arr(Json.Obj(call.State.File("gacha"), "tutorial"), "gatsha_list").DeepClone() };
		}

		private static JsonObject TutorialGatshaLottery(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			if (Json.Int(user, "tutorial_gacha_done") == 1)
			{
				throw ApiError.Refuse("50022", "チュートリアルガチャは引き終わっています。");
			}
			JsonObject tutorial = Json.Obj(state.File("gacha"), "tutorial");
			int count = Math.Max(1, Json.Int(tutorial, "lot_count"));
			JsonArray rows = DrawRows(state, user, Json.Int(tutorial, "lottery_id"), count);
			user["tutorial_gacha_done"] = 1;
			user["tutorial_flag"] = Json.Int(user, "tutorial_flag") + 1;
			return new JsonObject { ["result"] = 1, ["gatsha"] = rows };
		}
	}
}
