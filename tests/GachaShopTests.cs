using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>The gacha and the shop, driven through the player as a user would, from Home.</summary>
	[Collection(EngineCollection.Name)]
	public class GachaShopTests
	{
		/// <summary>
		/// A user at Home. A new user is in the beginners' tutorial; a returning one has ended it (its flag ended on
		/// the server) and logs in again later the same day on the same device. setup changes the server's record
		/// before the last login. Dispose ends the players and the server.
		/// </summary>
		private sealed class User : IDisposable
		{
			public readonly GameRun Run;
			public readonly JsonObject Record;
			private GamePlayer player_;

			public GamePlayer Player { get { return player_ ?? Run.Player; } }

			public User(bool returning, Action<JsonObject> setup = null)
			{
				Run = GameRun.ToHome();
				Record = Run.User;
				if (!returning)
				{
					if (setup != null) setup(Record);
					return;
				}
				Run.Player.Stop();
				Record["tutorial_flag"] = 100;
				// Today's login bonus was given at an earlier login (its windows are the Home job's).
				Record["last_bonus_date"] = DateTime.Now.ToString("yyyy-MM-dd");
				if (setup != null) setup(Record);
				player_ = new GamePlayer(Run.Server.BaseUrl, Run.Device);
				player_.Start();
				Steps("wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 15");
				Assert.Equal("Home", Player.SceneName);
			}

			/// <summary>Runs steps; each must print nothing (a tap found its object and it took the tap).</summary>
			public void Steps(params string[] steps)
			{
				foreach (string step in steps) Assert.Equal("", Player.Run(step));
			}

			public Dictionary<string, string> Screen()
			{
				return GameRun.Labels(Player.Show());
			}

			/// <summary>The texts of the screen's labels whose path ends in parent/name, in screen order.</summary>
			public List<string> Labels(string parent_name)
			{
				return GameRun.Labels(Player.Show(), parent_name);
			}

			/// <summary>The text of the label at parent/name (the last one shown); fails with the screen when none is.</summary>
			public string Label(string parent_name)
			{
				List<string> texts = Labels(parent_name);
				Assert.True(texts.Count > 0, parent_name + " is not on the screen:\n" + Player.Show());
				return texts[texts.Count - 1];
			}

			public int Items(long item_id)
			{
				return Players.ItemCount(Record, item_id);
			}

			public List<long> Memorias()
			{
				List<long> ids = new List<long>();
				foreach (string list in new[] { "costumes", "weapons" })
				{
					foreach (JsonObject equip in Json.Objects(Json.Arr(Record, list))) ids.Add(Json.Long(equip, "master_id"));
				}
				return ids;
			}

			public int Stamina()
			{
				return Json.Int(Players.Stamina(Run.Server.State, Record, 0), "current");
			}

			public void Dispose()
			{
				if (player_ != null) player_.Stop();
				Run.Dispose();
			}
		}

		private static void SetItem(JsonObject user, long item_id, int count)
		{
			Players.AddItem(user, item_id, count - Players.ItemCount(user, item_id));
		}

		/// <summary>The game's text of a key (the name a memoria or item is shown by).</summary>
		private static string Text(string key)
		{
			return GameSystem.instance.text_manager.GetTextData(key).text;
		}

		// ---- the gacha ----

		/// <summary>The list, the lineup, a single draw paid with gems (paid gems first, on the server as on the screen),
		/// the capsule and the new memoria's effect, and back to the list; a finger held on a lineup plate or the capsule
		/// opens the memoria's detail.</summary>
		[Fact]
		public void GachaListToResult()
		{
			using (User user = new User(true, u => { SetItem(u, Players.FreeGem, 280); SetItem(u, Players.PaidGem, 20); }))
			{
				List<long> before = user.Memorias();
				user.Steps("tap HomeGashaIcon", "wait 3");
				Assert.Equal("Menu_Gacha", user.Player.SceneName);
				Assert.Equal("メモリアガチャ", user.Label("MenuGachaTop/title_label_"));
				Assert.Equal(new List<string> { "30個", "300個" }, user.Labels("GachaPriceButton/price_"));
				Assert.Equal("300", user.Label("Jem/jem_text_"));

				// The lineup: costumes first, the rarest on top (the lottery's two ★4 costumes; plates further down
				// show once scrolled to).
				user.Steps("tap lineup_button_", "wait 3");
				Assert.Equal("4", user.Labels("GachaRarityLabel/rarity_label_")[0]);
				Assert.Equal(new List<string> { Text("character_cos_name_20001002"), Text("character_cos_name_20002002") },
					user.Labels("GachaLineupPlate/name_label_"));
				// A finger held on a plate opens the memoria's detail; its Back closes it.
				user.Steps("hold GachaLineupPlate#2 1", "wait 1");
				Assert.Equal(Text("character_cos_name_20002002"), user.Label("EquipDetailWindow/equip_name_"));
				user.Steps("tap detail_back_button_", "wait 2");
				Assert.Empty(user.Labels("EquipDetailWindow/equip_name_"));
				user.Steps("tap GachaLineup/back_button_", "wait 2");

				user.Steps("tap GachaPriceButton#1", "wait 2");
				Assert.Equal("30", user.Label("GachaCheck/cost_text_"));
				Assert.Equal("300", user.Label("GachaCheck/myitem_text_"));
				user.Steps("tap GachaCheck/ok_button_", "wait 3");

				// One memoria more on the server; its icon comes out of the capsule, and a memoria got for the first
				// time is shown by name until a tap.
				List<long> after = user.Memorias();
				Assert.Equal(before.Count + 1, after.Count);
				foreach (long id in before) after.Remove(id);
				long drawn = after[0];
				bool costume = drawn / 10000000 == 2;
				Assert.Equal("Lv1", user.Label(costume ? "GachaCostumeIcon/icon_text_" : "GachaWeaponIcon/icon_text_"));
				if (!before.Contains(drawn))
				{
					Assert.Equal(Text((costume ? "character_cos_name_" : "character_wp_name_") + drawn),
						user.Label(costume ? "costume_name_/costume_name_text_" : "weapon_name_/weapon_name_text_"));
					for (int i = 0; i < 5 && user.Player.Run("tap MenuGetNewMemoria") == ""; i++) user.Steps("wait 1");
				}
				user.Steps("wait 2");
				// A finger held on the capsule opens the drawn memoria's detail.
				user.Steps("hold GachaCapsule 1", "wait 1");
				Assert.Equal(Text((costume ? "character_cos_name_" : "character_wp_name_") + drawn), user.Label("EquipDetailWindow/equip_name_"));
				user.Steps("tap detail_back_button_", "wait 2");
				Assert.Empty(user.Labels("EquipDetailWindow/equip_name_"));

				// Paid gems go first.
				Assert.Equal(270, user.Items(Players.Gem));
				Assert.Equal(0, user.Items(Players.PaidGem));
				user.Steps("tap MenuGachaResult/ok_button_", "wait 2");
				Assert.Equal("メモリアガチャ", user.Label("MenuGachaTop/title_label_"));
				Assert.Equal("270", user.Label("Jem/jem_text_"));
			}
		}

		/// <summary>A draw the user cannot pay is refused before anything is sent: gems (No stays, Yes opens the shop's
		/// gem tab, whose back button returns to the gacha) and friend points (OK).</summary>
		[Fact]
		public void GachaShortageIsRefused()
		{
			using (User user = new User(true, u => { SetItem(u, Players.FreeGem, 20); SetItem(u, Players.FriendPoint, 50); }))
			{
				List<long> before = user.Memorias();
				user.Steps("tap HomeGashaIcon", "wait 3", "tap GachaPriceButton#1", "wait 2");
				Assert.Equal("20", user.Label("GachaShortage/myitem_text_"));
				Assert.Empty(user.Labels("GachaCheck/cost_text_"));
				user.Steps("tap no_button_", "wait 2");
				Assert.Equal("メモリアガチャ", user.Label("MenuGachaTop/title_label_"));

				// The friend gacha, on the next page: 100 points a draw.
				user.Steps("tap right_button_", "wait 1");
				Assert.Equal("フレンドガチャ", user.Label("MenuGachaTop/title_label_"));
				user.Steps("tap GachaPriceButton#1", "wait 2");
				Assert.Equal("50", user.Label("GachaShortage/myitem_text_"));
				user.Steps("tap GachaShortage/single_button_set_obj_/ok_button_", "wait 2");
				Assert.Equal("フレンドガチャ", user.Label("MenuGachaTop/title_label_"));

				Assert.Equal(20, user.Items(Players.Gem));
				Assert.Equal(50, user.Items(Players.FriendPoint));
				Assert.Equal(before.Count, user.Memorias().Count);

				// Yes: to the shop's gem tab; its back button comes back to the gacha.
				user.Steps("tap left_button_", "wait 1", "tap GachaPriceButton#1", "wait 2", "tap yes_button_", "wait 5");
				Assert.Equal("Menu_Shop", user.Player.SceneName);
				Assert.Equal("有償ジェム", user.Label("ShopSalePlate/item_name_"));
				user.Steps("tap BackButton", "wait 5");
				Assert.Equal("Menu_Gacha", user.Player.SceneName);
			}
		}

		/// <summary>The beginners' tutorial has its own gacha: free, drawn once (the server refuses a second draw and
		/// gives nothing), and a draw moves the tutorial on.</summary>
		[Fact]
		public void TutorialGachaIsFreeAndOnce()
		{
			using (User user = new User(false))
			{
				int gems = user.Items(Players.Gem);
				int flag = Json.Int(user.Record, "tutorial_flag");
				List<long> before = user.Memorias();
				user.Steps("tap HomeGashaIcon", "wait 3");
				Assert.Equal("0個", user.Label("GachaPriceButton/price_"));
				user.Steps("tap GachaPriceButton#1", "wait 2", "tap GachaCheck/ok_button_", "wait 3");
				for (int i = 0; i < 5 && user.Player.Run("tap MenuGetNewMemoria") == ""; i++) user.Steps("wait 1");
				user.Steps("wait 2", "tap MenuGachaResult/ok_button_", "wait 2");

				Assert.Equal(gems, user.Items(Players.Gem));
				Assert.Equal(before.Count + 1, user.Memorias().Count);
				Assert.Equal(flag + 1, Json.Int(user.Record, "tutorial_flag"));
				Assert.Equal(flag + 1, (int)GameSystem.instance.tutorial_system.newbie_tutorial_flag);

				// Once only: the server refuses a second draw, and the game shows why.
				user.Steps("tap GachaPriceButton#1", "wait 2", "tap GachaCheck/ok_button_", "wait 3");
				Assert.Equal("チュートリアルガチャは引き終わっています。", user.Label("PopupNormal/message_label_"));
				user.Steps("tap PopupNormal/ok_button_", "wait 2");
				Assert.Equal("0個", user.Label("GachaPriceButton/price_"));
				Assert.Equal(before.Count + 1, user.Memorias().Count);
				Assert.Equal(flag + 1, Json.Int(user.Record, "tutorial_flag"));
			}
		}

		// ---- the shop ----

		/// <summary>The shop's list; an item bought with gems: asked, paid, given, its purchases left counted down; the
		/// memoria room's extension raises the room's maximum (the end window shows the one read again).</summary>
		[Fact]
		public void ShopPurchaseWithGems()
		{
			using (User user = new User(false))
			{
				int books = user.Items(MemoriaHandlers.SkillRaiser);
				user.Steps("tap HomeShopIcon", "wait 3");
				Assert.Equal("Menu_Shop", user.Player.SceneName);
				Assert.Equal(new List<string> { "スタミナ回復薬", "バトルポイント回復薬", "スキル強化の書", "武器所持枠拡張", "コスチューム所持枠拡張" },
					user.Labels("ShopSalePlate/item_name_"));
				Assert.Equal(new List<string> { "50", "30", "100", "50", "50" }, user.Labels("ShopSalePlate/price_"));
				Assert.Equal("Buy limit 5", user.Label("ShopSalePlate/limit_"));

				user.Steps("tap ShopSalePlate#3", "wait 1");
				Assert.Equal("スキル強化の書", user.Label("ShopCheckWindow/price_label_"));
				Assert.Equal("Check normal buy ジェム 100", user.Label("ShopCheckWindow/confirmation_label_"));
				user.Steps("tap ShopCheckWindow/ok_button_", "wait 2");
				Assert.Equal("Buy end", user.Label("ShopEndWindow/localize_"));
				user.Steps("tap ShopEndWindow/ok_button_", "wait 1");

				Assert.Equal(200, user.Items(Players.Gem));
				Assert.Equal(books + 1, user.Items(MemoriaHandlers.SkillRaiser));
				Assert.Equal("200", user.Label("Jem/jem_text_"));
				Assert.Equal("Buy limit 4", user.Label("ShopSalePlate/limit_"));

				// The weapon room: 100 now, 10 more once bought.
				user.Steps("tap ShopSalePlate#4", "wait 1");
				Assert.Equal("Weapon warehouse", user.Label("ShopCheckWindow/extention_object_/extention_label_"));
				Assert.Equal("100", user.Label("ShopCheckWindow/extention_object_/extention_before_"));
				Assert.Equal("110", user.Label("ShopCheckWindow/extention_object_/extention_after_"));
				user.Steps("tap ShopCheckWindow/ok_button_", "wait 2");
				Assert.Equal("110", user.Label("ShopEndWindow/extention_object_/extention_after_"));
				user.Steps("tap ShopEndWindow/ok_button_", "wait 1");
				Assert.Equal(110, Json.Int(user.Record, "weapon_max"));
				Assert.Equal(100, Json.Int(user.Record, "costume_max"));
				Assert.Equal(150, user.Items(Players.Gem));

				// The next purchase, of the book again: its windows have no room line.
				user.Steps("tap ShopSalePlate#3", "wait 1");
				Assert.DoesNotContain("extention_", user.Player.Show());
				user.Steps("tap ShopCheckWindow/ok_button_", "wait 2");
				Assert.Equal("Buy end", user.Label("ShopEndWindow/localize_"));
				Assert.DoesNotContain("extention_", user.Player.Show());
			}
		}

		/// <summary>Stamina recovery: refused while the stamina is full (nothing paid); bought once it is not, it fills
		/// the stamina.</summary>
		[Fact]
		public void ItemRecovery()
		{
			using (User user = new User(false))
			{
				user.Steps("tap HomeShopIcon", "wait 3", "tap ShopSalePlate#1", "wait 1", "tap ShopCheckWindow/ok_button_", "wait 1");
				Assert.Equal("スタミナは最大です", user.Label("PopupNormal/message_label_"));
				user.Steps("tap PopupNormal/ok_button_", "wait 1");
				Assert.Equal(300, user.Items(Players.Gem));

				// Later, with stamina spent and its next point due in 10 s: Home reads the user again and counts that
				// point once, as the shop then shows.
				JsonObject stamina = Players.Stamina(user.Run.Server.State, user.Record, 0);
				int max = Json.Int(stamina, "max");
				stamina["current"] = 3;
				stamina["last_recover"] = user.Run.Server.State.Now - Json.Int(stamina, "revocer_interval") + 10;
				user.Steps("tap BackButton", "wait 15");
				Assert.Equal("4 / " + max, user.Label("Stamina/stamina_text_"));
				user.Steps("tap HomeShopIcon", "wait 3");
				Assert.Equal("4 / " + max, user.Label("Stamina/stamina_text_"));
				user.Steps("tap ShopSalePlate#1", "wait 1", "tap ShopCheckWindow/ok_button_", "wait 2", "tap ShopEndWindow/ok_button_", "wait 1");
				Assert.Equal(max, user.Stamina());
				Assert.Equal(250, user.Items(Players.Gem));
				Assert.Equal(max + " / " + max, user.Label("Stamina/stamina_text_"));
				Assert.Equal("250", user.Label("Jem/jem_text_"));
			}
		}

		/// <summary>Purchase limits and prices: the last purchase left disables the item (also when the shop is opened
		/// again: the server counts the purchases); an item the user cannot pay is refused with the not-enough window
		/// (nothing paid), whose Yes opens the gem tab.</summary>
		[Fact]
		public void ShopLimitsAndPrices()
		{
			using (User user = new User(false, u =>
			{
				Json.Obj(u, "purchases")["3"] = 4;
				SetItem(u, Players.FreeGem, 140);
				((JsonObject)Json.Arr(u, "stamina_list")[0])["current"] = 3;
			}))
			{
				user.Steps("tap HomeShopIcon", "wait 3");
				Assert.Equal("Buy limit 1", user.Label("ShopSalePlate/limit_"));
				user.Steps("tap ShopSalePlate#3", "wait 1", "tap ShopCheckWindow/ok_button_", "wait 2", "tap ShopEndWindow/ok_button_", "wait 1");
				Assert.Equal("Buy limit 0", user.Label("ShopSalePlate/limit_"));
				Assert.Contains("not touchable", user.Player.Run("tap ShopSalePlate#3"));
				Assert.Equal(5, Json.Int(Json.Obj(user.Record, "purchases"), "3"));
				Assert.Equal(40, user.Items(Players.Gem));

				// 40 gems: the stamina recovery (50) is refused.
				user.Steps("tap ShopSalePlate#1", "wait 1", "tap ShopCheckWindow/ok_button_", "wait 2");
				Assert.Equal("Gem shortage", user.Label("ShopNotEnoughPopUp/heading_text_"));
				user.Steps("tap ShopNotEnoughPopUp/yes_button_", "wait 2");
				Assert.Equal("有償ジェム", user.Label("ShopSalePlate/item_name_"));
				Assert.Equal(40, user.Items(Players.Gem));
				Assert.Equal(3, user.Stamina());

				user.Steps("tap BackButton", "wait 5", "tap HomeShopIcon", "wait 3");
				Assert.Equal("Buy limit 0", user.Label("ShopSalePlate/limit_"));
				Assert.Contains("not touchable", user.Player.Run("tap ShopSalePlate#3"));
			}
		}

		/// <summary>A purchase for money goes to the store (the billing stand-in), which answers unpaid: the game says so
		/// and nothing is granted, for gems and for a package.</summary>
		[Fact]
		public void MoneyPurchaseEndsUnpaid()
		{
			PurchasingTestHooks.Reset();
			using (User user = new User(false))
			{
				int paid = user.Items(Players.PaidGem);
				int gems = user.Items(Players.Gem);
				user.Steps("tap HomeShopIcon", "wait 3", "tap ShopTab#2", "wait 2");
				Assert.Equal(new List<string> { "×60", "×300" }, user.Labels("ShopSalePlate/sale_count_obj_/sale_count_text_"));
				user.Steps("tap ShopSalePlate#1", "wait 1");
				Assert.Equal("Check accounting buy 120", user.Label("ShopCheckWindow/confirmation_label_"));
				user.Steps("tap ShopCheckWindow/ok_button_", "wait 2");
				Assert.Equal("Pay cancel", user.Label("PopupNormal/header_label_"));
				user.Steps("tap PopupNormal/ok_button_", "wait 1");

				// The package: its window lists the contents; buying ends the same way.
				user.Steps("tap ShopTab#5", "wait 2", "tap ShopSalePlate#1", "wait 1");
				Assert.Equal("はじめてパック", user.Label("ShopSalePlate/item_name_"));
				Assert.Equal("はじめてパック", user.Label("ShopPackageWindow/package_name_label_"));
				Assert.Equal("600", user.Label("ShopPackageWindow/pay_count_label_"));
				user.Steps("tap buy_button_", "wait 2");
				Assert.Equal("Pay cancel", user.Label("PopupNormal/header_label_"));
				user.Steps("tap PopupNormal/ok_button_", "wait 1");

				Assert.Equal(paid, user.Items(Players.PaidGem));
				Assert.Equal(gems, user.Items(Players.Gem));
				Assert.Equal(0, Json.Obj(user.Record, "purchases").Count);
				Assert.Equal(gems.ToString(), user.Label("Jem/jem_text_"));
			}
		}
	}
}
