// Stand-in for the game's server: the follow, gift (mailbox), album and achievement calls.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class SocialHandlers
	{
		public static void Register(Dictionary<string, Handler> table)
		{
			table["follow/getUserList"] = GetUserList;
			table["follow/getRecommendUserList"] = GetRecommendUserList;
			table["follow/findUser"] = FindUser;
			table["follow/addUser"] = AddUser;
			table["follow/releaseUser"] = ReleaseUser;
			table["follow/getFriendMain"] = GetFriendMain;
			table["gift/getList"] = GetGiftList;
			table["gift/open"] = OpenGift;
			table["gift/openGachaMail"] = OpenGift;
			table["gift/getAll"] = OpenAllGifts;
			table["gift/delete"] = DeleteGift;
			table["gift/deleteAll"] = DeleteAllGifts;
			table["album/getList"] = GetAlbumList;
			table["album/resetNewFlag"] = ResetAlbumNewFlag;
			table["achievement/getList"] = GetAchievementList;
			table["achievement/getInfo"] = GetAchievementInfo;
			table["achievement/getReward"] = GetAchievementReward;
			table["achievement/resetNewFlag"] = ResetAchievementNewFlag;
			table["character/getEpisodeList"] = GetEpisodeList;
			table["character/resetNewEpisode"] = ResetNewEpisode;
			table["user/getEventEpisode"] = GetEventEpisode;
			table["user/resetNewEventEpisode"] = ResetNewEventEpisode;
		}

		// ---- follow ----

		private static JsonArray Follows(JsonObject user)
		{
			return Json.Arr(user, "follows");
		}

		private static bool IsFollowing(JsonObject user, string friend_code)
		{
			foreach (JsonNode code in Follows(user))
			{
				if (code != null && code.GetValue<string>() == friend_code) return true;
			}
			return false;
		}

		/// <summary>A user as a follow row (FollowUserList; the recommended rows use the same fields but reciprocal).</summary>
		private static JsonObject FollowRow(JsonObject me, JsonObject other, bool with_reciprocal)
		{
			JsonObject info = Json.Obj(other, "user_info");
			JsonObject costume = Players.MainEquip(other, "costumes");
			JsonObject weapon = Players.MainEquip(other, "weapons");
			JsonObject row = new JsonObject
			{
				["name"] = Json.Str(info, "name"),
				["level"] = Json.Int(info, "level"),
				["last_login"] = Json.Int(info, "login_time"),
				["friend_code"] = Json.Str(info, "friend_id"),
				["weapon_item_id"] = weapon == null ? 0 : Json.Int(weapon, "master_id"),
				["weapon_level"] = weapon == null ? 0 : Json.Int(weapon, "level"),
				["weapon_rarity"] = weapon == null ? 0 : Json.Int(weapon, "rarity"),
				["costume_item_id"] = costume == null ? 0 : Json.Int(costume, "master_id"),
				["costume_level"] = costume == null ? 0 : Json.Int(costume, "level"),
				["costume_rarity"] = costume == null ? 0 : Json.Int(costume, "rarity"),
				["point"] = Json.Int(other, "support_point"),
			};
			if (with_reciprocal)
			{
				row["reciprocal"] = IsFollowing(other, Json.Str(me["user_info"], "friend_id")) ? 1 : 0;
			}
			return row;
		}

		private static JsonArray Page(List<JsonObject> rows, int offset, int count)
		{
			JsonArray page = new JsonArray();
			if (count <= 0) count = rows.Count;
			for (int i = Math.Max(0, offset); i < rows.Count && page.Count < count; i++) page.Add(rows[i]);
			return page;
		}

		private static JsonObject GetUserList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			List<JsonObject> rows = new List<JsonObject>();
			foreach (JsonNode code in Follows(user))
			{
				JsonObject other = state.FindUserByFriendId(code.GetValue<string>());
				if (other != null) rows.Add(FollowRow(user, other, true));
			}
			string my_code = Json.Str(user["user_info"], "friend_id");
			int followers = state.Users.FindAll(u => u != user && IsFollowing(u, my_code)).Count;
			return new JsonObject
			{
				["result"] = 1,
				["user_list"] = Page(rows, call.Int("offset"), call.Int("count")),
				["follower_count"] = followers,
				["current_unix_time"] = state.Now,
			};
		}

		/// <summary>Users the player does not follow yet, the most recently active first.</summary>
		private static JsonObject GetRecommendUserList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			List<JsonObject> others = state.Users.FindAll(u => u != user && !IsFollowing(user, Json.Str(u["user_info"], "friend_id")));
			others.Sort((a, b) => Json.Int(b["user_info"], "login_time").CompareTo(Json.Int(a["user_info"], "login_time")));
			List<JsonObject> rows = new List<JsonObject>();
			foreach (JsonObject other in others) rows.Add(FollowRow(user, other, false));
			return new JsonObject
			{
				["result"] = 1,
				["user_list"] = Page(rows, call.Int("offset"), call.Int("count")),
				["current_unix_time"] = state.Now,
			};
		}

		private static JsonObject OtherUser(Call call, string friend_code)
		{
			JsonObject other = call.State.FindUserByFriendId(friend_code);
			if (other == null || other == call.User)
			{
				throw ApiError.Refuse("70001", "ユーザーが見つかりませんでした。");
			}
			return other;
		}

		private static JsonObject FindUser(Call call)
		{
			JsonObject user = call.User;
			JsonObject other = OtherUser(call, call.Str("friend_code"));
			return new JsonObject
			{
				["result"] = 1,
				["user_list"] = new JsonArray { FollowRow(user, other, true) },
				["current_unix_time"] = call.State.Now,
			};
		}

		private static JsonObject AddUser(Call call)
		{
			JsonObject user = call.User;
			string code = call.Str("friend_code");
			OtherUser(call, code);
			if (IsFollowing(user, code))
			{
				throw ApiError.Refuse("70002", "すでにフォローしています。");
			}
			int max = Json.Int(call.State.Settings, "max_follow");
			if (max > 0 && Follows(user).Count >= max)
			{
				throw ApiError.Refuse("70003", "これ以上フォローできません。");
			}
			Follows(user).Add(code);
			return UserHandlers.Ok();
		}

		private static JsonObject ReleaseUser(Call call)
		{
			JsonObject user = call.User;
			string code = call.Str("friend_code");
			JsonArray follows = Follows(user);
			for (int i = follows.Count - 1; i >= 0; i--)
			{
				if (follows[i].GetValue<string>() == code) follows.RemoveAt(i);
			}
			return UserHandlers.Ok();
		}

		/// <summary>The main costume and weapon of a user (the support member a quest may take along).</summary>
		private static JsonObject GetFriendMain(Call call)
		{
			JsonObject user = call.User;
			JsonObject other = OtherUser(call, call.Str("friend_code"));
			JsonObject costume = Players.MainEquip(other, "costumes");
			JsonObject weapon = Players.MainEquip(other, "weapons");
			if (costume == null || weapon == null)
			{
				throw ApiError.Refuse("70004", "このユーザーのメモリアを借りられません。");
			}
			return new JsonObject { ["result"] = 1, ["weapon"] = Players.EquipData(weapon), ["costume"] = Players.EquipData(costume) };
		}

		// ---- gifts ----

		/// <summary>A gift as GiftData: receipt_period is the seconds left (0: it does not expire), invalid 1 marks it new.</summary>
		private static JsonObject GiftRow(GameState state, JsonObject gift)
		{
			int expires = Json.Int(gift, "receipt_period");
			return new JsonObject
			{
				["gift_id"] = Json.Int(gift, "gift_id"),
				["item_info"] = Json.Arr(gift, "item_info").DeepClone(),
				["title"] = Json.Str(gift, "title"),
				["receipt_period"] = expires == 0 ? 0 : Math.Max(1, expires - state.Now),
				["invalid"] = Json.Int(gift, "seen") == 1 ? 0 : 1,
			};
		}

		/// <summary>Drops expired gifts.</summary>
		private static JsonArray Gifts(GameState state, JsonObject user)
		{
			JsonArray gifts = Json.Arr(user, "gifts");
			for (int i = gifts.Count - 1; i >= 0; i--)
			{
				int expires = Json.Int(gifts[i], "receipt_period");
				if (expires != 0 && expires < state.Now) gifts.RemoveAt(i);
			}
			return gifts;
		}

		private static JsonObject GetGiftList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonArray list = new JsonArray();
			foreach (JsonObject gift in Json.Objects(Gifts(state, user)))
			{
				list.Add(GiftRow(state, gift));
				gift["seen"] = 1;
			}
			return new JsonObject { ["result"] = 1, ["gift_data"] = list };
		}

		/// <summary>Gives a gift's contents and removes it; the items and the new memorias (status 7 when first got) are
		/// added to the lists.</summary>
		private static void Receive(GameState state, JsonObject user, JsonObject gift, JsonArray items, JsonArray memorias)
		{
			foreach (JsonObject item in Json.Objects(Json.Arr(gift, "item_info")))
			{
				long id = Json.Long(item, "id");
				int count = Math.Max(1, Json.Int(item, "cnt"));
				List<JsonObject> made = Players.GiveFirstMarked(state, user, id, count);
				if (made.Count > 0)
				{
					foreach (JsonObject data in made) memorias.Add(data);
				}
				else
				{
					JsonObject same = Json.Find(items, "id", id);
					if (same != null) same["cnt"] = Json.Int(same, "cnt") + count;
					else items.Add(new JsonObject { ["id"] = id, ["cnt"] = count });
				}
			}
			Json.Arr(user, "gifts").Remove(gift);
		}

		private static int MemoriaCount(JsonObject gift)
		{
			int count = 0;
			foreach (JsonObject item in Json.Objects(Json.Arr(gift, "item_info")))
			{
				int kind = GameState.Kind(Json.Long(item, "id"));
				if (kind == GameState.KindCostume || kind == GameState.KindWeapon) count += Math.Max(1, Json.Int(item, "cnt"));
			}
			return count;
		}

		private static JsonObject OpenGift(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			int gift_id = call.Int("gift_id");
			JsonObject gift = Json.Find(Gifts(state, user), "gift_id", gift_id);
			if (gift == null)
			{
				throw ApiError.Refuse("70010", "プレゼントが見つかりません。受け取り期限が過ぎた可能性があります。");
			}
			if (!Players.HasRoom(user, MemoriaCount(gift)))
			{
				throw ApiError.Refuse("40009", "メモリアの所持数が上限です。");
			}
			JsonArray items = new JsonArray();
			JsonArray memorias = new JsonArray();
			string message = Json.Str(gift, "message");
			Receive(state, user, gift, items, memorias);
			return new JsonObject
			{
				["result"] = 1,
				["mail_data"] = new JsonObject { ["mail_id"] = gift_id, ["message"] = message, ["item_info"] = items, ["memoria_info"] = memorias },
			};
		}

		/// <summary>Opens every gift there is room for.</summary>
		private static JsonObject OpenAllGifts(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			JsonArray items = new JsonArray();
			JsonArray memorias = new JsonArray();
			foreach (JsonObject gift in Json.Objects(Gifts(state, user)))
			{
				if (!Players.HasRoom(user, MemoriaCount(gift))) continue;
				Receive(state, user, gift, items, memorias);
			}
			return new JsonObject { ["result"] = 1, ["item_info"] = items, ["memoria_info"] = memorias };
		}

		private static JsonObject DeleteGift(Call call)
		{
			JsonObject user = call.User;
			JsonObject gift = Json.Find(Gifts(call.State, user), "gift_id", call.Int("gift_id"));
			if (gift == null)
			{
				throw ApiError.Refuse("70010", "プレゼントが見つかりません。");
			}
			Json.Arr(user, "gifts").Remove(gift);
			return UserHandlers.Ok();
		}

		private static JsonObject DeleteAllGifts(Call call)
		{
			JsonObject user = call.User;
			user["gifts"] = new JsonArray();
			return UserHandlers.Ok();
		}

		// ---- album ----

		/// <summary>Opens a still of album.json for the user; false if it was already open (or is unknown).</summary>
		public static bool OpenStill(JsonObject user, int still_id)
		{
			JsonArray opened = Json.Arr(user, "album_opened");
			if (Json.Contains(opened, still_id)) return false;
			opened.Add(still_id);
			return true;
		}

		/// <summary>The stills of album.json (of a type; 0: all): play_target is the still's picture number once the user
		/// has opened it, "0" while it is locked (the client shows a locked plate); opened stills not seen yet are new.</summary>
		private static JsonObject GetAlbumList(Call call)
		{
			JsonObject user = call.User;
			int type = call.Int("type");
			JsonArray opened = Json.Arr(user, "album_opened");
			JsonArray seen = Json.Arr(user, "album_seen");
			JsonArray list = new JsonArray();
			foreach (JsonObject still in Json.Objects(Json.Arr(call.State.File("album"), "stills")))
			{
				if (type != 0 && Json.Int(still, "type") != type) continue;
				int id = Json.Int(still, "id");
				bool open = Json.Contains(opened, id);
				JsonObject row = (JsonObject)still.DeepClone();
				if (!open) row["play_target"] = "0";
				row["is_new"] = open && !Json.Contains(seen, id) ? 1 : 0;
				list.Add(row);
			}
			return new JsonObject { ["result"] = 1, ["list"] = list };
		}

		private static JsonObject ResetAlbumNewFlag(Call call)
		{
			JsonObject user = call.User;
			int id = call.Int("still_id");
			JsonArray seen = Json.Arr(user, "album_seen");
			if (!Json.Contains(seen, id)) seen.Add(id);
			return UserHandlers.Ok();
		}

		// ---- episodes ----

		/// <summary>The character's intimacy rank: the highest rank of master character_intimacy_rank its intimacy reaches.</summary>
		private static int IntimacyRank(GameState state, JsonObject character)
		{
			int intimacy = character == null ? 0 : Json.Int(character, "intimacy");
			int rank = 1;
			foreach (JsonObject row in Json.Objects(state.Master["character_intimacy_rank"] as JsonArray))
			{
				if (intimacy >= Json.Int(row, "intimacy")) rank = Math.Max(rank, Json.Int(row, "rank_id"));
			}
			return rank;
		}

		/// <summary>A character's episodes of episode.json: opened ones (its intimacy rank reached) have next_open 0 and
		/// are new until seen; locked ones give the rank they need as next_open.</summary>
		private static JsonObject GetEpisodeList(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			int character_id = call.Int("character_id");
			JsonObject character = Json.Find(Json.Arr(user, "characters"), "master_id", character_id);
			int rank = IntimacyRank(state, character);
			JsonArray seen = Json.Arr(user, "episodes_seen");
			JsonArray list = new JsonArray();
			foreach (JsonObject episode in Json.Objects(Json.Arr(state.File("episode"), "episodes")))
			{
				if (Json.Int(episode, "character_id") != character_id) continue;
				int id = Json.Int(episode, "id");
				bool open = character != null && rank >= Json.Int(episode, "intimacy_rank");
				list.Add(new JsonObject
				{
					["id"] = id,
					["type"] = 1,
					["status"] = open ? 1 : 0,
					["is_new"] = open && !Json.Contains(seen, id) ? 1 : 0,
					["play_target"] = Json.Str(episode, "play_target"),
					["next_open"] = open ? 0 : Json.Int(episode, "intimacy_rank"),
					["text"] = Json.Str(episode, "text"),
				});
			}
			return new JsonObject { ["result"] = 1, ["episode_list"] = list };
		}

		/// <summary>An episode has been seen (the client sends the episode's id in character_id); the character's count of
		/// new episodes (its mark on the member list) follows.</summary>
		private static JsonObject ResetNewEpisode(Call call)
		{
			GameState state = call.State;
			JsonObject user = call.User;
			int id = call.Int("character_id");
			JsonObject episode = Json.Find(Json.Arr(state.File("episode"), "episodes"), "id", id);
			if (episode == null) return UserHandlers.Ok();
			JsonArray seen = Json.Arr(user, "episodes_seen");
			if (!Json.Contains(seen, id)) seen.Add(id);
			JsonObject character = Json.Find(Json.Arr(user, "characters"), "master_id", Json.Int(episode, "character_id"));
			if (character != null)
			{
				int rank = IntimacyRank(state, character);
				int unseen = 0;
				foreach (JsonObject other in Json.Objects(Json.Arr(state.File("episode"), "episodes")))
				{
					if (Json.Int(other, "character_id") == Json.Int(character, "master_id") && rank >= Json.Int(other, "intimacy_rank")
						&& !Json.Contains(seen, Json.Int(other, "id"))) unseen++;
				}
				character["new_episode_num"] = unseen;
			}
			return UserHandlers.Ok();
		}

		/// <summary>The event episodes of episode.json with the user's status (rows of event_episodes: 1 new, 2 seen; none:
		/// 0, locked, its text telling how it opens).</summary>
		private static JsonObject GetEventEpisode(Call call)
		{
			JsonObject user = call.User;
			JsonArray list = new JsonArray();
			foreach (JsonObject episode in Json.Objects(Json.Arr(call.State.File("episode"), "event_episodes")))
			{
				JsonObject row = Json.Find(Json.Arr(user, "event_episodes"), "episode_id", Json.Int(episode, "episode_id"));
				JsonObject item = Json.Pick(episode, "episode_id", "adv_id", "title", "text");
				item["status"] = row == null ? 0 : Json.Int(row, "status");
				list.Add(item);
			}
			return new JsonObject { ["result"] = 1, ["event_episode_list"] = list };
		}

		/// <summary>A new event episode has been seen (the client sends the episode's id in character_id); a character's
		/// list (EpisodeController's Menu_Mission branch) tells of its open episodes this way too.</summary>
		private static JsonObject ResetNewEventEpisode(Call call)
		{
			JsonObject row = Json.Find(Json.Arr(call.User, "event_episodes"), "episode_id", call.Int("character_id"));
			if (row == null) return ResetNewEpisode(call);
			if (Json.Int(row, "status") == 1) row["status"] = 2;
			return UserHandlers.Ok();
		}

		// ---- achievements ----

		/// <summary>
		/// Adds to the counter of every achievement of the user that counts this kind of event
		/// ("counter" of its row: quest_clear, gacha, arena_win, login); a row whose point reaches
		/// need_point becomes achieved (status 3).
		/// </summary>
		public static void Progress(JsonObject user, string counter, int amount)
		{
			foreach (JsonObject row in Json.Objects(Json.Arr(user, "achievements")))
			{
				if (Json.Str(row, "counter") != counter || Json.Int(row, "status") >= 3) continue;
				int point = Math.Min(Json.Int(row, "need_point"), Json.Int(row, "current_point") + amount);
				row["current_point"] = point;
				if (point >= Json.Int(row, "need_point"))
				{
					row["status"] = 3;
					row["is_new"] = 1;
				}
			}
		}

		private static JsonObject AchievementRow(JsonObject row)
		{
			return Json.Pick(row, "achievement_id", "type", "status", "reward_id", "reward_cnt", "title", "remain_time", "is_new", "current_point", "need_point");
		}

		private static JsonObject GetAchievementList(Call call)
		{
			JsonObject user = call.User;
			int type = call.Int("achievement_type");
			JsonArray list = new JsonArray();
			foreach (JsonObject row in Json.Objects(Json.Arr(user, "achievements")))
			{
				if (type == 0 || Json.Int(row, "type") == type) list.Add(AchievementRow(row));
			}
			return new JsonObject { ["result"] = 1, ["achievement_data"] = list };
		}

		private static JsonObject Achievement(Call call)
		{
			JsonObject row = Json.Find(Json.Arr(call.User, "achievements"), "achievement_id", call.Int("achievement_id"));
			if (row == null)
			{
				throw ApiError.Refuse("70020", "チャレンジが見つかりません。");
			}
			return row;
		}

		private static JsonObject GetAchievementInfo(Call call)
		{
			JsonObject row = Achievement(call);
			return new JsonObject
			{
				["result"] = 1,
				["progress"] = Json.Pick(row, "achievement_id", "status", "current_point", "need_point", "reward_id", "reward_cnt", "title", "text"),
			};
		}

		/// <summary>Takes the reward of an achieved challenge (status 3 to 4); it goes to the mailbox.</summary>
		private static JsonObject GetAchievementReward(Call call)
		{
			JsonObject user = call.User;
			JsonObject row = Achievement(call);
			if (Json.Int(row, "status") != 3)
			{
				throw ApiError.Refuse("70021", "まだ報酬を受け取れません。");
			}
			row["status"] = 4;
			Players.AddGift(call.State, user, Json.Str(row, "title"), "チャレンジ達成報酬です。",
				new JsonArray { new JsonObject { ["id"] = Json.Long(row, "reward_id"), ["cnt"] = Math.Max(1, Json.Int(row, "reward_cnt")) } });
			return UserHandlers.Ok();
		}

		private static JsonObject ResetAchievementNewFlag(Call call)
		{
			JsonObject user = call.User;
			int type = call.Int("achievement_type");
			foreach (JsonObject row in Json.Objects(Json.Arr(user, "achievements")))
			{
				if (type == 0 || Json.Int(row, "type") == type) row["is_new"] = 0;
			}
			return UserHandlers.Ok();
		}
	}
}
