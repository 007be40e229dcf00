using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace Tests
{
	/// <summary>The memoria menu (Home's memoria launcher), driven as a user would: the list, powerup, evolution,
	/// awakening, dismantle; and the rules they rest on (costs, level caps, evolution and awakening changes,
	/// sort and filter orders).</summary>
	[Collection(EngineCollection.Name)]
	public class MemoriaTests
	{
		/// <summary>A new user past the newbie tutorial (in which raising memoria is free) who has had today's
		/// login bonus, the new user record changed by setup first, at Home.</summary>
		public static GameRun ToHome(Action<JsonObject> setup = null)
		{
			GameRun run = new GameRun();
			JsonObject new_user = run.Server.State.File("new_user");
			new_user["tutorial_flag"] = 100;
			new_user["last_bonus_date"] = DateTime.Now.ToString("yyyy-MM-dd");
			if (setup != null) setup(new_user);
			foreach (string step in GameRun.ToNameEntry) run.Run(step);
			run.Run("text input_label_ Tester");
			run.Run("tap decide_button_");
			run.Run("wait 15");
			Assert.Equal("Home", run.Player.SceneName);
			return run;
		}

		/// <summary>The server's record of the player.</summary>
		public static JsonObject User(GameRun run)
		{
			return run.Server.State.Users.Find(u => u["is_player"] != null && (bool)u["is_player"]);
		}

		public static JsonObject Equip(GameRun run, long instance_id)
		{
			return Players.FindEquip(User(run), instance_id);
		}

		/// <summary>Adds a memoria to the new user record (status 0, level 1, rack 1, no party).</summary>
		internal static void AddEquip(JsonObject new_user, string list, long master_id, long instance_id, int rarity, int level = 1, int rack = 1)
		{
			JsonArray skill = new JsonArray();
			for (int i = 0; i < 12; i++) skill.Add(1);
			Json.Arr(new_user, list).Add(new JsonObject
			{
				["master_id"] = master_id, ["item_type"] = list == "costumes" ? 2 : 3, ["item"] = 1, ["instance_id"] = instance_id,
				["level"] = level, ["rarity"] = rarity, ["rack"] = rack,
				["skill_level_list"] = new JsonArray { new JsonObject { ["skill_level"] = skill } },
				["status"] = 0, ["symbol"] = new JsonArray(), ["is_new"] = 0,
			});
		}

		internal static void SetItem(JsonObject new_user, long item_id, int num)
		{
			foreach (JsonObject item in Json.Objects(Json.Arr(new_user, "items")))
			{
				if (Json.Long(item, "master_id") == item_id)
				{
					item["num"] = num;
					return;
				}
			}
			Json.Arr(new_user, "items").Add(new JsonObject { ["master_id"] = item_id, ["num"] = num });
		}

		/// <summary>The text of the active label whose path ends with suffix (null when none).</summary>
		public static string Label(GameRun run, string suffix)
		{
			foreach (string line in run.Player.Show().Split('\n'))
			{
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				if (colon < 0) continue;
				string path = line.Substring(0, colon);
				if (path == suffix || path.EndsWith("/" + suffix, StringComparison.Ordinal)) return line.Substring(colon + 2);
			}
			return null;
		}

		/// <summary>Home to the memoria top and into one of its tabs.</summary>
		private static void OpenTab(GameRun run, string tab)
		{
			Assert.Equal("", run.Run("tap HomeMemoriaIcon"));
			run.Run("wait 4");
			Assert.Equal("Menu_Memoria", run.Player.SceneName);
			Assert.Equal("", run.Run("tap " + tab));
			run.Run("wait 2");
		}

		/// <summary>The ok buttons of the common popups.</summary>
		public const string PopupOk = "GameSystem/popup_system_/PopupNormal/ok_button_";
		public const string SelectYes = "GameSystem/popup_system_/PopupSelect/ok_button_";

		[Fact]
		public void PowerupIsShownAndKeptByTheServer()
		{
			using (GameRun run = ToHome())
			{
				OpenTab(run, "Memoria_Training");
				// The list: the user's two costumes, by rarity then id (instance 1, then 2).
				Assert.Equal("Lv1", Label(run, "CostumeIcon_1/icon_text_"));
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("Lv 1", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				// One level (1 to 2) costs the powerup table's entry of level 2.
				Assert.Equal("20", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("1000", Label(run, "CostAmount/amount_label_"));

				Assert.Equal("", run.Run("tap level_button_"));
				run.Run("wait 2");
				Assert.Equal("Lv 2", Label(run, "PowerupResult/level_localizer_"));
				Assert.Equal(2, Json.Int(Equip(run, 2), "level"));
				Assert.Equal(980, Players.ItemCount(User(run), 70200001));

				// A tap on the curtain goes back to the page, which shows the new level and the next cost.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("Lv 2", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				Assert.Equal("30", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("980", Label(run, "CostAmount/amount_label_"));
			}
		}

		[Fact]
		public void EvolutionIsShownAndKeptByTheServer()
		{
			// Costume 2 at its level cap (rarity 3: level 40) and exactly the rarity 3 evolution cost.
			using (GameRun run = ToHome(user =>
			{
				((JsonObject)Json.Arr(user, "costumes")[1])["level"] = 40;
				SetItem(user, 70300003, 6);
				SetItem(user, 70200001, 1500);
			}))
			{
				OpenTab(run, "Memoria_Training");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PowerupTabEvolution"));
				run.Run("wait 1");
				Assert.Equal("3", Label(run, "EvolutionChanges(Clone)/rarity_before_"));
				Assert.Equal("4", Label(run, "EvolutionChanges(Clone)/rarity_after_"));
				Assert.Equal("50", Label(run, "EvolutionChanges(Clone)/max_level_after_"));
				Assert.Equal("6/6", Label(run, "EvolutionCost0(Clone)/amount_label_"));
				// Holdings past 999 are shown as 999+.
				Assert.Equal("999+/1500", Label(run, "EvolutionCost1(Clone)/amount_label_"));

				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 2");
				JsonObject equip = Equip(run, 2);
				Assert.Equal(4, Json.Int(equip, "rarity"));
				Assert.Equal(1, Json.Int(equip, "level"));
				Assert.Equal(0, Players.ItemCount(User(run), 70300003));
				Assert.Equal(0, Players.ItemCount(User(run), 70200001));

				// Back on the page: the evolved memoria (rarity 4, level 1 of 50), whose next evolution it cannot pay.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("4", Label(run, "EvolutionChanges(Clone)/rarity_before_"));
				Assert.Equal("50", Label(run, "EvolutionChanges(Clone)/max_level_before_"));
				Assert.Equal("[FF1F1FFF]0[-]/8", Label(run, "EvolutionCost0(Clone)/amount_label_"));
				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria not enough level", Label(run, "PopupNormal/message_label_"));
			}
		}

		[Fact]
		public void AwakeningIsShownAndKeptByTheServer()
		{
			// Costume 1 (evolved to rarity 4) awakens with a second copy of its memoria as the material.
			using (GameRun run = ToHome(user =>
			{
				((JsonObject)Json.Arr(user, "costumes")[0])["rarity"] = 4;
				AddEquip(user, "costumes", 20001001, 10, 3);
			}))
			{
				OpenTab(run, "Memoria_Arousal");
				// Only awakable memoria are listed (all three costumes here), rarity first.
				Assert.NotNull(Label(run, "CostumeIcon_2/icon_text_"));
				Assert.Null(Label(run, "CostumeIcon_3/icon_text_"));
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 2");
				// The awakened form's status beside the current one.
				Assert.Equal("134", Label(run, "AwakeStatus(Clone)/hp_labels_0"));
				Assert.Equal("146", Label(run, "AwakeStatus(Clone)/hp_labels_1"));

				// Without the material the execute button refuses.
				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria not enough material", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");

				// The material list: the target itself can't be chosen, the copy can.
				Assert.Equal("", run.Run("tap awake_material_0"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 1");
				Assert.Equal("Memoria cant constume itself awake", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("Rack 1", Label(run, "AwakeCost0(Clone)/material_rack_"));

				// A material of rarity 3 or more asks first.
				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria agreement high rare", Label(run, "PopupSelect/message_label_"));
				Assert.Equal("", run.Run("tap " + SelectYes));
				run.Run("wait 2");
				Assert.Equal(20001002, Json.Long(Equip(run, 1), "master_id"));
				Assert.Null(Equip(run, 10));
				UserParam client = GameSystem.instance.data_system.user_param;
				Assert.Equal(20001002, client.get_memoria_instance_data(1).id);
				Assert.Null(client.get_memoria_instance_data(10));
			}
		}

		[Fact]
		public void DismantleIsShownAndKeptByTheServer()
		{
			// An awakened costume of character 2 (rarity 4), in no party.
			using (GameRun run = ToHome(user => AddEquip(user, "costumes", 20002002, 11, 4)))
			{
				OpenTab(run, "Memoria_Dismantle");
				// The main memoria and one in the arena defence can't be sold.
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 1");
				Assert.Equal("Memoria is support equip", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap CostumeIcon_2"));
				run.Run("wait 1");
				Assert.Equal("Memoria is used in arena defence", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");

				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 1");
				Assert.Equal("1/10", Label(run, "SellCount/label_"));
				Assert.Equal("200", Label(run, "SaleValue/amount_label_"));
				Assert.Equal("", run.Run("tap select_ok_button_"));
				run.Run("wait 1");
				// Rarity 3 or more asks first.
				Assert.Equal("Memoria agreement high rare", Label(run, "PopupSelect/message_label_"));
				Assert.Equal("", run.Run("tap " + SelectYes));
				run.Run("wait 2");
				Assert.Contains("+200", Label(run, "MemoriaDismantleWindow/item_label_"));
				Assert.Equal("", run.Run("tap dismantle_yes_"));
				run.Run("wait 3");
				Assert.Null(Equip(run, 11));
				Assert.Equal(1200, Players.ItemCount(User(run), 70200001));
				Assert.Null(GameSystem.instance.data_system.user_param.get_memoria_instance_data(11));
				// Back on the list, which no longer holds it.
				Assert.Equal("0/10", Label(run, "SellCount/label_"));
				Assert.Null(Label(run, "CostumeIcon_2/icon_text_"));
			}
		}

		[Fact]
		public void LockAndMainAreKeptByTheServer()
		{
			using (GameRun run = ToHome())
			{
				OpenTab(run, "Memoria_Training");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap OpenInfoButton"));
				run.Run("wait 2");
				Assert.Equal("Costume 1", Label(run, "EquipDetailWindow/equip_name_"));

				Assert.Equal("", run.Run("tap detail_lock_button_"));
				run.Run("wait 1");
				Assert.Equal("Set lock", Label(run, "PopupNormal/message_label_"));
				Assert.Equal(1, Json.Int(Equip(run, 2), "status"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");

				Assert.Equal("", run.Run("tap detail_main_button_"));
				run.Run("wait 1");
				Assert.Equal("Set support", Label(run, "PopupNormal/message_label_"));
				// Locked and main; the former main costume is neither.
				Assert.Equal(3, Json.Int(Equip(run, 2), "status"));
				Assert.Equal(0, Json.Int(Equip(run, 1), "status"));
				UserParam client = GameSystem.instance.data_system.user_param;
				Assert.True(client.get_memoria_instance_data(2).is_main && client.get_memoria_instance_data(2).is_lock);
				Assert.False(client.get_memoria_instance_data(1).is_main);
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap detail_back_button_"));
				run.Run("wait 2");
				Assert.Null(Label(run, "EquipDetailWindow/equip_name_"));
			}
		}
	}
}
