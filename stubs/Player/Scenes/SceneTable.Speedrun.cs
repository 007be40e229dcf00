// The host's stand-in (the player that Unity's runtime would be): the speedrun (dungeon) scenes and their prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The speedrun menus' own Resources prefabs.</summary>
		public const string SpeedrunPrefabs = "Prefabs/Menu/Speedrun/";

		[SceneGroup(118)]
		private static void RegisterSpeedrun()
		{
			Scene("Menu_Speedrun_Top", BuildSpeedrunTop);
			ResourcePrefab(SpeedrunPrefabs + "SpeedrunTopWindow", BuildSpeedrunTopWindow);
			ResourcePrefab(SpeedrunPrefabs + "BackButton", MenuButtonPrefab);
			ResourcePrefab(SpeedrunPrefabs + "AlbumButton", BuildSpeedrunCharacterButton);
			ResourcePrefab(SpeedrunPrefabs + "CharacterEpisodeButton", BuildSpeedrunCharacterButton);
			ResourcePrefab(SpeedrunPrefabs + "SpeedrunAlbumWindow", BuildSpeedrunWindow);
			ResourcePrefab(SpeedrunPrefabs + "SpeedrunEpisodeWindow", BuildSpeedrunWindow);

			Scene("Menu_Speedrun_Strategy", BuildStrategy);
			ResourcePrefab(SpeedrunPrefabs + "MenuStrategy", BuildMenuStrategy);
			ResourcePrefab(SpeedrunPrefabs + "MenuStrategyShop", BuildStrategyShop);
			ResourcePrefab(SpeedrunPrefabs + "MenuStrategyShopCheckWindow", BuildStrategyShopCheckWindow);
			ResourcePrefab(SpeedrunPrefabs + "MenuStrategyShopSelectWindow", BuildStrategyShopSelectWindow);
			ResourcePrefab(SpeedrunPrefabs + "MenuStrategyRetireWindow", BuildStrategyRetireWindow);

			Scene("SpeedrunResult", BuildSpeedrunResult);
		}

		// ---- the top (Menu_Speedrun_Top) ----

		/// <summary>
		/// The speedrun top: SpeedrunMain (which asks the server for the areas) and its menu flow. "Top" shows the
		/// area list (SpeedrunTopWindow), the back button and the two character buttons; the party button leads to
		/// the party screen (Menu_Party, which starts the run), the episode button to the episode screen, the
		/// character buttons to the album and the episode windows.
		/// </summary>
		private static void BuildSpeedrunTop()
		{
			GameObject root = RootScene("SpeedrunMain", typeof(SpeedrunMain));
			SpeedrunMain main = root.GetComponent<SpeedrunMain>();
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("Top", SpeedrunPrefabs + "SpeedrunTopWindow", SpeedrunPrefabs + "BackButton",
					SpeedrunPrefabs + "AlbumButton", SpeedrunPrefabs + "CharacterEpisodeButton"),
				// The album and episode windows open over the top.
				MenuState("Album", SpeedrunPrefabs + "SpeedrunTopWindow", SpeedrunPrefabs + "SpeedrunAlbumWindow", SpeedrunPrefabs + "BackButton"),
				MenuState("CharacterEpisode", SpeedrunPrefabs + "SpeedrunTopWindow", SpeedrunPrefabs + "SpeedrunEpisodeWindow", SpeedrunPrefabs + "BackButton"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("Top", "Party", null, "Menu_Party"),
				On("Top", "Episode", null, "Menu_Episode"),
				On("Top", "AlbumButton", "Album"),
				On("Top", "CharacterEpisodeButton", "CharacterEpisode"),
				On("Top", "BackButton", null, "Menu_Mission"),
				On("Album", "BackButton", "Top"),
				On("CharacterEpisode", "BackButton", "Top"),
			};
			MenuData(main.state_manager_.main_state_controller, "Top", states, transitions, "Menu_Mission");
		}

		/// <summary>
		/// The top's window (SpeedrunTopWindow with the MenuPrefabBase its buttons report through): the banner, the
		/// episode button, the area list (a grid centred on the chosen area, one SpeedrunDifficultyButton per area),
		/// the chosen area's name, floors and stamina with its safe / danger marks, the party button (closed areas
		/// cover it), the enemy list button with its drop window, and the figure controller.
		/// </summary>
		private static void BuildSpeedrunTopWindow(GameObject prefab)
		{
			SpeedrunTopWindow window = prefab.GetComponent<SpeedrunTopWindow>();
			MenuPrefabBase menu = Add<MenuPrefabBase>(prefab);
			Set(window, "menu_base_", menu);

			Button(Get<Transform>(window, "episode_button_transform_").gameObject, ButtonState.Normal, "GoEpisode", prefab);
			Button(Get<Transform>(window, "banner_transform_").gameObject, ButtonState.Normal, "PushBanner", prefab);

			GameObject list = Obj("DifficultyList", prefab);
			UIGrid grid = Add<UIGrid>(list);
			UICenterOnChild center = Add<UICenterOnChild>(list);
			Set(window, "difficulty_list_grid_", grid);
			Set(window, "center_on_child_", center);
			Set(window, "select_difficulty_parent_", list.transform);
			Set(window, "select_difficulty_prefab_", DifficultyButton().transform);
			Set(window, "status_list_", new List<GameObject> { Obj("status_safe_", prefab), Obj("status_danger_", prefab) });

			GameObject party = Obj("PartyButton", prefab);
			Button(party, ButtonState.Normal, "GoParty", prefab);
			Set(window, "button_collider_", party.GetComponent<BoxCollider>());
			Set(window, "button_close_object_", Obj("close_", party));
			Button(Obj("EnemyButton", prefab), ButtonState.Normal, "PushEnemyButton", prefab);
			Set(window, "drop_item_detail_window_prefab_", DropWindow().transform);
			Set(window, "figure_controller_", Prefab<FigureCtrl>("FigureController"));
		}

		/// <summary>An area of the top's list (SpeedrunDifficultyButton): its number, sprite, lock and new / complete
		/// marks; a tap centres the list on it.</summary>
		private static GameObject DifficultyButton()
		{
			GameObject prefab = Prefab<SpeedrunDifficultyButton>("DifficultyButton");
			SpeedrunDifficultyButton button = prefab.GetComponent<SpeedrunDifficultyButton>();
			Set(button, "status_list_", new List<GameObject> { Obj("status_new_", prefab), Obj("status_complete_", prefab) });
			Button(prefab, ButtonState.Normal, "Push");
			return prefab;
		}

		/// <summary>The enemy and drop list (MissionDropWindow): its frame, the area's line, one DropItemData per enemy
		/// (with the common icon of its drops; a tap on the plate shows the enemy, one on its item part the drop), the
		/// filler line, the item and enemy detail popups (the enemy's: a character window on the enemy detail); close.</summary>
		private static GameObject DropWindow()
		{
			GameObject prefab = Prefab<MissionDropWindow>("MissionDropWindow");
			MissionDropWindow window = prefab.GetComponent<MissionDropWindow>();
			Set(window, "window_base_", Prefab<MenuWindowBase>("WindowFrame").transform);
			Set(window, "drop_item_line_", Prefab<DropItemLine>("DropItemLine").transform);
			Set(window, "drop_dummy_line_", Prefab<UIWidget>("DropDummyLine").transform);
			GameObject plate = Prefab<DropItemData>("DropItemData");
			DropItemData data = plate.GetComponent<DropItemData>();
			Set(data, "common_icon_", Prefab<MenuCommonIcon>("CommonIcon").transform);
			Button(plate, ButtonState.Popup, "OpenEnemyInformation");
			GameObject item = Get<GameObject>(data, "item_back_");
			MoveUnder(item, data, "drop_parent", "symbol_obj_");
			Button(item, ButtonState.Popup, "OpenItemInformation", plate);
			Set(window, "drop_item_prefab_", plate);
			ItemInformationPopup item_popup = PrefabOf<ItemInformationPopup>("ItemInformationPopup");
			PopupCloseButton(item_popup);
			Set(window, "item_information_popup_prefab_", item_popup.transform);
			Transform enemy = SkillInformationWindowTemplate("EnemyInformationPopup", typeof(CharacterWindowManager));
			CharacterWindowManager enemy_window = enemy.GetComponent<CharacterWindowManager>();
			// An enemy has no memoria windows.
			Set(enemy_window, "costume_window_", null);
			Set(enemy_window, "weapon_window_", null);
			Set(window, "enemy_information_popup_prefab_", enemy);
			Button(Obj("CloseButton", prefab), ButtonState.Popup, "WindowClose", prefab);
			return prefab;
		}

		/// <summary>The top's character buttons (SpeedrunTopCharacterButton): a tap sends the button's name.</summary>
		private static void BuildSpeedrunCharacterButton(GameObject prefab)
		{
			Add<SpeedrunTopCharacterButton>(prefab);
			Button(prefab, ButtonState.Normal, "PushButton");
		}

		/// <summary>The top's album and episode windows (SpeedrunWindowBase): their frame (MenuWindowBase).</summary>
		private static void BuildSpeedrunWindow(GameObject prefab)
		{
			SpeedrunWindowBase window = prefab.GetComponent<SpeedrunWindowBase>();
			Set(window, "base_window_prefab_", Prefab<MenuWindowBase>("WindowFrame").transform);
		}
	

		/// <summary>The party screen's team tabs (PartyWindowManager.party_tab_, called from its builder): three
		/// MenuSelectPartyTabButton "PartyTab", hidden until the screen shows them for a speedrun; a tap shows that
		/// team's slots.</summary>
		private static void SpeedrunPartyTabs(GameObject prefab, PartyWindowManager party)
		{
			List<MenuSelectPartyTabButton> tabs = new List<MenuSelectPartyTabButton>();
			for (int i = 0; i < 3; i++)
			{
				GameObject tab = Obj("PartyTab", prefab);
				MenuSelectPartyTabButton button = Add<MenuSelectPartyTabButton>(tab);
				Set(button, "sprite_", Add<UISprite>(tab));
				Set(button, "on_sprite_name_", "party_tab_on");
				Set(button, "off_sprite_name_", "party_tab_off");
				Button(tab, ButtonState.Normal, "PushButton");
				tab.SetActive(false);
				tabs.Add(button);
			}
			Set(party, "party_tab_", tabs);
		}

		// ---- the strategy map (Menu_Speedrun_Strategy) ----

		/// <summary>
		/// The strategy map between the floors of a run: StrategyMain and its menu flow. The map (MenuStrategy) shows
		/// the floors, the three teams with their HP and the run's points; from it the shop (product list, confirm,
		/// points check, purchase, the team an item works on), the retire / return window (retire: the run's result
		/// as lost; return: its points come back with the player) and the sortie (the next floor's quest).
		/// </summary>
		private static void BuildStrategy()
		{
			MenuStateController controller;
			StrategyMain main = MenuRoot<StrategyMain>("StrategyMain", out controller);
			// Found at run time (the map and the shop's team window register themselves).
			Set(main, "menu_strategy_", null);
			Set(main, "shop_select_window_", null);

			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("ActiveItem", SpeedrunPrefabs + "MenuGetActiveSpeedrunItemAPI"),
				MenuState("DataSet", SpeedrunPrefabs + "StrategyDataController"),
				MenuState("Strategy", SpeedrunPrefabs + "MenuStrategy"),
				MenuState("ShopAPI", SpeedrunPrefabs + "MenuGetProductListAPI"),
				MenuState("Shop", SpeedrunPrefabs + "MenuStrategyShop"),
				MenuState("BuyConfirm", SpeedrunPrefabs + "MenuStrategyShopCheckWindow"),
				MenuState("BuyCheck", SpeedrunPrefabs + "MenuStrategyShopCheck"),
				MenuState("BuyAPI", SpeedrunPrefabs + "MenuBuySpeedrunShopItemAPI"),
				MenuState("SelectTeam", SpeedrunPrefabs + "MenuStrategyShopSelectWindow"),
				MenuState("Retire", SpeedrunPrefabs + "MenuStrategyRetireWindow"),
				MenuState("ComeBack", SpeedrunPrefabs + "MenuQuestSpeedrunComeBackAPI"),
				MenuState("Sortie", SpeedrunPrefabs + "MenuSpeedrunStartAPI"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("ActiveItem", "Success", "DataSet"),
				On("DataSet", "StrategyDataController", "Strategy"),
				On("Strategy", "Shop", "ShopAPI"),
				On("Strategy", "Retire", "Retire"),
				On("Strategy", "Sortie", "Sortie"),
				On("ShopAPI", "Success", "Shop"),
				On("ShopAPI", "Failure", "Strategy"),
				On("Shop", "Buy", "BuyConfirm"),
				On("Shop", "Back", "Strategy"),
				On("Shop", "BackButton", "Strategy"),
				On("BuyConfirm", "Next", "BuyCheck"),
				On("BuyConfirm", "Back", "Shop"),
				On("BuyConfirm", "BackButton", "Shop"),
				On("BuyCheck", "LackPoint", "Shop"),
				On("BuyCheck", "BuyOver", "Shop"),
				On("BuyCheck", "Success", "BuyAPI"),
				On("BuyAPI", "Success", "SelectTeam"),
				On("BuyAPI", "Failure", "Shop"),
				On("SelectTeam", "Next", "Strategy"),
				On("SelectTeam", "Back", "Shop"),
				On("Retire", "Back", "Strategy"),
				On("Retire", "HelpRetire", "Strategy"),
				On("Retire", "HelpReturn", "Strategy"),
				On("Retire", "Retire", null, "SpeedrunResult"),
				On("Retire", "Return", "ComeBack"),
				On("Retire", "Suspension", null, "Home"),
				On("ComeBack", "Success", null, "SpeedrunResult"),
				On("ComeBack", "Failure", "Strategy"),
				On("Sortie", "Success", null, "Quest"),
			};
			MenuData(controller, "ActiveItem", states, transitions, string.Empty);
			// The state script's part: a purchase the check refuses (too few points, none left) is told in a popup over
			// the shop, whose buttons (window group) take taps again once it closes (the confirm's ok turned them off).
			controller.on_message += (text, cancel) =>
			{
				if (text != "LackPoint" && text != "BuyOver") return;
				GameSystem.instance.button_system.state = ButtonState.Window;
				GameSystem.instance.popup_system.OpenWindow(new PopupParam
				{
					popup_mode_ = PopupMode.Normal,
					header_fixed_text_ = string.Empty,
					popup_fixed_text_ = text == "LackPoint" ? "ポイントが足りません。" : "これ以上は購入できません。",
				});
			};
			Activate(main.gameObject);
		}

		/// <summary>
		/// The map (MenuStrategy): the floor list (one MenuStrategyAreaButton per floor of the area), the team
		/// windows (MenuStrategyTeamManager), the labels (floor, area, points, the retire / return button's text),
		/// and its buttons: retire, shop, sortie, the enemy list (drop window) and the items won so far.
		/// </summary>
		private static void BuildMenuStrategy(GameObject prefab)
		{
			MenuStrategy menu = prefab.GetComponent<MenuStrategy>();
			TeamManager(Get<MenuStrategyTeamManager>(menu, "team_manager_"));

			// The map's buttons are of the window group: they work while the map is up (All) and after the shop's
			// team window (which leaves the state at Window), not under a popup.
			GameObject retire = Obj("RetireButton", prefab);
			Button(retire, ButtonState.Window, "PushRetireButton", prefab);
			Set(menu, "retire_button_collider_", retire.GetComponent<BoxCollider>());
			Set(menu, "retire_button_sprite_", Add<UISprite>(retire));
			MoveUnder(retire, menu, "retire_text_");
			Button(Obj("ShopButton", prefab), ButtonState.Window, "PushShopButton", prefab);
			Button(Obj("SortieButton", prefab), ButtonState.Window, "PushSortieButton", prefab);
			Button(Obj("EnemyButton", prefab), ButtonState.Window, "PushEnemyButton", prefab);
			Button(Obj("ItemListButton", prefab), ButtonState.Window, "PushItemListWindow", prefab);

			GameObject area = Prefab<MenuStrategyAreaButton>("AreaButton");
			MenuStrategyAreaButton area_button = area.GetComponent<MenuStrategyAreaButton>();
			Get<GameObject>(area_button, "human_object_").SetActive(false);
			Get<GameObject>(area_button, "box_object_").SetActive(false);
			Set(menu, "area_button_trans_", area.transform);

			MenuStrategyItemListWindow items = PrefabOf<MenuStrategyItemListWindow>("ItemListWindow");
			Set(items, "window_trans_", Prefab<MenuWindowBase>("WindowFrame").transform);
			Set(items, "icon_", ItemIcon().transform);
			Button(Obj("CloseButton", items.gameObject), ButtonState.Popup, "OnBackKey", items.gameObject);
			Set(menu, "item_list_window_", items.transform);
			Set(menu, "drop_item_detail_window_prefab_", DropWindow().transform);
		}

		/// <summary>A team list (MenuStrategyTeamManager): one window per team, stacked.</summary>
		private static void TeamManager(MenuStrategyTeamManager manager)
		{
			Set(manager, "window_prefab_", TeamWindow().transform);
			Set(manager, "window_space_", -160f);
		}

		/// <summary>
		/// A team's window (MenuStrategyTeamWindow): its labels, cursor, grey-out, the not-set and fallen notices, four
		/// member slots with a MenuStrategyCharacterIcon each; a tap selects the team.
		/// </summary>
		private static GameObject TeamWindow()
		{
			GameObject prefab = Prefab<MenuStrategyTeamWindow>("TeamWindow");
			MenuStrategyTeamWindow window = prefab.GetComponent<MenuStrategyTeamWindow>();
			Common.UI.ButtonObj button = Add<Common.UI.ButtonObj>(prefab);
			button.function_name = "PushWindow";
			button.state_ = ButtonState.Window;
			Set(window, "button_", button);
			Set(window, "collider_", Add<BoxCollider>(prefab));
			List<ExternalizedUILabel> labels = new List<ExternalizedUILabel>();
			List<LocalizeUILabel> keys = new List<LocalizeUILabel>();
			GameObject notice = Get<GameObject>(window, "non_select_label_object_");
			for (int i = 0; i < 2; i++)
			{
				GameObject line = Obj("non_open_label_" + i, notice);
				labels.Add(Add<ExternalizedUILabel>(line));
				keys.Add(Add<LocalizeUILabel>(line));
			}
			Set(window, "non_open_label_list_", labels);
			Set(window, "non_open_localize_list_", keys);
			List<Transform> slots = new List<Transform>();
			for (int i = 0; i < 4; i++) slots.Add(Obj("member_" + i, prefab).transform);
			Set(window, "parent_list_", slots);
			Set(window, "icon_prefab_", CharacterIcon().transform);
			Set(window, "skill_information_window_prefab_", SkillInformationWindowTemplate());
			return prefab;
		}

		/// <summary>A member's icon (MenuStrategyCharacterIcon): the character icon, HP gauge (200 wide) and its
		/// animation, leader mark, element and grey-out.</summary>
		private static GameObject CharacterIcon()
		{
			GameObject prefab = Prefab<MenuStrategyCharacterIcon>("StrategyCharacterIcon");
			MenuStrategyCharacterIcon icon = prefab.GetComponent<MenuStrategyCharacterIcon>();
			Set(icon, "icon_trans_", Prefab<MenuCharacterIcon>("CharacterIcon", typeof(Common.UI.ButtonObj)).transform);
			Set(icon, "hp_gauge_width_", 200f);
			// A finger held on a member opens its window (the team window's LongTapIcon).
			Common.UI.LongPressNotifier press = Add<Common.UI.LongPressNotifier>(prefab);
			prefab.AddComponent<BoxCollider>();
			press.state_ = ButtonState.Window;
			press.long_press_function_ = "LongTapIcon";
			return prefab;
		}

		/// <summary>An item of a list of won items (StrategyItemIcon): the common, weapon and costume icons.</summary>
		private static GameObject ItemIcon()
		{
			GameObject prefab = Prefab<StrategyItemIcon>("StrategyItemIcon");
			StrategyItemIcon icon = prefab.GetComponent<StrategyItemIcon>();
			Set(icon, "common_icon_", Prefab<MenuCommonIcon>("CommonIcon").transform);
			Set(icon, "weapon_icon_", Prefab<MenuCommonIcon>("WeaponIcon").transform);
			Set(icon, "costume_icon_", Prefab<MenuCommonIcon>("CostumeIcon").transform);
			Set(icon, "parent_", prefab.transform);
			return prefab;
		}

		/// <summary>The shop (MenuStrategyShop): the run's points, the next floor's, the goods (one
		/// MenuStrategyShopPlate each, a tap buys) and the back button, of the window group (the confirm's back leaves
		/// the state at Window).</summary>
		private static void BuildStrategyShop(GameObject prefab)
		{
			MenuStrategyShop shop = prefab.GetComponent<MenuStrategyShop>();
			Set(shop, "main_", null);
			GameObject plate = Prefab<MenuStrategyShopPlate>("ShopPlate");
			Button(plate, ButtonState.Window, "PushPlate");
			Set(plate.GetComponent<MenuStrategyShopPlate>(), "collider_", plate.GetComponent<BoxCollider>());
			shop.prefab_ = plate.transform;
			Button(Obj("BackButton", prefab), ButtonState.Window, "PushBack", prefab);
		}

		/// <summary>The purchase's confirm window (MenuStrategyShopCheckWindow): the good (MenuStrategyCheckPlate),
		/// the points held, the count bought and the price; ok and back.</summary>
		private static void BuildStrategyShopCheckWindow(GameObject prefab)
		{
			MenuStrategyShopCheckWindow window = prefab.GetComponent<MenuStrategyShopCheckWindow>();
			Set(window, "spawn_obj_", Prefab<MenuStrategyCheckPlate>("CheckPlate").transform);
			Button(Obj("OkButton", prefab), ButtonState.Popup, "PushOKButton", prefab);
			Button(Obj("BackButton", prefab), ButtonState.Popup, "PushBackButton", prefab);
		}

		/// <summary>The team an item works on (MenuStrategyShopSelectWindow): its own team list; ok and back.</summary>
		private static void BuildStrategyShopSelectWindow(GameObject prefab)
		{
			MenuStrategyShopSelectWindow window = prefab.GetComponent<MenuStrategyShopSelectWindow>();
			TeamManager(Get<MenuStrategyTeamManager>(window, "team_manager_"));
			Button(Obj("OkButton", prefab), ButtonState.Window, "PushOKButton", prefab);
			Button(Obj("BackButton", prefab), ButtonState.Window, "PushBackButton", prefab);
		}

		/// <summary>
		/// The retire / return window (MenuStrategyRetireWindow, with the MenuPrefabBase it reports through). After
		/// a fallen team it shows its own retire window (retire, suspend, help, back); otherwise it opens the return
		/// window (MenuStrategyReturnWindow: the items won, yes returns and no closes, the result view's ok).
		/// </summary>
		private static void BuildStrategyRetireWindow(GameObject prefab)
		{
			MenuStrategyRetireWindow window = prefab.GetComponent<MenuStrategyRetireWindow>();
			Set(window, "menu_base_", Add<MenuPrefabBase>(prefab));
			GameObject retire = Get<GameObject>(window, "retire_window_object_");
			retire.SetActive(false);
			MoveUnder(retire, window, "retire_button_text", "retire_text", "retire_title_");
			foreach (string name in new[] { "retire_button_text", "retire_text", "retire_title_" })
			{
				GameObject label = Child(retire.transform, name);
				if (label != null && label.GetComponent<ExternalizedUILabel>() == null) Add<ExternalizedUILabel>(label);
			}
			Button(Obj("RetireButton", retire), ButtonState.Popup, "PushRetireButton", prefab);
			Button(Obj("SuspensionButton", retire), ButtonState.Popup, "PushSuspensionButton", prefab);
			Button(Obj("HelpButton", retire), ButtonState.Popup, "PushHelpButton", prefab);
			Button(Obj("BackButton", retire), ButtonState.Popup, "BackButtonCallBack", prefab);
			Set(window, "return_window_trans_", ReturnWindow().transform);
		}

		/// <summary>The return window (MenuStrategyReturnWindow): its frame, the won items' grid, the no-item label,
		/// the yes / no buttons and the result view's ok button, title and text.</summary>
		private static GameObject ReturnWindow()
		{
			GameObject prefab = Prefab<MenuStrategyReturnWindow>("ReturnWindow");
			MenuStrategyReturnWindow window = prefab.GetComponent<MenuStrategyReturnWindow>();
			Set(window, "window_", Prefab<MenuWindowBase>("WindowFrame").transform);
			Set(window, "icon_", ItemIcon().transform);
			GameObject normal = Get<GameObject>(window, "normal_button_obj_");
			Button(Obj("YesButton", normal), ButtonState.Popup, "PushYesButton", prefab);
			Button(Obj("NoButton", normal), ButtonState.Popup, "OnBackKey", prefab);
			GameObject result = Get<GameObject>(window, "result_button_obj_");
			result.SetActive(false);
			Button(Obj("OkButton", result), ButtonState.Popup, "PushYesButton", prefab);
			return prefab;
		}

		// ---- the results (SpeedrunResult) ----

		/// <summary>
		/// The result of a floor or of the whole dungeon: SpeedrunResultMain and its state machine
		/// (SpeedrunResultStateCtrl: retire, result and come back calls, then the title, the floor's points, the
		/// dungeon's rewards, the guide's word and the reward window). The screens are spawned from templates under
		/// the UI root's centre.
		/// </summary>
		private static void BuildSpeedrunResult()
		{
			GameObject root = Obj("SpeedrunResultMain");
			SpeedrunResultMain main = Add<SpeedrunResultMain>(root);
			SpeedrunResultStateCtrl state = Add<SpeedrunResultStateCtrl>(root);
			Set(state, "speedrun_result_main_", main);
			GameObject ui = Obj("UI Root", root);
			Add<UIRoot>(ui);
			GameObject camera = Obj("UICamera", ui);
			Add<Camera>(camera);
			Add<UICamera>(camera);
			GameObject center = Obj("UICenter", camera);
			GameObject bottom = Obj("UIBottom", camera);
			Set(main, "UICenter_", center);
			Set(main, "bottom_", bottom);
			Set(main, "adv_figure_parent_", Add<TransAnimation>(Obj("FigureParent", center)));
			Set(main, "prefab_speedrun_result_ctrl_", ResultCtrl());
			Set(main, "prefab_speedrun_result_adv_", ResultAdv().transform);
			Set(main, "prefab_item_window_", ReturnWindow().transform);
			Activate(root);
		}

		/// <summary>The results' screens (SpeedrunResultCtrl): the title, the floor's points and the dungeon's
		/// rewards.</summary>
		private static SpeedrunResultCtrl ResultCtrl()
		{
			SpeedrunResultCtrl ctrl = PrefabOf<SpeedrunResultCtrl>("SpeedrunResultCtrl");
			GameObject body = Get<GameObject>(ctrl, "body_");
			MoveUnder(body, ctrl, "floor_result_ctrl_", "dungeon_result_ctrl_", "result_title_ctrl_");
			FloorResult(Get<SpeedrunFloorResultCtrl>(ctrl, "floor_result_ctrl_"));
			DungeonResult(Get<SpeedrunDungeonResultCtrl>(ctrl, "dungeon_result_ctrl_"));
			// The title's sprite (sized to its atlas entry).
			SpeedrunResultTitleCtrl title = Get<SpeedrunResultTitleCtrl>(ctrl, "result_title_ctrl_");
			Get<UISprite>(title, "title_sprite_").atlas = PrefabOf<UIAtlas>("ResultAtlas");
			return ctrl;
		}

		/// <summary>The floor's points (SpeedrunFloorResultCtrl): six counters (clear reward, roulette, speed, chain,
		/// damage, total; the bonuses with their turn, chain and damage counts) and the skip button.</summary>
		private static void FloorResult(SpeedrunFloorResultCtrl floor)
		{
			GameObject body = Get<GameObject>(floor, "body_");
			MoveUnder(body, floor, "floor_clear_reward_", "roulette_bonus_", "speed_clear_bonus_", "chain_bonus_",
				"total_damage_bonus_", "total_point_", "result_skip_");
			SkipButton(Get<SpeedrunResultSkip>(floor, "result_skip_"), floor, "skip_colider_");
			foreach (string field in new[] { "floor_clear_reward_", "roulette_bonus_", "speed_clear_bonus_", "chain_bonus_",
				"total_damage_bonus_", "total_point_" })
			{
				SpeedrunResultFloorPoint point = Get<SpeedrunResultFloorPoint>(floor, field);
				CountLabel(Get<CountAnimation>(point, "label_num_"));
				CountLabel(Get<CountAnimation>(point, "label_sub_count_"));
			}
		}

		/// <summary>A counter's label (CountAnimation shows its number on the UILabel of its object).</summary>
		private static void CountLabel(CountAnimation count)
		{
			if (count != null && count.GetComponentInChildren<UILabel>(true) == null) Add<UILabel>(count.gameObject);
		}

		/// <summary>The skip button of a result screen (SpeedrunResultSkip): its collider is the screen's skip collider.</summary>
		private static void SkipButton(SpeedrunResultSkip skip, Component owner, string collider_field)
		{
			skip.state_ = ButtonState.All;
			BoxCollider collider = skip.GetComponent<BoxCollider>() ?? Add<BoxCollider>(skip.gameObject);
			if (owner != null) Set(owner, collider_field, collider);
		}

		/// <summary>The dungeon's rewards (SpeedrunDungeonResultCtrl with ResultGetReward): rank, exp, next, the won
		/// items in capsules (icon, effect and capsule templates per rarity), the skip and the close buttons.</summary>
		private static void DungeonResult(SpeedrunDungeonResultCtrl dungeon)
		{
			GameObject body = Get<GameObject>(dungeon, "body_");
			MoveUnder(body, dungeon, "result_reward_");
			ResultGetReward reward = Get<ResultGetReward>(dungeon, "result_reward_");
			Set(dungeon, "skip_colider_", Add<BoxCollider>(dungeon.gameObject));
			SpeedrunResultSkip skip = Get<SpeedrunResultSkip>(reward, "result_skip_");
			SkipButton(skip, reward, "skip_colider_");
			GameObject push = Obj("PushButton", reward.gameObject);
			Button(push, ButtonState.All, "ResultGetRewardPush", reward.gameObject);
			Set(reward, "push_colider_", push.GetComponent<BoxCollider>());
			GameObject item = ItemIcon();
			Set(reward, "icon_prefab_list_", new List<GameObject> { item, item, item });
			List<GameObject> effects = new List<GameObject>();
			List<GameObject> capsules = new List<GameObject>();
			for (int rarity = 0; rarity <= 6; rarity++)
			{
				effects.Add(Prefab<ParticleCtrl>("RewardEffect" + rarity));
				capsules.Add(Prefab<UISprite>("RewardCapsule" + rarity));
			}
			Set(reward, "effect_prefab_list_", effects);
			Set(reward, "capsule_prefab_list_", capsules);
			Set(reward, "rank_up_effect_prefab_", Prefab<ParticleCtrl>("RankUpEffect"));
		}

		/// <summary>The guide's word after the dungeon (SpeedrunResultAdvCtrl): the message window and its button,
		/// the guide's figure, the fade panel and the skip button.</summary>
		private static GameObject ResultAdv()
		{
			GameObject prefab = Prefab<SpeedrunResultAdvCtrl>("SpeedrunResultAdv");
			SpeedrunResultAdvCtrl adv = prefab.GetComponent<SpeedrunResultAdvCtrl>();
			Set(adv, "prefab_message_window_", Prefab<MessageObj>("MessageWindow").transform);
			Set(adv, "prefab_figure_", Prefab<FigureCtrl>("GuideFigure").transform);
			Set(adv, "prefab_popup_fade_", Prefab<UIPanel>("PopupFade").transform);
			GameObject message_button = Prefab<MessageButton>("MessageButton", typeof(BoxCollider));
			message_button.GetComponent<MessageButton>().state_ = ButtonState.All;
			Set(adv, "prefab_message_button_", message_button.transform);
			SkipButton(Get<SpeedrunResultSkip>(adv, "result_skip_"), null, null);
			return prefab;
		}

		// ---- the GameSystem prefab's speedrun parts ----

		/// <summary>The strategy shop's goods (DictionaryDataStrategyShop's assets, ids 1..4 in the shop's order; the
		/// server's product list gives their prices and limits), as the GameSystem prefab holds them (the fade effects
		/// and the kizuna gauges the results and the battle need: BuildGameSystemBattle).</summary>
		private static void SpeedrunGameSystem(GameObject prefab)
		{
			DictionaryDataSystem dictionary = prefab.GetComponentInChildren<DictionaryDataSystem>(true);
			if (dictionary != null)
			{
				DictionaryDataStrategyShop shop = Get<DictionaryDataStrategyShop>(dictionary, "strategy_shop_");
				string[] names = { "回廊の護符", "回廊の剣", "回廊の盾", "回廊の羅針盤" };
				List<DictionaryDataStrategyShopObj> rows = new List<DictionaryDataStrategyShopObj>();
				for (int i = 0; i < names.Length; i++)
				{
					DictionaryDataStrategyShopObj row = ScriptableObject.CreateInstance<DictionaryDataStrategyShopObj>();
					row.param_ = new DictionaryStrategyShop { id = i + 1, item_id = i + 1, item_name = names[i], num = 1 };
					rows.Add(row);
				}
				if (shop != null) Set(shop, "list_", rows);
			}
		}
	}
}
