// Stand-in for the game's server: the system, master, user, tutorial and debug calls.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class UserHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
			table["system/getGameVersion"] = GetGameVersion;
			table["master/getDictionary"] = GetDictionary;
			table["user/createUser"] = CreateUser;
			table["user/login"] = Login;
			table["user/inherit"] = Inherit;
			table["user/register"] = Register;
			table["user/getUserData"] = GetUserData;
			table["user/getUserInfo"] = GetUserInfo;
			table["user/rename"] = Rename;
			table["user/setUserIntroduce"] = SetUserIntroduce;
			table["user/updateOpenArenaFlag"] = c => SeeOpenedContent(c, 0);
			table["user/updateOpenSpeedRunFlag"] = c => SeeOpenedContent(c, 1);
			table["user/updateOpenSymbolFlag"] = c => SeeOpenedContent(c, 2);
			table["user/exchangeFromRecipe"] = ExchangeFromRecipe;
			table["tutorial/setFlag"] = SetTutorialFlag;
			table["debug/setItem"] = DebugSetItem;
			table["debug/getAllMemoria"] = DebugGetAllMemoria;
			table["debug/openAllMission"] = DebugOpenAllMission;
			table["debug/openAllStill"] = DebugOpenAllStill;
			table["debug/skipTutorial"] = DebugSkipTutorial;
		}

		/// <summary>The plain answer {"result": 1} (1 is success to the client) after checking the session.</summary>
		public static JsonObject Ok(JsonObject user_checked)
		{
			return Ok();
		}

		public static JsonObject Ok()
		{
			return new JsonObject { ["result"] = 1 };
		}

		// ---- system and master ----

		private static JsonObject GetGameVersion(Call call)
		{
			JsonObject settings = call.State.Settings;
			string needed = Json.Str(settings, "required_app_version");
			string sent = call.Str("app_version");
			if (!string.IsNullOrEmpty(needed) && !string.IsNullOrEmpty(sent) && CompareVersions(sent, needed) < 0)
			{
				// The client sends the player to the store (command 5).
				throw new ApiError(5, "10005", "新しいバージョンのアプリが必要です。");
			}
			string base_url = call.State.BaseUrl;
			return new JsonObject
			{
				["result"] = 1,
				["game_url"] = base_url,
				["resource_url"] = base_url + Json.Str(settings, "resource_path"),
				["aterm_url"] = base_url + Json.Str(settings, "terms_path"),
				["is_review"] = Json.Int(settings, "is_review"),
			};
		}

		private static int CompareVersions(string a, string b)
		{
			string[] left = a.Split('.');
			string[] right = b.Split('.');
			for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
			{
				int x = 0, y = 0;
				if (i < left.Length) int.TryParse(left[i], out x);
				if (i < right.Length) int.TryParse(right[i], out y);
				if (x != y) return x.CompareTo(y);
			}
			return 0;
		}

		private static JsonObject GetDictionary(Call call)
		{
			return new JsonObject
			{
				["result"] = 1,
				["dictionary"] = call.State.Master.DeepClone(),
			};
		}

		// ---- account ----

		private static JsonObject CreateUser(Call call)
		{
			string name = (call.Str("user_name") ?? string.Empty).Trim();
			int max_length = Json.Int(call.State.Settings, "max_name_length");
			if (name.Length == 0)
			{
				throw ApiError.Refuse("20101", "名前を入力してください。");
			}
			if (max_length > 0 && name.Length > max_length)
			{
				throw ApiError.Refuse("20102", "名前は" + max_length + "文字以内で入力してください。");
			}
			JsonObject user = call.State.CreateUser(name, call.Str("uuid"));
			Session session = call.State.OpenSession(user, false);
			return new JsonObject
			{
				["result"] = 1,
				["user_data"] = UserData(call.State, user),
				["auth_id"] = Json.Str(user, "auth_id"),
				["session_id"] = session.Id,
			};
		}

		/// <summary>
		/// Opens a session with its own key. Users live only as long as the server runs, so an
		/// auth id it does not know (a client that played against an earlier run) gets a new user
		/// under that id rather than an endless way back to the title.
		/// </summary>
		private static JsonObject Login(Call call)
		{
			GameState state = call.State;
			string auth_id = call.Str("auth_id");
			if (string.IsNullOrEmpty(auth_id))
			{
				throw ApiError.Refuse("20103", "ユーザーが見つかりません。");
			}
			JsonObject user = state.FindUserByAuth(auth_id);
			if (user == null)
			{
				user = state.CreateUser(null, call.Str("uuid"));
				user["auth_id"] = auth_id;
			}
			Json.Obj(user, "user_info")["login_time"] = state.Now;
			GiveLoginBonus(state, user);
			Session session = state.OpenSession(user, true);
			int is_mission = 0;
			if (user["quest_run"] is JsonObject) is_mission = 1;
			if (user["speedrun_run"] is JsonObject) is_mission = 2;
			return new JsonObject
			{
				["result"] = 1,
				["session_id"] = session.Id,
				["encryption_key"] = session.Key,
				["is_tutorial"] = Json.Int(user, "tutorial_flag"),
				["is_mission"] = is_mission,
			};
		}

		/// <summary>
		/// Once a day (by the server's local date) each login bonus campaign of home.json moves on a
		/// day; that day's item goes to the mailbox and the campaign is shown by the next user/getUserData.
		/// Not during the newbie tutorial (tutorial_flag 1 to 99): the client plays no login bonus then.
		/// </summary>
		private static void GiveLoginBonus(GameState state, JsonObject user)
		{
			int tutorial = Json.Int(user, "tutorial_flag");
			if (tutorial >= 1 && tutorial < 100) return;
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			if (Json.Str(user, "last_bonus_date") == today) return;
			user["last_bonus_date"] = today;
			SocialHandlers.Progress(user, "login", 1);
			JsonObject days = Json.Obj(user, "loginbonus_days");
			JsonArray shown = new JsonArray();
			foreach (JsonObject campaign in Json.Objects(Json.Arr(state.File("home"), "loginbonus")))
			{
				string id = Json.Str(campaign, "loginbonus_id");
				JsonArray items = Json.Arr(campaign, "items");
				if (items.Count == 0) continue;
				int day = Json.Int(days, id) + 1;
				if (day > items.Count) day = 1;
				days[id] = day;
				JsonObject item = (JsonObject)items[day - 1];
				Players.AddGift(state, user, Json.Str(campaign, "loginbonus_name") + " " + day + "日目", "ログインボーナスです。",
					new JsonArray { new JsonObject { ["id"] = Json.Long(item, "item_id"), ["cnt"] = Json.Int(item, "cnt") } });
				JsonObject copy = (JsonObject)campaign.DeepClone();
				copy["get_day"] = day;
				shown.Add(copy);
			}
			user["pending_loginbonus"] = shown;
		}

		private static JsonObject Inherit(Call call)
		{
			string token = call.Str("access_token");
			JsonObject user = string.IsNullOrEmpty(token) ? null : call.State.Users.Find(u => Json.Str(u, "access_token") == token);
			if (user == null)
			{
				throw ApiError.Refuse("20104", "引き継ぎ情報が見つかりません。");
			}
			return new JsonObject { ["result"] = 1, ["auth_id"] = Json.Str(user, "auth_id") };
		}

		private static JsonObject Register(Call call)
		{
			JsonObject user = call.User;
			string token = call.Str("access_token");
			if (string.IsNullOrEmpty(token))
			{
				throw ApiError.Refuse("20105", "引き継ぎ情報が正しくありません。");
			}
			// A token names one user: registering it again moves it to this user.
			foreach (JsonObject other in call.State.Users)
			{
				if (other != user && Json.Str(other, "access_token") == token) other.Remove("access_token");
			}
			user["access_token"] = token;
			return Ok();
		}

		// ---- user data ----

		/// <summary>The client's UserData of a player.</summary>
		public static JsonObject UserData(GameState state, JsonObject user)
		{
			JsonObject home = state.File("home");
			JsonArray stamina_list = new JsonArray();
			for (int i = 0; i < Json.Arr(user, "stamina_list").Count; i++)
			{
				stamina_list.Add(Players.Stamina(state, user, i).DeepClone());
			}
			return new JsonObject
			{
				["user_info"] = UserInfo(user),
				["item_list"] = Players.ItemList(user),
				["stamina_list"] = stamina_list,
				["launcher"] = Launcher(user),
				["open_list"] = Json.Arr(user, "open_list").DeepClone(),
				["black_board"] = Json.Arr(home, "black_board").DeepClone(),
				["loginbonus"] = new JsonArray(),
				["package_list"] = Json.Arr(state.File("shop"), "package_list").DeepClone(),
				["banner_list"] = Json.Arr(home, "banner_list").DeepClone(),
				["costume_max"] = Json.Int(user, "costume_max"),
				["weapon_max"] = Json.Int(user, "weapon_max"),
				["demo_list"] = Json.Arr(user, "demo_list").DeepClone(),
			};
		}

		public static JsonObject UserInfo(JsonObject user)
		{
			return Json.Pick(Json.Obj(user, "user_info"), "name", "intro", "level", "exp", "login_time", "friend_id");
		}

		/// <summary>
		/// The eight home launchers, in the client's launcher types (member, gacha, memoria, arena, mission, gift,
		/// challenge, shop: MenuLauncherManager.PushLancher):
		/// new_badge 0 none, -2 "New", -1 "!", n a count.
		/// </summary>
		private static JsonArray Launcher(JsonObject user)
		{
			JsonArray launcher = new JsonArray();
			for (int i = 0; i < 8; i++) launcher.Add(new JsonObject { ["new_badge"] = 0, ["pop_up_flag"] = 0 });
			foreach (JsonObject character in Json.Objects(Json.Arr(user, "characters")))
			{
				if (Json.Int(character, "status") == 6) launcher[0]["new_badge"] = -2;
			}
			foreach (string list in new string[] { "costumes", "weapons" })
			{
				foreach (JsonObject equip in Json.Objects(Json.Arr(user, list)))
				{
					if (Json.Int(equip, "is_new") == 1) launcher[2]["new_badge"] = -2;
				}
			}
			foreach (JsonObject achievement in Json.Objects(Json.Arr(user, "achievements")))
			{
				if (Json.Int(achievement, "status") == 3)
				{
					launcher[6]["new_badge"] = -1;
				}
			}
			int gifts = Json.Arr(user, "gifts").Count;
			launcher[5]["new_badge"] = gifts;
			return launcher;
		}

		private static JsonObject GetUserData(Call call)
		{
			JsonObject user = call.User;
			JsonObject data = UserData(call.State, user);
			// The client counts the recovery timers from login_time as the present time.
			Json.Obj(data, "user_info")["login_time"] = call.State.Now;
			// A login bonus is shown once: by the first user data after the login that gave it.
			JsonArray pending = user["pending_loginbonus"] as JsonArray;
			if (pending != null)
			{
				data["loginbonus"] = pending.DeepClone();
				user.Remove("pending_loginbonus");
			}
			return new JsonObject { ["result"] = 1, ["user_data"] = data };
		}

		private static JsonObject GetUserInfo(Call call)
		{
			JsonObject me = call.User;
			string friend_id = call.Str("friend_id");
			JsonObject user = string.IsNullOrEmpty(friend_id) ? me : call.State.FindUserByFriendId(friend_id);
			if (user == null)
			{
				throw ApiError.Refuse("20106", "ユーザーが見つかりません。");
			}
			return new JsonObject { ["result"] = 1, ["user_info"] = UserInfo(user) };
		}

		private static JsonObject Rename(Call call)
		{
			JsonObject user = call.User;
			string name = (call.Str("new_name") ?? string.Empty).Trim();
			int max_length = Json.Int(call.State.Settings, "max_name_length");
			if (name.Length == 0 || (max_length > 0 && name.Length > max_length))
			{
				throw ApiError.Refuse("20102", "名前は1～" + max_length + "文字で入力してください。");
			}
			Json.Obj(user, "user_info")["name"] = name;
			return Ok();
		}

		private static JsonObject SetUserIntroduce(Call call)
		{
			JsonObject user = call.User;
			string text = call.Str("introduce") ?? string.Empty;
			int max_length = Json.Int(call.State.Settings, "max_introduce_length");
			if (max_length > 0 && text.Length > max_length)
			{
				throw ApiError.Refuse("20107", "自己紹介は" + max_length + "文字以内で入力してください。");
			}
			Json.Obj(user, "user_info")["intro"] = text;
			return Ok();
		}

		/// <summary>open_list[index]: 0 locked, 1 opened (the home shows a notice), 2 notice seen.</summary>
		private static JsonObject SeeOpenedContent(Call call, int index)
		{
			JsonArray open_list = Json.Arr(call.User, "open_list");
			while (open_list.Count <= index) open_list.Add(0);
			if (Json.ToLong(open_list[index]) == 1) open_list[index] = 2;
			return Ok();
		}

		/// <summary>
		/// The exchanges made on the synthesis screen, sent when it closes: recipe_id holds their recipe ids
		/// joined by commas (a recipe once per exchange). All are refused when one is unknown or the materials
		/// of all of them are not there.
		/// </summary>
		private static JsonObject ExchangeFromRecipe(Call call)
		{
			JsonObject user = call.User;
			List<JsonObject> recipes = new List<JsonObject>();
			Dictionary<long, int> needed = new Dictionary<long, int>();
			foreach (long recipe_id in call.Longs("recipe_id"))
			{
				JsonObject recipe = call.State.MasterRow("exchange", "recipe_id", recipe_id);
				if (recipe == null)
				{
					throw ApiError.Refuse("20108", "交換できません。");
				}
				recipes.Add(recipe);
				long material = Json.Long(recipe, "material_id");
				needed[material] = (needed.ContainsKey(material) ? needed[material] : 0) + Json.Int(recipe, "material_num");
			}
			if (recipes.Count == 0)
			{
				throw ApiError.Refuse("20108", "交換できません。");
			}
			foreach (KeyValuePair<long, int> need in needed)
			{
				if (Players.ItemCount(user, need.Key) < need.Value)
				{
					throw ApiError.Refuse("20109", "素材が足りません。");
				}
			}
			foreach (JsonObject recipe in recipes)
			{
				Players.TrySpend(user, Json.Long(recipe, "material_id"), Json.Int(recipe, "material_num"));
				Players.Give(call.State, user, Json.Long(recipe, "result_id"), Math.Max(1, Json.Int(recipe, "result_num")));
			}
			return Ok();
		}

		// ---- tutorial ----

		private static JsonObject SetTutorialFlag(Call call)
		{
			JsonObject user = call.User;
			user["tutorial_flag"] = call.Int("tutorial_flag");
			return Ok();
		}

		// ---- debug (the client's debug screens) ----

		private static JsonObject DebugSetItem(Call call)
		{
			JsonObject user = call.User;
			long id = call.Int("item_id");
			int num = Math.Max(0, call.Int("num"));
			if (GameState.Kind(id) == GameState.KindItem)
			{
				Players.AddItem(user, id, num - Players.ItemCount(user, id));
			}
			else
			{
				Players.Give(call.State, user, id, Math.Max(1, num));
			}
			return Ok();
		}

		private static JsonObject DebugGetAllMemoria(Call call)
		{
			JsonObject user = call.User;
			foreach (JsonObject costume in Json.Objects(call.State.Master["costume"] as JsonArray))
			{
				Players.NewEquip(call.State, user, Json.Long(costume, "costume_id"));
			}
			foreach (JsonObject weapon in Json.Objects(call.State.Master["weapon"] as JsonArray))
			{
				Players.NewEquip(call.State, user, Json.Long(weapon, "weapon_id"));
			}
			return Ok();
		}

		private static JsonObject DebugOpenAllMission(Call call)
		{
			JsonObject user = call.User;
			QuestHandlers.OpenAllMissions(call.State, user);
			return Ok();
		}

		private static JsonObject DebugOpenAllStill(Call call)
		{
			JsonObject user = call.User;
			foreach (JsonObject still in Json.Objects(Json.Arr(call.State.File("album"), "stills")))
			{
				SocialHandlers.OpenStill(user, Json.Int(still, "id"));
			}
			return Ok();
		}

		/// <summary>Ends the tutorial of the session's user, or, with no session (the title's skip button: the title has
		/// not logged in yet), of the user whose friend_id the call names.</summary>
		private static JsonObject DebugSkipTutorial(Call call)
		{
			JsonObject user = call.Session == null ? call.State.FindUserByFriendId(call.Str("friend_id")) : null;
			if (user == null) user = call.User;
			user["tutorial_flag"] = 100;
			return Ok();
		}
	}
}
