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
			MenuStatusPrefabs();
		}

		// ---- the menus' status bar and back button ----

		/// <summary>The status bar parts a menu state spawns (Resources "Prefabs/Menu/NAME"): the user's bar, the
		/// stamina, battle point and gem counters (the shop finds "Stamina", "BattlePoint", "Jem" by name) and the back
		/// button, whose tap sends "BackButton" to the menu's state controller.</summary>
		private static void MenuStatusPrefabs()
		{
			ResourcePrefab(MenuPrefabs + "MenuStatusBar", go => StatusBarPrefab(go, "rank_text_", "player_name_", "money_text_", "friend_point_text_", "exp_text_", "exp_gauge_"));
			ResourcePrefab(MenuPrefabs + "Stamina", go => StatusBarPrefab(go, "stamina_text_", "stamina_time_text_", "stamina_gauge_"));
			ResourcePrefab(MenuPrefabs + "BattlePoint", go => StatusBarPrefab(go, "arena_text_", "arena_time_text_", "arena_gauge_"));
			ResourcePrefab(MenuPrefabs + "Jem", go => StatusBarPrefab(go, "jem_text_", "button_obj_"));
			ResourcePrefab(MenuPrefabs + "BackButton", go =>
			{
				EngineHost.Build(() => go.AddComponent<MenuPrefabButton>());
				Button(go, ButtonState.All, "Push");
			});
		}

		private static void StatusBarPrefab(GameObject go, params string[] keep)
		{
			MenuStatusBar bar = go.GetComponent<MenuStatusBar>();
			if (bar == null) EngineHost.Build(() => bar = go.AddComponent<MenuStatusBar>());
			foreach (string field in new[] { "rank_text_", "player_name_", "jem_text_", "money_text_", "friend_point_text_",
				"medal_text_", "exp_text_", "stamina_text_", "stamina_time_text_", "arena_text_", "arena_time_text_",
				"stamina_gauge_", "exp_gauge_", "arena_gauge_", "button_obj_" })
			{
				if (Array.IndexOf(keep, field) < 0) Set(bar, field, null);
			}
		}

		/// <summary>A menu state's prefab at an anchor.</summary>
		private static MenuStateController.StateData Anchored(MenuStateController.StateData state, Anchor anchor, params string[] names)
		{
			foreach (MenuStateController.PrefabData prefab in state.prefabs_)
			{
				if (Array.IndexOf(names, prefab.name_) >= 0) prefab.anchor_ = (int)anchor;
			}
			return state;
		}

		/// <summary>The root of a menu scene (named so: the game finds it by name) with its main, UI root and state
		/// controller; not active yet.</summary>
		private static T MenuRoot<T>(string name, out MenuStateController controller) where T : MenuMainBase
		{
			GameObject root = Obj(name);
			T main = Add<T>(root);
			MenuUI(main);
			controller = main.state_manager_.main_state_controller;
			controller.prefab_manager = main.prefab_manager_;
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
						MenuPrefabs + "Jem", MenuPrefabs + "BackButton"), Anchor.TopRight, "Stamina", "BattlePoint", "Jem"),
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
	}
}
