// The host's stand-in (the player that Unity's runtime would be): the scene table's gacha and shop scenes and their prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[SceneGroup(110)]
		private static void RegisterGachaShop()
		{
			Scene("Menu_Shop", BuildShop);
			Scene("Menu_Gacha", BuildGacha);
			MenuStatusPrefabs();
			ResourcePrefab(GachaPrefabs + "MenuGachaTop", BuildGachaTopPrefab);
			ResourcePrefab(GachaPrefabs + "GachaLineup", BuildGachaLineupPrefab);
			ResourcePrefab(GachaPrefabs + "GachaCheck", BuildGachaCheckPrefab);
			ResourcePrefab(GachaPrefabs + "GachaShortage", BuildGachaShortagePrefab);
			ResourcePrefab(GachaPrefabs + "MenuGachaResult", BuildGachaResultPrefab);
		}

		// ---- the menus' status bar and back button ----

		/// <summary>The status bar parts a menu state spawns (Resources "Prefabs/Menu/NAME"): the user's bar, the
		/// stamina, battle point and gem counters (the shop finds "Stamina", "BattlePoint", "Jem" by name; the gem
		/// counter's button opens the shop's gem tab) and the back
		/// button, whose tap sends "BackButton" to the menu's state controller.</summary>
		private static void MenuStatusPrefabs()
		{
			ResourcePrefab(MenuPrefabs + "MenuStatusBar", go => StatusBarPrefab(go, UserBarParts));
			ResourcePrefab(MenuPrefabs + "Stamina", go => StatusBarPrefab(go, "stamina_text_", "stamina_time_text_", "stamina_gauge_"));
			ResourcePrefab(MenuPrefabs + "BattlePoint", go => StatusBarPrefab(go, "arena_text_", "arena_time_text_", "arena_gauge_"));
			ResourcePrefab(MenuPrefabs + "Jem", go =>
			{
				// Its button (PushGem) opens the shop's gem tab.
				StatusBarPrefab(go, "jem_text_", "button_obj_");
				Button(Get<GameObject>(go.GetComponent<MenuStatusBar>(), "button_obj_"), ButtonState.Normal, "PushGem", go);
			});
			ResourcePrefab(MenuPrefabs + "BackButton", go =>
			{
				EngineHost.Build(() => go.AddComponent<MenuPrefabButton>());
				Button(go, ButtonState.All, "Push");
			});
		}

		/// <summary>The user's bar (the menus' and Home's status bar): rank, name, money, friend points and exp; the
		/// stamina and battle points are counted by their own counters beside it.</summary>
		private static readonly string[] UserBarParts = { "rank_text_", "player_name_", "money_text_", "friend_point_text_", "exp_text_", "exp_gauge_" };

		/// <summary>go's status bar (MenuStatusBar) keeping only the given labels, gauges and button.</summary>
		private static void StatusBarPrefab(GameObject go, params string[] keep)
		{
			MenuStatusBar bar = Built<MenuStatusBar>(go);
			foreach (string field in new[] { "rank_text_", "player_name_", "jem_text_", "money_text_", "friend_point_text_",
				"medal_text_", "exp_text_", "stamina_text_", "stamina_time_text_", "arena_text_", "arena_time_text_",
				"stamina_gauge_", "exp_gauge_", "arena_gauge_", "button_obj_" })
			{
				if (Array.IndexOf(keep, field) < 0) Set(bar, field, null);
			}
		}

		/// <summary>A menu state whose status bar parts sit where Home has them: the user's bar top left, the counters
		/// top right (the shop puts its balance beside "Stamina" there).</summary>
		private static MenuStateController.StateData Anchored(MenuStateController.StateData state)
		{
			foreach (MenuStateController.PrefabData prefab in state.prefabs_)
			{
				if (prefab.name_ == "MenuStatusBar") prefab.anchor_ = (int)Anchor.TopLeft;
				if (prefab.name_ == "Stamina" || prefab.name_ == "BattlePoint" || prefab.name_ == "Jem") prefab.anchor_ = (int)Anchor.TopRight;
			}
			return state;
		}

		/// <summary>The root of a menu scene (named so: the game finds it by name) with its main, UI root and state
		/// controller (RootObject); not active yet.</summary>
		private static T MenuRoot<T>(string name, out MenuStateController controller) where T : MenuMainBase
		{
			T main = RootObject(name, typeof(T)).GetComponent<T>();
			controller = main.state_manager_.main_state_controller;
			return main;
		}

		// ---- the shop (Menu_Shop) ----

		private const string ShopPrefabs = "Prefabs/Menu/Shop/";

		/// <summary>
		/// Menu_Shop: ShopMain opens the full shop through its ShopInitializer (the shop list, the products of the
		/// first shop, one sale list a tab); the menu state shows the status bar and the back button, which leads to
		/// ShopReturnScene (back to the scene the shop was opened from).
		/// </summary>
		private static void BuildShop()
		{
			MenuStateController controller;
			ShopMain main = MenuRoot<ShopMain>("ShopMain", out controller);
			ShopInitializer initializer = Get<ShopInitializer>(main, "shop_initializer_");
			Set(initializer, "full_shop_window_", ShopWindowManagerPrefab().transform);
			Set(initializer, "shop_window_", ShopSaleListPrefab().transform);

			MenuData(controller, "ShopMain",
				new[]
				{
					Anchored(MenuState("ShopMain", MenuPrefabs + "MenuStatusBar", MenuPrefabs + "Stamina", MenuPrefabs + "BattlePoint",
						MenuPrefabs + "Jem", MenuPrefabs + "BackButton")),
					MenuState("ShopReturnScene", ShopPrefabs + "ShopReturnScene"),
				},
				new[] { On("ShopMain", "BackButton", "ShopReturnScene") });
			Activate(main.gameObject);
		}

		/// <summary>The full shop window (ShopWindowManager): its frame, open animation, the tabs (ShopTabManager with
		/// a tab button template), the parent of the sale lists and the balance display (CostAmount).</summary>
		private static GameObject ShopWindowManagerPrefab()
		{
			GameObject go = Prefab<ShopWindowManager>("ShopFullWindow", typeof(ScaleAnimation));
			ShopWindowManager manager = go.GetComponent<ShopWindowManager>();
			Set(manager, "menu_window_base_", MenuWindowBasePrefab());
			Set(manager, "scale_animation_", go.GetComponent<ScaleAnimation>());
			ShopTabManager tabs = Get<ShopTabManager>(manager, "shop_tab_manager_");
			GameObject tab = Prefab<ShopTabButton>("ShopTab");
			ShopTabButton tab_button = tab.GetComponent<ShopTabButton>();
			// The tab's button is the tab itself (a tap on "ShopTab" selects it).
			TabController controller = Add<TabController>(tab);
			controller.state_ = ButtonState.Window;
			Set(tab_button, "controller", controller);
			Set(tabs, "tab_buton_obj_", tab);
			// Set at run time (the window manager's current list and balance display).
			Set(tabs, "shop_sale_", null);
			Set(tabs, "cost_amount_", null);
			Set(manager, "shop_resource_prefab_", Prefab<CostAmount>("ShopCostAmount").transform);
			return go;
		}

		private static Transform s_MenuWindowBase;

		/// <summary>The frame of the menu windows (MenuWindowBase), one template for all.</summary>
		private static Transform MenuWindowBasePrefab()
		{
			if (s_MenuWindowBase == null) s_MenuWindowBase = Prefab<MenuWindowBase>("MenuWindowBase").transform;
			return s_MenuWindowBase;
		}

		/// <summary>A sale list (ShopSaleList): its plates, the check, package, end and not-enough windows, the frame
		/// and the purchase curtain (shop_fade_).</summary>
		private static GameObject ShopSaleListPrefab()
		{
			GameObject go = Prefab<ShopSaleList>("ShopSaleList", typeof(ScaleAnimation));
			ShopSaleList list = go.GetComponent<ShopSaleList>();
			Set(list, "scale_animation_", go.GetComponent<ScaleAnimation>());
			Set(list, "menu_window_base_", MenuWindowBasePrefab());
			Set(list, "sale_prefab_", ShopSalePlatePrefab().transform);
			Set(list, "shop_check_window_", ShopCheckWindowPrefab().transform);
			Set(list, "package_window_", ShopPackageWindowPrefab().transform);
			Set(list, "shop_end_window_", ShopEndWindowPrefab().transform);
			Set(list, "shop_failure_window_", ShopNotEnoughPrefab().transform);
			GameObject no_buy = Obj("no_buy_label_", go);
			Add<ExternalizedUILabel>(no_buy);
			Add<LocalizeUILabel>(no_buy);
			Set(list, "no_buy_label_object_", no_buy);
			Set(list, "shop_fade_", Prefab<UIPanel>("ShopFade").transform);
			return go;
		}

		/// <summary>A product's plate (ShopSalePlate): a tap on it (its collider, off when sold out) buys.</summary>
		private static GameObject ShopSalePlatePrefab()
		{
			GameObject go = Prefab<ShopSalePlate>("ShopSalePlate");
			ShopSalePlate plate = go.GetComponent<ShopSalePlate>();
			Set(plate, "common_icon_", MenuCommonIconPrefab());
			Button(go, ButtonState.Window, "BuyItem");
			Set(plate, "collider_", go.GetComponent<BoxCollider>());
			// Each group's labels (and the gem's picture) under the object that SetData shows and hides.
			MoveUnder(Child(plate, "day_obj_"), plate, "day_");
			MoveUnder(Child(plate, "sale_count_obj_"), plate, "sale_count_text_");
			MoveUnder(Child(plate, "discount_parent_"), plate, "discount_origin_count_", "discount_price_count_");
			MoveUnder(Child(plate, "bonus_parent_"), plate, "bonus_count_");
			MoveUnder(Child(plate, "gem_icon_obj_"), plate, "gem_sprite_");
			UISprite gem = Get<UISprite>(plate, "gem_sprite_");
			gem.atlas = PlaceholderAtlas();
			return go;
		}

		private static Transform s_MenuCommonIcon;

		private static Transform MenuCommonIconPrefab()
		{
			if (s_MenuCommonIcon == null) s_MenuCommonIcon = Prefab<MenuCommonIcon>("MenuCommonIcon").transform;
			return s_MenuCommonIcon;
		}

		private static UIAtlas s_Atlas;

		/// <summary>An atlas without sprites (GetSprite answers an empty sprite of the name asked).</summary>
		private static UIAtlas PlaceholderAtlas()
		{
			if (s_Atlas == null) s_Atlas = PrefabOf<UIAtlas>("PlaceholderAtlas");
			return s_Atlas;
		}

		/// <summary>The purchase check (ShopCheckWindow): OK buys, Cancel goes back.</summary>
		private static GameObject ShopCheckWindowPrefab()
		{
			GameObject go = Prefab<ShopCheckWindow>("ShopCheckWindow");
			ShopCheckWindow window = go.GetComponent<ShopCheckWindow>();
			Set(window, "menu_window_base_prefab_", MenuWindowBasePrefab());
			Set(window, "icon_prefab_", MenuCommonIconPrefab());
			Set(window, "ver_prefab_list_", new List<GameObject> { Obj("ver_0", go) });
			Get<UISprite>(window, "gem_sprite_").atlas = PlaceholderAtlas();
			// The room line and the gem's picture under the objects that SetProductData shows and hides.
			MoveUnder(Child(window, "extention_object_"), window, "extention_before_", "extention_after_", "extention_label_");
			MoveUnder(Child(window, "gem_icon_obj_"), window, "gem_sprite_");
			Button(Obj("ok_button_", go), ButtonState.Popup, "PushOKButton", go);
			Button(Obj("cancel_button_", go), ButtonState.Popup, "OnBackKey", go);
			return go;
		}

		/// <summary>The package window (ShopPackageWindow): its contents, Buy and Cancel.</summary>
		private static GameObject ShopPackageWindowPrefab()
		{
			GameObject go = Prefab<ShopPackageWindow>("ShopPackageWindow");
			ShopPackageWindow window = go.GetComponent<ShopPackageWindow>();
			Set(window, "common_icon_", MenuCommonIconPrefab());
			GameObject item = Prefab<ShopPackageItem>("ShopPackageItem");
			Set(window, "contents_prefab_", item.transform);
			Button(Obj("buy_button_", go), ButtonState.Popup, "BuyPackage", go);
			Button(Obj("cancel_button_", go), ButtonState.Popup, "OnBackKey", go);
			return go;
		}

		/// <summary>The purchase's end (ShopEndWindow): OK closes it.</summary>
		private static GameObject ShopEndWindowPrefab()
		{
			GameObject go = Prefab<ShopEndWindow>("ShopEndWindow");
			ShopEndWindow window = go.GetComponent<ShopEndWindow>();
			Set(window, "menu_window_base_", MenuWindowBasePrefab());
			// The room line under the object that SetExtention shows and hides.
			MoveUnder(Child(window, "extention_object_"), window, "extention_after_", "extention_label_");
			Button(Obj("ok_button_", go), ButtonState.Popup, "OnBackKey", go);
			return go;
		}

		/// <summary>Not enough to pay (ShopNotEnoughPopUp): Yes leads to where it is earned or bought, No closes.</summary>
		private static GameObject ShopNotEnoughPrefab()
		{
			GameObject go = Prefab<ShopNotEnoughPopUp>("ShopNotEnoughPopUp");
			Button(Obj("yes_button_", go), ButtonState.Popup, "PushYesButton", go);
			Button(Obj("no_button_", go), ButtonState.Popup, "OnBackKey", go);
			return go;
		}

		// ---- the gacha (Menu_Gacha) ----

		private const string GachaPrefabs = "Prefabs/Menu/Gacha/";

		/// <summary>
		/// Menu_Gacha: MenuGachaMain (the result background, the pull's anchors) and its states: the list is read
		/// (GetList), shown (Top); a price button checks that the user can pay (LotteryCheck), asks (Check), draws
		/// (Lottery) and shows the capsules (Result: OK back to the list, Retry asks again); a shortage is told
		/// (GemShortage: yes to the shop's gem tab, no back; FriendShortage: OK back); the lineup button reads and
		/// shows the lottery's lineup. The back button leads Home.
		/// </summary>
		private static void BuildGacha()
		{
			MenuStateController controller;
			MenuGachaMain main = MenuRoot<MenuGachaMain>("MenuGachaMain", out controller);
			Set(main, "gacha_result_prefab_", Prefab<MenuGachaBgGacha00>("GachaResultBg").transform);
			Set(main, "debug_prefab_", Prefab<MenuGachaDebug>("GachaDebug").transform);
			Set(main, "capsule3d_tf_", new Transform[0]);

			string[] status = { MenuPrefabs + "MenuStatusBar", MenuPrefabs + "Stamina", MenuPrefabs + "BattlePoint", MenuPrefabs + "Jem" };
			Func<string, string[], MenuStateController.StateData> state = (name, prefabs) =>
			{
				List<string> paths = new List<string>(prefabs);
				paths.AddRange(status);
				return Anchored(MenuState(name, paths.ToArray()));
			};
			MenuData(controller, "GetList",
				new[]
				{
					state("GetList", new[] { GachaPrefabs + "MenuGachaGetListConnect" }),
					state("Top", new[] { GachaPrefabs + "MenuGachaTop", MenuPrefabs + "BackButton" }),
					state("LineupConnect", new[] { GachaPrefabs + "MenuGachaLineupConnect" }),
					state("Lineup", new[] { GachaPrefabs + "GachaLineup" }),
					state("LotteryCheck", new[] { GachaPrefabs + "MenuGachaLotteryCheck" }),
					state("Check", new[] { GachaPrefabs + "GachaCheck" }),
					state("Lottery", new[] { GachaPrefabs + "MenuGachaLotteryConnect" }),
					state("Result", new[] { GachaPrefabs + "MenuGachaResult" }),
					state("GemShortage", new[] { GachaPrefabs + "GachaShortage" }),
					state("FriendShortage", new[] { GachaPrefabs + "GachaShortage" }),
				},
				new[]
				{
					On("GetList", "Success", "Top"),
					On("GetList", "Failed", null, "Home"),
					On("Top", "Lottery", "LotteryCheck"),
					On("Top", "Lineup", "LineupConnect"),
					On("Top", "BackButton", null, "Home"),
					On("LineupConnect", "Success", "Lineup"),
					On("LineupConnect", "Failed", "Top"),
					On("Lineup", "Back", "Top"),
					On("LotteryCheck", "Success", "Check"),
					On("LotteryCheck", "GemShortage", "GemShortage"),
					On("LotteryCheck", "FriendShortage", "FriendShortage"),
					On("LotteryCheck", "CostumeFull", "Top"),
					On("LotteryCheck", "WeaponFull", "Top"),
					On("Check", "OK", "Lottery"),
					On("Check", "Back", "Top"),
					On("Lottery", "Success", "Result"),
					On("Lottery", "Failed", "Top"),
					On("Result", "OK", "Top"),
					On("Result", "RETRY", "Check"),
					On("Result", "GemShortage", "GemShortage"),
					On("Result", "FriendShortage", "FriendShortage"),
					On("Result", "CostumeFull", "Top"),
					On("Result", "WeaponFull", "Top"),
					On("GemShortage", "OK", null, "Menu_Shop"),
					On("GemShortage", "Back", "Top"),
					On("FriendShortage", "OK", "Top"),
					On("FriendShortage", "Back", "Top"),
				}, "Home");
			Activate(main.gameObject);
		}

		/// <summary>The list screen (MenuGachaTop): page markers and price buttons from templates, the arrows, the lineup
		/// button and the drag area.</summary>
		private static void BuildGachaTopPrefab(GameObject go)
		{
			MenuGachaTop top = Built<MenuGachaTop>(go);
			GameObject button = Prefab<MenuGachaNewButton>("GachaPriceButton");
			button.AddComponent<BoxCollider>();
			MenuGachaNewButton price = button.GetComponent<MenuGachaNewButton>();
			price.state_ = ButtonState.Normal;
			Get<UISprite>(price, "icon_common_").atlas = PlaceholderAtlas();
			Get<UISprite>(price, "icon_menucommon_").atlas = PlaceholderAtlas();
			Set(top, "button_prefab_", button.transform);
			Set(top, "page_prefab_", Prefab<MenuGachaNewPagePlate>("GachaPage").transform);
			Button(Get<GameObject>(top, "left_button_"), ButtonState.Normal, "PushLeftButton", go);
			Button(Get<GameObject>(top, "right_button_"), ButtonState.Normal, "PushRightButton", go);
			Button(Obj("lineup_button_", go), ButtonState.Normal, "PushLineupButton", go);
			Get<MenuGachaDrag>(top, "drag_").gameObject.AddComponent<BoxCollider>();
		}

		/// <summary>The lineup (MenuGachaLineupWindow on its menu prefab): plates (a held finger opens the memoria's
		/// detail window), headings, rarity labels, dividers from templates; Back returns.</summary>
		private static void BuildGachaLineupPrefab(GameObject go)
		{
			MenuPrefabBase menu = Built<MenuPrefabBase>(go);
			MenuGachaLineupWindow window = Built<MenuGachaLineupWindow>(go);
			Set(window, "menu_base_", menu);
			GameObject plate = Prefab<MenuGachaLineupPlate>("GachaLineupPlate");
			// A finger held on a plate opens its memoria's detail.
			Common.UI.LongPressNotifier press = Add<Common.UI.LongPressNotifier>(plate);
			plate.AddComponent<BoxCollider>();
			press.state_ = ButtonState.Popup;
			press.long_press_function_ = "PushLongPlate";
			Set(window, "prefab_", plate.transform);
			Set(window, "costume_label_prefab_", Prefab<UILabel>("GachaCostumeLabel").transform);
			Set(window, "weapon_label_prefab_", Prefab<UILabel>("GachaWeaponLabel").transform);
			Set(window, "rarity_label_prefab_", Prefab<MenuGachaRarity>("GachaRarityLabel").transform);
			Set(window, "bottom_label_prefab_", Prefab<UILabel>("GachaBottomLabel").transform);
			Set(window, "white_line_prefab_", Prefab<UISprite>("GachaWhiteLine").transform);
			Set(window, "costume_detail_prefab_", CostumeWindowTemplate().transform);
			Set(window, "weapon_detail_prefab_", WeaponWindowTemplate().transform);
			Button(Obj("back_button_", go), ButtonState.Popup, "PushBackButton", go);
		}

		/// <summary>The effect of a memoria got for the first time (MenuGetNewMemoria): its effects from templates,
		/// the background, the still; a tap on it hurries it and, once the memoria is shown, ends it.</summary>
		private static Transform NewMemoriaPrefab()
		{
			GameObject go = Prefab<MenuGetNewMemoria>("MenuGetNewMemoria");
			go.AddComponent<BoxCollider>();
			MenuGetNewMemoria effect = go.GetComponent<MenuGetNewMemoria>();
			// The name labels under the objects that the reveal shows for a costume or for a weapon.
			MoveUnder(Child(effect, "costume_name_"), effect, "costume_character_name_text_", "costume_name_text_");
			MoveUnder(Child(effect, "weapon_name_"), effect, "weapon_name_text_");
			Set(effect, "ef_card_front_", Effects("GachaCardFront", 3));
			Set(effect, "ef_card_back_", Effects("GachaCardBack", 3));
			Set(effect, "ef_star_", Effects("GachaStar", 5));
			Set(effect, "capsule_open_ef_", Effects("GachaCapsuleOpen", 3));
			Set(effect, "ef_still_line_", Effects("GachaStillLine", 1)[0]);
			Set(effect, "ef_still_small_", Effects("GachaStillSmall", 1)[0]);
			Transform scale = Effects("GachaStillScale", 1)[0];
			Obj("g_still_scale", Obj("body", scale.gameObject));
			Set(effect, "ef_still_scale_", scale);
			Set(effect, "menu_back_prefab_", Prefab<GetNewMemoriaBackGround>("GachaNewMemoriaBack").transform);
			Set(effect, "still_prefab_", Prefab<StillController>("GachaStill").transform);
			return go.transform;
		}

		/// <summary>n particle effect templates (name1..namen).</summary>
		private static Transform[] Effects(string name, int n)
		{
			Transform[] effects = new Transform[n];
			for (int i = 0; i < n; i++) effects[i] = Prefab<ParticleSystem>(name + (i + 1)).transform;
			return effects;
		}

		/// <summary>A memoria's icon (MenuEquipIcon) with its rarity sprites' name formats.</summary>
		private static MenuEquipIcon EquipIconPrefab(string name)
		{
			MenuEquipIcon icon = PrefabOf<MenuEquipIcon>(name);
			RarityFormats(icon);
			return icon;
		}

		/// <summary>The draw's confirmation (MenuGachaCheckWindow on its menu prefab): OK draws, Cancel returns.</summary>
		private static void BuildGachaCheckPrefab(GameObject go)
		{
			MenuPrefabBase menu = Built<MenuPrefabBase>(go);
			MenuGachaCheckWindow window = Built<MenuGachaCheckWindow>(go);
			Set(window, "menu_base_", menu);
			Button(Obj("ok_button_", go), ButtonState.Popup, "PushOKButton", go);
			Button(Obj("cancel_button_", go), ButtonState.Popup, "PushBackButton", go);
		}

		/// <summary>Not enough to pay (MenuGachaShortageWindow on its menu prefab): for gems Yes (to the shop) and No,
		/// else OK.</summary>
		private static void BuildGachaShortagePrefab(GameObject go)
		{
			MenuPrefabBase menu = Built<MenuPrefabBase>(go);
			MenuGachaShortageWindow window = Built<MenuGachaShortageWindow>(go);
			Set(window, "menu_base_", menu);
			GameObject single = Get<GameObject>(window, "single_button_set_obj_");
			GameObject both = Get<GameObject>(window, "double_button_set_obj_");
			Button(Obj("ok_button_", single), ButtonState.Popup, "PushOKButton", go);
			Button(Obj("yes_button_", both), ButtonState.Popup, "PushYesButton", go);
			Button(Obj("no_button_", both), ButtonState.Popup, "PushNoButton", go);
		}

		/// <summary>The result (MenuGachaResult): one capsule a memoria drawn (MenuGachaCapsule with its weapon and
		/// costume icons; a held finger opens the memoria's detail window), the new memoria's effect, OK and Retry, and
		/// the whole screen's tap that hurries the capsules.</summary>
		private static void BuildGachaResultPrefab(GameObject go)
		{
			MenuGachaResult result = Built<MenuGachaResult>(go);
			GameObject capsule = Prefab<MenuGachaCapsule>("GachaCapsule", typeof(Common.UI.MenuGachaCapsuleButton));
			MenuGachaCapsule capsule_script = capsule.GetComponent<MenuGachaCapsule>();
			Set(capsule_script, "prefab_list_", new List<Transform> { EquipIconPrefab("GachaWeaponIcon").transform, EquipIconPrefab("GachaCostumeIcon").transform });
			Set(capsule_script, "auraeffect_prefab_", new[] { Prefab<ParticleSystem>("GachaAura4").transform, Prefab<ParticleSystem>("GachaAura5").transform });
			Set(capsule_script, "openeffect_prefab_", Prefab<ParticleSystem>("GachaOpenEffect").transform);
			Common.UI.MenuGachaCapsuleButton capsule_button = capsule.GetComponent<Common.UI.MenuGachaCapsuleButton>();
			Set(capsule_button, "collider_", capsule.AddComponent<BoxCollider>());
			// A finger held on a capsule opens its memoria's detail.
			capsule_button.long_press_function_ = "PushLongCapsule";
			Set(result, "capsule_prefab_", capsule.transform);
			Set(result, "new_get_memoria_prefab_", NewMemoriaPrefab());
			Set(result, "costume_detail_prefab_", CostumeWindowTemplate().transform);
			Set(result, "weapon_detail_prefab_", WeaponWindowTemplate().transform);
			Button(Get<GameObject>(result, "ok_button_"), ButtonState.All, "PushOkButton", go);
			Button(Get<GameObject>(result, "retry_button_"), ButtonState.All, "PushRetryButton", go);
			BoxCollider whole = Get<BoxCollider>(result, "collider_whole_");
			Button(whole.gameObject, ButtonState.All, "PushFull", go);
		}
	}
}
