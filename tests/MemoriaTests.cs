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
		public static JsonObject Equip(GameRun run, long instance_id)
		{
			return Players.FindEquip(run.User, instance_id);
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
			List<string> texts = GameRun.Labels(run.Player.Show(), suffix);
			return texts.Count > 0 ? texts[0] : null;
		}

		/// <summary>Taps the first active object of the name (a list's first row when rows share names).</summary>
		public static void TapFirst(GameRun run, string name)
		{
			string output = run.Run("tap " + name);
			Assert.True(output == "" || output.Contains(" objects of that name, tapped "), output);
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
			using (GameRun run = GameRun.PastTutorialToHome())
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
				Assert.Equal(980, Players.ItemCount(run.User, Players.Stone));

				// A tap on the curtain goes back to the page, which shows the new level and the next cost.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("Lv 2", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				Assert.Equal("30", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("980", Label(run, "CostAmount/amount_label_"));

				// Back: the list, the memoria top, then Home.
				foreach (string screen in new[] { "list", "top", "Home" })
				{
					Assert.Equal("", run.Run("tap back_button_"));
					run.Run("wait " + (screen == "Home" ? "8" : "2"));
				}
				Assert.Equal("Home", run.Player.SceneName);
				Assert.Equal(2, GameSystem.instance.data_system.user_param.get_memoria_instance_data(2).level);
			}
		}

		[Fact]
		public void EvolutionIsShownAndKeptByTheServer()
		{
			// Costume 2 at its level cap (rarity 3: level 40) and exactly the rarity 3 evolution cost.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				((JsonObject)Json.Arr(user, "costumes")[1])["level"] = 40;
				SetItem(user, 70300003, 6);
				SetItem(user, Players.Stone, 1500);
			}))
			{
				OpenTab(run, "Memoria_Training");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PowerupTabEvolution"));
				run.Run("wait 1");
				Assert.Equal("3", Label(run, "EvolutionChanges(Clone)/detail/rarity_before_"));
				Assert.Equal("4", Label(run, "EvolutionChanges(Clone)/detail/rarity_after_"));
				Assert.Equal("50", Label(run, "EvolutionChanges(Clone)/detail/max_level_after_"));
				Assert.Equal("6/6", Label(run, "EvolutionCost0(Clone)/amount_label_"));
				// Holdings past 999 are shown as 999+.
				Assert.Equal("999+/1500", Label(run, "EvolutionCost1(Clone)/amount_label_"));

				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 2");
				JsonObject equip = Equip(run, 2);
				Assert.Equal(4, Json.Int(equip, "rarity"));
				Assert.Equal(1, Json.Int(equip, "level"));
				Assert.Equal(0, Players.ItemCount(run.User, 70300003));
				Assert.Equal(0, Players.ItemCount(run.User, Players.Stone));

				// Back on the page: the evolved memoria (rarity 4, level 1 of 50), whose next evolution it cannot pay.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("4", Label(run, "EvolutionChanges(Clone)/detail/rarity_before_"));
				Assert.Equal("50", Label(run, "EvolutionChanges(Clone)/detail/max_level_before_"));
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
			using (GameRun run = GameRun.PastTutorialToHome(user =>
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

				// After the effect (a tap ends it), the awake list again: the awakened costume stays, first, with the
				// awakened (pink) rarity, and can't awake anymore.
				run.Run("wait 4");
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<MenuMemoria.MemoriaEffectController>().spawn_effect_list[3].GetComponent<SpringPosition>());
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 3");
				MenuEquipIcon awakened = UnityEngine.GameObject.Find("CostumeIcon_0").GetComponent<MenuEquipIcon>();
				Assert.Equal(1, awakened.GetEquipData().instance_id);
				Assert.Equal("common_rare_star_pink", Player.SceneTable.Get<UISprite>(awakened, "rarity_star_sprite_").spriteName);
				Assert.NotNull(Label(run, "CostumeIcon_1/icon_text_"));
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 1");
				Assert.Equal("Memoria cant awake anymore", Label(run, "PopupNormal/message_label_"));
			}
		}

		[Fact]
		public void DismantleIsShownAndKeptByTheServer()
		{
			// An awakened costume of character 2 (rarity 4), in no party.
			using (GameRun run = GameRun.PastTutorialToHome(user => AddEquip(user, "costumes", 20002002, 11, 4)))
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
				Assert.Equal(1200, Players.ItemCount(run.User, Players.Stone));
				Assert.Null(GameSystem.instance.data_system.user_param.get_memoria_instance_data(11));
				// Back on the list, which no longer holds it.
				Assert.Equal("0/10", Label(run, "SellCount/label_"));
				Assert.Null(Label(run, "CostumeIcon_2/icon_text_"));
			}
		}

		[Fact]
		public void LockAndMainAreKeptByTheServer()
		{
			// Costume 2 carries a symbol; a third costume, of rarity 2 (its third skill locked), carries none.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				((JsonObject)Json.Arr(user, "costumes")[1])["symbol"] = new JsonArray
				{
					new JsonObject { ["instance_id"] = 500, ["master_id"] = 40000001, ["level"] = 1, ["sub_effect"] = new JsonArray() },
				};
				AddEquip(user, "costumes", 20002001, 10, 2);
			}))
			{
				OpenTab(run, "Memoria_Training");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap OpenInfoButton"));
				run.Run("wait 2");
				Assert.Equal("Costume 1", Label(run, "EquipDetailWindow/equip_name_"));
				Assert.Equal("Emblem 1", Label(run, "emblem_name_"));
				Assert.Equal(new[] { "Skill 1", "Ability 1", "Passive skill 1" }, GameRun.Labels(run.Player.Show(), "skill_name_label_text_"));
				// A tap on an earned skill shows its detail; closing it returns to the memoria's.
				Assert.Equal("", run.Run("tap SkillPlate(Clone)#2"));
				run.Run("wait 2");
				Assert.Equal("Ability 1", Label(run, "SkillDetailWindow/name_label_"));
				Assert.Equal("Lv.1", Label(run, "SkillDetailWindow/level_label_"));
				Assert.Equal("Ability 1 text", Label(run, "SkillDetailWindow/text_label_"));
				Assert.Equal("", run.Run("tap close_button_"));
				run.Run("wait 2");
				Assert.Null(Label(run, "SkillDetailWindow/name_label_"));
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

				// The rarity 2 costume's detail (the same window again) shows its own skills and no emblem.
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap CostumeIcon_2"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap OpenInfoButton"));
				run.Run("wait 2");
				string show = run.Player.Show();
				Assert.Equal(new[] { "Skill 1", "Ability 1" }, GameRun.Labels(show, "skill_name_label_text_"));
				Assert.Equal(new[] { "Memoria unlock by rarity 3", "Empty" }, GameRun.Labels(show, "unlock_text_"));
				Assert.Empty(GameRun.Labels(show, "emblem_name_"));
				Assert.Equal("", run.Run("tap detail_back_button_"));
				run.Run("wait 2");

				// Back to the list: a weapon's detail names its kind (as its name part does) and closes.
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap weapon_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap WeaponIcon_0"));
				run.Run("wait 2");
				Assert.Equal("Sword", Label(run, "MemoriaName(Clone)/memoria_category_label_"));
				Assert.Equal("", run.Run("tap OpenInfoButton"));
				run.Run("wait 2");
				Assert.Equal("Weapon 101", Label(run, "EquipDetailWindow/equip_name_"));
				Assert.Equal("Sword", Label(run, "EquipDetailWindow/equip_char_"));
				Assert.Equal("", run.Run("tap detail_back_button_"));
				run.Run("wait 2");
				Assert.Null(Label(run, "EquipDetailWindow/equip_name_"));
			}
		}

		[Fact]
		public void PowerupAndEvolutionRefusals()
		{
			// Costume 2 two levels below its cap (rarity 3: 40), 1000 stones; an awakened costume at the top rarity.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				((JsonObject)Json.Arr(user, "costumes")[1])["level"] = 38;
				AddEquip(user, "costumes", 20001002, 10, 6, 70);
				SetItem(user, Players.Stone, 1000);
			}))
			{
				OpenTab(run, "Memoria_Training");
				Assert.Equal("", run.Run("tap CostumeIcon_2"));
				run.Run("wait 2");
				// One level costs the entry of level 39; the many-levels button stops at the cap (39 and 40).
				Assert.Equal("390", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("790", Label(run, "unit_button_/cost_amount_/amount_label_"));
				Assert.Equal("", run.Run("tap unit_button_"));
				run.Run("wait 2");
				Assert.Equal(40, Json.Int(Equip(run, 2), "level"));
				Assert.Equal(210, Players.ItemCount(run.User, Players.Stone));
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");

				// At the cap: no stat changes shown, no cost on either button, no more levels, and not enough stones to evolve (6 stones of 70300003 and 1500).
				Assert.Equal("Lv 40", Label(run, "MemoriaLevel(Clone)/level_localizer_"));
				Assert.Null(Label(run, "before_hp_"));
				Assert.Equal("0", Label(run, "level_button_/cost_amount_/amount_label_"));
				Assert.Equal("0", Label(run, "unit_button_/cost_amount_/amount_label_"));
				Assert.Equal("", run.Run("tap level_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria already max level", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap PowerupTabEvolution"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria not enough evolution stone", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal(3, Json.Int(Equip(run, 2), "rarity"));
				// Symbols are not open yet.
				Assert.Equal("", run.Run("tap PowerupTabSymbol"));
				run.Run("wait 1");
				Assert.Equal("Memoria symbol locked mission", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");

				// The top rarity (6) shows no changes and can't evolve further; the server agrees.
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PowerupTabEvolution"));
				run.Run("wait 1");
				Assert.Null(Label(run, "rarity_before_"));
				Assert.Equal("", run.Run("tap execute_button_"));
				run.Run("wait 1");
				Assert.Equal("Memoria already max rarity", Label(run, "PopupNormal/message_label_"));
				Assert.Equal(6, Json.Int(Equip(run, 10), "rarity"));
			}
		}

		/// <summary>The shown list's memoria, in order (the icons CostumeIcon_0.. or WeaponIcon_0..).</summary>
		private static List<UserEquipParam> Shown(string kind)
		{
			List<UserEquipParam> shown = new List<UserEquipParam>();
			for (int i = 0; ; i++)
			{
				UnityEngine.GameObject icon = UnityEngine.GameObject.Find(kind + "Icon_" + i);
				if (icon == null || !icon.activeInHierarchy) return shown;
				shown.Add(icon.GetComponent<MenuEquipIcon>().GetEquipData());
			}
		}

		private static List<long> Instances(List<UserEquipParam> equips)
		{
			return equips.ConvertAll(e => (long)e.instance_id);
		}

		[Fact]
		public void SortAndFilterOrders()
		{
			// Four costumes of the user's two characters: rarity 5 level 3, rarity 4 level 10, and the two of rarity 3 level 1.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				AddEquip(user, "costumes", 20001002, 10, 4, 10);
				AddEquip(user, "costumes", 20002002, 11, 5, 3);
			}))
			{
				OpenTab(run, "Memoria_Training");
				// By rarity (the default), ties by master id.
				Assert.Equal(new long[] { 11, 10, 1, 2 }, Instances(Shown("Costume")));

				// By level.
				Assert.Equal("", run.Run("tap sort_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap sort_Lv"));
				run.Run("wait 0.1");
				Assert.Equal("", run.Run("tap sort_ok_"));
				run.Run("wait 1");
				Assert.Equal(new long[] { 10, 11, 1, 2 }, Instances(Shown("Costume")));

				// By HP and by speed: never rising along the list.
				foreach (string key in new[] { "HP", "Spd" })
				{
					Assert.Equal("", run.Run("tap sort_button_"));
					run.Run("wait 1");
					Assert.Equal("", run.Run("tap sort_" + key));
					run.Run("wait 0.1");
					Assert.Equal("", run.Run("tap sort_ok_"));
					run.Run("wait 1");
					List<UserEquipParam> shown = Shown("Costume");
					Assert.Equal(4, shown.Count);
					for (int i = 1; i < shown.Count; i++)
					{
						BattleParam.EquipmentParam before = shown[i - 1].GetBaseParam(), after = shown[i].GetBaseParam();
						Assert.True(key == "HP" ? before.max_hp_ >= after.max_hp_ : before.speed_ >= after.speed_, key + " order at " + i);
					}
				}

				// The character filter (one icon per character of the user): the first character's costumes only,
				// then all again.
				TapFirst(run, "filter_character_");
				run.Run("wait 1");
				List<UserEquipParam> first = Shown("Costume");
				Assert.Equal(2, first.Count);
				Assert.All(first, e => Assert.Equal(10000001, GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary(e.id).character_id_));
				Assert.Equal("", run.Run("tap filter_clear_"));
				run.Run("wait 1");
				Assert.Equal(4, Shown("Costume").Count);

				// Weapons, and the attribute filter (Water keeps 31020102 only).
				Assert.Equal("", run.Run("tap weapon_button_"));
				run.Run("wait 1");
				Assert.Equal(new long[] { 3, 4 }, Instances(Shown("Weapon")));
				Assert.Equal("", run.Run("tap filter_Water"));
				run.Run("wait 1");
				Assert.Equal(new long[] { 4 }, Instances(Shown("Weapon")));
				Assert.Equal("", run.Run("tap filter_Non"));
				run.Run("wait 1");
				Assert.Equal(2, Shown("Weapon").Count);
			}
		}

		[Fact]
		public void SellValueIsWhatTheServerGives()
		{
			// Sold together: an awakened costume (base rarity 4) evolved to rarity 5 and raised to level 10, and
			// one of rarity 4 at level 1.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				AddEquip(user, "costumes", 20001002, 10, 5, 10);
				AddEquip(user, "costumes", 20002002, 11, 4);
			}))
			{
				OpenTab(run, "Memoria_Dismantle");
				Assert.Equal(new long[] { 10, 11, 1, 2 }, Instances(Shown("Costume")));
				// One button a frame takes a tap.
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 0.1");
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 1");
				Assert.Equal("2/10", Label(run, "SellCount/label_"));
				// 200 each from the dismantle table, and a third of the stones spent on the first: all of rarity 4
				// (levels 2 to 50) and rarity 5 up to level 10.
				int spent = 0;
				for (int level = 2; level <= 50; level++) spent += 10 * level;
				for (int level = 2; level <= 10; level++) spent += 10 * level;
				int value = 200 + 200 + spent / 3;
				Assert.Equal(value.ToString(), Label(run, "SaleValue/amount_label_"));

				Assert.Equal("", run.Run("tap select_ok_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap " + SelectYes));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap dismantle_yes_"));
				run.Run("wait 3");
				Assert.Equal(1000 + value, Players.ItemCount(run.User, Players.Stone));
				Assert.Equal(1000 + value, GameSystem.instance.data_system.user_param.get_item_count(Players.Stone));
			}
		}

		/// <summary>Home's menu button and the comprehensive menu's shortcut to a menu scene.</summary>
		public static void OpenShortcut(GameRun run, string scene)
		{
			Assert.Equal("", run.Run("tap CoordinationBuuton"));
			run.Run("wait 3");
			Assert.Equal("", run.Run("tap " + scene));
			run.Run("wait 4");
			Assert.Equal(scene, run.Player.SceneName);
		}

		[Fact]
		public void PieceRestorationIsShownAndKeptByTheServer()
		{
			// 12 pieces of the costume 20001002 (10 restore it); none of the weapon's.
			using (GameRun run = GameRun.PastTutorialToHome(user => SetItem(user, 71200001, 12)))
			{
				OpenShortcut(run, "Menu_Piece");
				// The weapon tab: its recipe, without pieces; its confirmation can't restore.
				Assert.Equal("", run.Run("tap piece_tab_2"));
				run.Run("wait 1");
				Assert.Equal("[FF0000]0[-]/10", Label(run, "piece_element_/item_count_label_"));
				Assert.Equal("", run.Run("tap piece_element_"));
				run.Run("wait 1");
				Assert.Equal("Piece not have", Label(run, "PieceConfirmationWindow/confirmation_label_"));
				Assert.Contains("not touchable", run.Run("tap piece_yes_button_"));
				Assert.Equal("", run.Run("tap piece_no_button_"));
				run.Run("wait 1");

				// The costume tab: 12 of 10 pieces.
				Assert.Equal("", run.Run("tap piece_tab_1"));
				run.Run("wait 1");
				Assert.Equal("12/10", Label(run, "piece_element_/item_count_label_"));
				TapFirst(run, "piece_element_");
				run.Run("wait 1");
				Assert.Equal("Costume 2", Label(run, "PieceConfirmationWindow/item_name_label_"));
				Assert.Equal("Piece have 10", Label(run, "PieceConfirmationWindow/confirmation_label_"));
				Assert.Equal("", run.Run("tap piece_yes_button_"));
				run.Run("wait 2");
				Assert.Equal("Piece synthesis result Costume 2", Label(run, "PieceResultWindow/label_"));
				JsonObject user = run.User;
				Assert.Equal(2, Players.ItemCount(user, 71200001));
				Assert.Contains(Json.Objects(Json.Arr(user, "costumes")), c => Json.Long(c, "master_id") == 20001002);

				// A tap on the result: a memoria never had before is revealed (until a tap), then the list again, with
				// the pieces left.
				Assert.Equal("", run.Run("tap PieceResultWindow"));
				run.Run("wait 3");
				Assert.Equal("Costume 2", Label(run, "MenuGetNewMemoria/costume_name_/costume_name_text_"));
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap MenuGetNewMemoria"));
				run.Run("wait 2");
				Assert.Null(Label(run, "MenuGetNewMemoria/costume_name_/costume_name_text_"));
				Assert.Null(Label(run, "PieceResultWindow/label_"));
				Assert.Equal("[FF0000]2[-]/10", Label(run, "piece_element_/item_count_label_"));
				// Home reads the inventory again: the restored costume is there.
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 8");
				Assert.Equal("Home", run.Player.SceneName);
				Assert.Contains(GameSystem.instance.data_system.user_param.costume_list, c => c.id == 20001002);
			}
		}

		[Fact]
		public void SynthesisExchangesAreKeptByTheServerWhenTheScreenCloses()
		{
			// Ten small evolution crystals: two exchanges of recipe 1 (five each for one middle crystal).
			using (GameRun run = GameRun.PastTutorialToHome(user => SetItem(user, 70300001, 10)))
			{
				OpenShortcut(run, "Menu_Synthesis");
				Assert.Equal("10", Label(run, "synthesis_plate_/material_item_count_"));
				TapFirst(run, "synthesis_button_");
				run.Run("wait 2");
				// Held counts change at once; the server hears of it when the screen closes.
				Assert.Equal("5", Label(run, "synthesis_plate_/material_item_count_"));
				Assert.Equal("1", Label(run, "synthesis_plate_/result_item_count_"));
				Assert.Equal(10, Players.ItemCount(run.User, 70300001));

				// The second exchange; a tap skips its effect.
				TapFirst(run, "synthesis_button_");
				run.Run("wait 0.1");
				Assert.Equal("", run.Run("tap synthesis_effect_"));
				run.Run("wait 0.5");
				Assert.Equal("0", Label(run, "synthesis_plate_/material_item_count_"));
				Assert.Equal("2", Label(run, "synthesis_plate_/result_item_count_"));
				// Without five crystals the exchange takes no tap.
				Assert.Contains("not touchable", run.Run("tap synthesis_button_"));
				Assert.Equal(0, GameSystem.instance.data_system.user_param.get_item_count(70300001));

				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 8");
				Assert.Equal("Home", run.Player.SceneName);
				JsonObject user = run.User;
				Assert.Equal(0, Players.ItemCount(user, 70300001));
				Assert.Equal(2, Players.ItemCount(user, 70300002));
				Assert.Equal(2, GameSystem.instance.data_system.user_param.get_item_count(70300002));
			}
		}

		[Fact]
		public void SymbolPowerupIsShownAndKeptByTheServer()
		{
			// Symbols are open (and their opening seen); costume 2 carries a symbol of rarity 1 at level 1, with sub
			// effects of attack +50 and speed +5; 1000 strengthening stones.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				user["open_list"] = new JsonArray { 0, 0, 2 };
				((JsonObject)Json.Arr(user, "costumes")[1])["symbol"] = new JsonArray
				{
					new JsonObject
					{
						["instance_id"] = 500, ["master_id"] = 40000001, ["level"] = 1,
						["sub_effect"] = new JsonArray
						{
							new JsonObject { ["param_type"] = 2, ["value"] = 50, ["level"] = 1 },
							new JsonObject { ["param_type"] = 4, ["value"] = 5, ["level"] = 1 },
						},
						["status"] = 0, ["item_type"] = 2, ["item"] = 2,
					},
				};
			}))
			{
				OpenTab(run, "Memoria_Training");
				// The first costume has no symbol.
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PowerupTabSymbol"));
				run.Run("wait 1");
				Assert.Equal("Memoria symbol how attach", Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 2");

				// The second: level 2 costs the symbol cost table's 200 stones.
				Assert.Equal("", run.Run("tap CostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PowerupTabSymbol"));
				run.Run("wait 1");
				Assert.Equal("200", Label(run, "SymbolPowerupButton(Clone)/cost_amount_/amount_label_"));
				Assert.Equal("", run.Run("tap SymbolPowerupButton(Clone)"));
				run.Run("wait 2");
				JsonObject symbol = (JsonObject)Json.Arr(Equip(run, 2), "symbol")[0];
				Assert.Equal(2, Json.Int(symbol, "level"));
				Assert.Equal(800, Players.ItemCount(run.User, Players.Stone));
				Assert.Equal(800, GameSystem.instance.data_system.user_param.get_item_count(Players.Stone));
				Assert.Equal(2, GameSystem.instance.data_system.user_param.get_memoria_instance_data(2).symbol[0].level);

				// Back on the page, the next level's cost.
				Assert.Equal("", run.Run("tap MenuFade"));
				run.Run("wait 2");
				Assert.Equal("300", Label(run, "SymbolPowerupButton(Clone)/cost_amount_/amount_label_"));

				// The sub effects add their values to the costume's attack and speed.
				UserEquipParam costume = GameSystem.instance.data_system.user_param.get_memoria_instance_data(2);
				int attack = new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All).attack;
				int speed = new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All).speed;
				costume.symbol[0].sub_effect.Clear();
				Assert.Equal(50, attack - new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All).attack);
				Assert.Equal(5, speed - new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All).speed);
				// A character's speed bonus of 110 gives more speed than one of 100.
				Assert.True(new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All, 10000002).speed
					> new CalculatedEquipParam(costume, CalculatedEquipParam.CalculationType.All, 10000001).speed);
				// Its set effect (HP, 50) raises the HP factor by the set effect's own value.
				Assert.Equal(150, new CalculatedFactor(costume.rack, costume.symbol, CalculatedEquipParam.CalculationType.All, -1).factor_hp);
			}
		}

		/// <summary>The piece list's shown cells, left to right: their counts (held / needed).</summary>
		private static List<string> PieceCounts()
		{
			List<PieceElementEvent> cells = new List<PieceElementEvent>(UnityEngine.Object.FindObjectsOfType<PieceElementEvent>());
			cells.RemoveAll(c => !c.gameObject.activeInHierarchy);
			cells.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
			return cells.ConvertAll(c => c.transform.Find("item_count_label_").GetComponent<UILabel>().text);
		}

		[Fact]
		public void PieceListPutsTheRestorableFirst()
		{
			// Five pieces: enough for the second costume recipe (5), not for the first (10).
			using (GameRun run = GameRun.PastTutorialToHome(user => SetItem(user, 71200001, 5)))
			{
				OpenShortcut(run, "Menu_Piece");
				Assert.Equal(new List<string> { "5/5", "[FF0000]5[-]/10" }, PieceCounts());
				// The weapon tab holds only the weapon recipe.
				Assert.Equal("", run.Run("tap piece_tab_2"));
				run.Run("wait 1");
				Assert.Equal(new List<string> { "[FF0000]0[-]/10" }, PieceCounts());

				// Restoring the first takes its five pieces: then neither can be restored, and recipe order holds.
				Assert.Equal("", run.Run("tap piece_tab_1"));
				run.Run("wait 1");
				TapFirst(run, "piece_element_");
				run.Run("wait 1");
				Assert.Equal("Costume 2", Label(run, "PieceConfirmationWindow/item_name_label_"));
				Assert.Equal("", run.Run("tap piece_yes_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap PieceResultWindow"));
				run.Run("wait 2");
				Assert.Equal(0, Players.ItemCount(run.User, 71200001));
				// The restored recipe's count follows at once; the list is sorted again when made again.
				Assert.Equal("[FF0000]0[-]/5", PieceCounts()[0]);
				Assert.Equal("", run.Run("tap piece_tab_2"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap piece_tab_1"));
				run.Run("wait 1");
				Assert.Equal(new List<string> { "[FF0000]0[-]/10", "[FF0000]0[-]/5" }, PieceCounts());
			}
		}
	}
}
