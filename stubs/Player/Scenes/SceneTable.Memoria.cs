// The host's stand-in (the player that Unity's runtime would be): the memoria, piece, synthesis, party, member and character view scenes.
using System;
using System.Collections.Generic;
using UnityEngine;
using MenuMemoria;

namespace Player
{
	public static partial class SceneTable
	{
		[SceneGroup(110)]
		private static void RegisterMemoria()
		{
			Scene("Menu_Memoria", BuildMemoria);
			Scene("Menu_Piece", BuildPiece);
			ResourcePrefab(PiecePrefabs + "PieceNameBoard", prefab => MenuBoard(prefab, "piece"));
			ResourcePrefab(PiecePrefabs + "PieceList", BuildPieceList);
			ResourcePrefab(PiecePrefabs + "PieceConfirmationWindow", BuildPieceConfirmation);
			ResourcePrefab(PiecePrefabs + "PieceResultWindow", BuildPieceResult);
			ResourcePrefab(PiecePrefabs + "PieceGetMemoria", prefab => Set(prefab.GetComponent<PieceGetMemoria>(), "new_effect_prefab_", NewMemoriaPrefab()));
			Scene("Menu_ViewCharacter", BuildCharacterView);
			ResourcePrefab(ViewPrefabs + "NameBoard", prefab => MenuBoard(prefab, "view_character"));
			ResourcePrefab(ViewPrefabs + "MenuViewDressUpMainButtonManager", BuildViewButtonBar);
			ResourcePrefab(ViewPrefabs + "MenuViewDressUpManager", BuildDressUp);
			ResourcePrefab(ViewPrefabs + "MenuViewCharacterSelectManager", BuildViewSelect);
			ResourcePrefab(ViewPrefabs + "MenuViewArrangeWindow", BuildArrange);
			ResourcePrefab(ViewPrefabs + "MenuViewSaveWindow", BuildViewSave);
			ResourcePrefab(ViewPrefabs + "MenuViewShutterManager", BuildViewShutter);
			ResourcePrefab(ViewPrefabs + "ClearMenuCommonPopup", BuildViewClear);
			Scene("Menu_Synthesis", BuildSynthesis);
			ResourcePrefab(SynthesisPrefabs + "SynthesisNameBoard", prefab => MenuBoard(prefab, "synthesis"));
			ResourcePrefab(SynthesisPrefabs + "SynthesisManager", BuildSynthesisList);
		}

		/// <summary>The party edit's parts of the party window (called from its builder): a character window's costume
		/// (shown or empty) and weapon (shown or empty) open the memoria list of that kind for the window.</summary>
		private static void BuildPartyEdit(PartyWindowManager party)
		{
			Transform prefab = Get<Transform>(party, "character_window_prefab_");
			MenuPartyCharacterWindow window = prefab == null ? null : prefab.GetComponent<MenuPartyCharacterWindow>();
			if (window == null) return;
			foreach (string field in new[] { "costume_item_", "empty_icon_" })
			{
				Button(Get<GameObject>(window, field), ButtonState.Normal, "PushCostumeIcon", window.gameObject);
			}
			Button(Get<MenuSelectPartyUnit>(window, "weapon_item_").gameObject, ButtonState.Normal, "PushWeaponIcon", window.gameObject);
			Button(Get<GameObject>(window, "empty_weapon_"), ButtonState.Normal, "PushWeaponIcon", window.gameObject);

			// The memoria list's friend button (shown for the friend slot) opens the follow window.
			Transform select = Get<Transform>(party, "select_popup_prefab_");
			MenuIconWindow icons = select == null ? null : select.GetComponent<MenuIconWindow>();
			if (icons != null && icons.friend_button_ != null)
			{
				icons.friend_button_.name = "friend_button_";
				Button(icons.friend_button_, ButtonState.Popup, "FriendButton", icons.gameObject);
			}

			Transform follow_prefab = Get<Transform>(party, "follow_window_prefab_");
			MenuPartyFollowWindow follow = follow_prefab == null ? null : follow_prefab.GetComponent<MenuPartyFollowWindow>();
			if (follow != null) PartyFollowWindow(follow);
		}

		/// <summary>The follow window of the friend slot: the followed users (a plate each: "follow_plate_", whose
		/// "button_1" lends the user's main memoria), their detail windows, and cancel ("follow_cancel_button_").</summary>
		private static void PartyFollowWindow(MenuPartyFollowWindow follow)
		{
			FollowListControll list = Get<FollowListControll>(follow, "follow_list_");
			GameObject view = Obj("follow_scroll_view_", list.gameObject);
			Add<UIPanel>(view);
			Add<UIScrollView>(view);
			Common.UI.EndlessScroll scroll = Get<Common.UI.EndlessScroll>(list, "scroll_");
			scroll.transform.SetParent(view.transform, false);
			scroll.itemSize = 120;
			Common.UI.EndlessScrollElementController elements = scroll.gameObject.AddComponent<Common.UI.EndlessScrollElementController>();
			GameObject plate = Prefab<FollowPlate>("follow_plate_");
			FollowPlate follow_plate = plate.GetComponent<FollowPlate>();
			foreach (string field in new[] { "weapon_icon_original_", "costume_icon_original_" })
			{
				RarityFormats(Get<MenuEquipIcon>(follow_plate, field));
			}
			for (int i = 1; i <= 3; i++)
			{
				Button(Get<GameObject>(follow_plate, "button_" + i), ButtonState.Window, "PushButton" + i, plate);
			}
			elements.object_to_spawn_ = plate;
			Set(list, "element_controller_", elements);

			CharacterWindowManager detail = Get<CharacterWindowManager>(follow, "chara_window_");
			CostumeWindowManager costume = Get<CostumeWindowManager>(detail, "costume_window_");
			Set(costume, "window_", null);
			Set(costume, "window_prefab_", EquipDetailTemplate().transform);
			WeaponWindowManager weapon = Get<WeaponWindowManager>(detail, "weapon_window_");
			Set(weapon, "window_", null);
			Set(weapon, "window_prefab_", EquipDetailTemplate().transform);
			Button(Obj("follow_cancel_button_", follow.gameObject), ButtonState.Window, "PushCancel", follow.gameObject);
		}

		// ---- the menu scenes' common parts ----

		/// <summary>A state over the one before: the screens both list stay as they are.</summary>
		private static MenuStateController.StateData Over(MenuStateController.StateData state)
		{
			state.overlay_ = true;
			return state;
		}

		/// <summary>A menu state's name board (MenuNameBoard, its text key): the back button is the back key.</summary>
		private static void MenuBoard(GameObject prefab, string key)
		{
			EngineHost.Build(() =>
			{
				MenuNameBoard board = prefab.GetComponent<MenuNameBoard>() ?? prefab.AddComponent<MenuNameBoard>();
				Common.UI.ButtonObj back = Get<Common.UI.ButtonObj>(board, "back_button_");
				back.function_name = "PushBack";
				back.target = Add<BackKeyButton>(back.gameObject).gameObject;
				prefab.AddComponent<NameBoardText>().key_ = key;
			});
		}

		// ---- Character view and dress-up (Menu_ViewCharacter) ----

		private const string ViewPrefabs = "Prefabs/Menu/ViewCharacter/";

		/// <summary>
		/// Menu_ViewCharacter (CharacterViewMain): the stage of up to four characters (ViewModeCharacterManager), its
		/// grid (CharacterViewArrangementService), camera and touch control, and the menu: the name board, the button
		/// bar (hidden while a character's avatar is edited) and the dress-up window (costumes, sets, accessories,
		/// expressions, poses, backgrounds); the bar's save and load open the save slots, its picture the shutter, its
		/// clear the clear popup. Editing an avatar (from a character's profile) saves the look when the screen closes;
		/// the back button returns to the scene it came from.
		/// </summary>
		private static void BuildCharacterView()
		{
			GameObject root = RootObject("CharacterViewMain", typeof(ViewModeCharacterManager), typeof(CharacterViewMain),
				typeof(CharacterViewArrangementService), typeof(ViewController));
			CharacterViewMain main = root.GetComponent<CharacterViewMain>();
			// The button bar registers itself when it starts.
			Set(main, "button_manager_", null);
			ViewModeCharacterManager characters = root.GetComponent<ViewModeCharacterManager>();
			Set(characters, "ui_camera_", root.GetComponentInChildren<UICamera>(true).GetComponent<Camera>());
			Set(characters, "main_camera_", main.camera_.gameObject.AddComponent<Camera>());
			Set(characters, "main_camera_tf_", main.camera_);
			string board = ViewPrefabs + "NameBoard", bar = ViewPrefabs + "MenuViewDressUpMainButtonManager", dress = ViewPrefabs + "MenuViewDressUpManager";
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("Main", board, bar, dress),
				// The dress-up window stays (its lists follow the selected character).
				Over(MenuState("Select", board, bar, dress, ViewPrefabs + "MenuViewCharacterSelectManager")),
				Over(MenuState("Arrange", board, bar, dress, ViewPrefabs + "MenuViewArrangeWindow")),
				// Save and load share the slot window (each slot saves and loads).
				Over(MenuState("Save", board, bar, dress, ViewPrefabs + "MenuViewSaveWindow")),
				Over(MenuState("Load", board, bar, dress, ViewPrefabs + "MenuViewSaveWindow")),
				// The picture: the stage alone with the shutter.
				MenuState("Picture", ViewPrefabs + "MenuViewShutterManager"),
				Over(MenuState("Clear", board, bar, dress, ViewPrefabs + "ClearMenuCommonPopup")),
			};
			// The bar's buttons from any state; the arrangement's ok goes back to the dress-up, a clear to the select.
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On(null, "DressUp", "Main"),
				On(null, "Select", "Select"),
				On(null, "Arrange", "Arrange"),
				On(null, "Save", "Save"),
				On(null, "Load", "Load"),
				On(null, "Picture", "Picture"),
				On(null, "Clear", "Clear"),
				On(null, "Back", "Main"),
			};
			// Back to where it came from (a character's profile, the members).
			string back = "Home";
			SceneCtrl scene_ctrl = GameSystem.instance != null ? GameSystem.instance.scene_ctrl : null;
			if (scene_ctrl != null && !string.IsNullOrEmpty(scene_ctrl.previous_scene.name_))
			{
				back = scene_ctrl.previous_scene.name_;
			}
			MenuData(main.state_manager_.main_state_controller, "Main", states, transitions, back);
			Activate(root);
		}

		/// <summary>The button bar: select, dress-up, arrange, eye line, picture, save, load and help buttons
		/// ("view_NAME_button_"), and the three tabs it lights.</summary>
		private static void BuildViewButtonBar(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuViewDressUpMainButtonManager bar = prefab.GetComponent<MenuViewDressUpMainButtonManager>();
				List<UISprite> sprites = new List<UISprite>();
				foreach (string push in new[] { "Select", "DressUp", "Arrange", "Eye", "Picture", "Save", "Load", "Help", "Clear" })
				{
					UISprite sprite = Obj<UISprite>("view_" + push.ToLower() + "_button_", prefab);
					Button(sprite.gameObject, ButtonState.Normal, "Push" + push, prefab);
					sprites.Add(sprite);
				}
				Set(bar, "sprite_", sprites);
				List<ExternalizedUILabel> labels = Children<ExternalizedUILabel>(prefab, "view_tab_label_", 3);
				foreach (ExternalizedUILabel label in labels) label.param_objects_.Add(null);
				Set(bar, "tab_button_list_", labels);
				Set(bar, "tab_sprite_list_", Children<UISprite>(prefab, "view_tab_", 3));
				Set(bar, "tab_sprite_name_", new List<string> { "characterview_tab_on", "characterview_tab_off" });
				Set(bar, "effect_param_list_", new List<UIParameter.LabelParamObjectType> { null, null });
			});
		}

		/// <summary>The dress-up window: its select window controller (MenuViewDressUpWindowSelectController: the item
		/// window, a list of icons named after their template ("ViewCostumeIcon_N"...), and the tab buttons), the
		/// nine tab icons and the costume change effect.</summary>
		private static void BuildDressUp(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuViewDressUpManager dress = prefab.GetComponent<MenuViewDressUpManager>();
				// The menu's handle on the screen (its state controller, button group).
				prefab.AddComponent<MenuPrefabBase>();
				MenuViewDressUpWindowSelectController controller = Add<MenuViewDressUpWindowSelectController>(Obj("DressUpWindow", prefab));
				Set(dress, "window_", controller);
				Set(dress, "tab_button_icon_", Children<UISprite>(prefab, "dress_tab_icon_", 9));
				Set(dress, "openeffect_prefab_", Prefab<UIWidget>("ChangeCostumeEffect").transform);
				Set(controller, "window_prefab_", ViewSelectWindowTemplate().transform);
				MenuSelectTabButton tab = PrefabOf<MenuSelectTabButton>("dress_tab_");
				tab.gameObject.AddComponent<UISprite>();
				Set(tab, "sprite_", tab.GetComponent<UISprite>());
				Set(tab, "collider_", tab.gameObject.AddComponent<BoxCollider>());
				Button(tab.gameObject, ButtonState.Normal, "PushButton");
				Set(controller, "tab_prefab_", tab.transform);
				Set(controller, "tab_space_", 140f);
				Set(controller, "icon_prefab_list_", new List<Transform>
				{
					ViewIcon<MenuViewCostumeIcon>("ViewCostumeIcon"),
					ViewIcon<MenuBackIcon>("ViewBackIcon"),
					ViewIcon<MenuPoseIcon>("ViewEffectIcon"),
					ViewIcon<MenuEmotionIcon>("ViewEmotionIcon"),
					ViewIcon<MenuPoseIcon>("ViewPoseIcon"),
					ViewIcon<MenuAccessorieIcon>("ViewHeadPartsIcon"),
					ViewIcon<MenuCostumesetIcon>("ViewCostumeSetIcon"),
					ViewIcon<MenuAccessorieIcon>("ViewAccessorieIcon"),
				});
			});
		}

		/// <summary>The character select: its window controller's list of the user's characters ("ViewCharacterIcon_N").</summary>
		private static void BuildViewSelect(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuViewCharacterSelectManager select = prefab.GetComponent<MenuViewCharacterSelectManager>();
				prefab.AddComponent<MenuPrefabBase>();
				MenuViewSelectWindowController controller = Add<MenuViewSelectWindowController>(Obj("CharacterSelectWindow", prefab));
				Set(select, "window_", controller);
				Set(controller, "window_prefab_", ViewSelectWindowTemplate().transform);
				Set(controller, "character_icon_prefab_", ViewIcon<ViewCharacterIcon>("ViewCharacterIcon"));
			});
		}

		/// <summary>The arrangement: the board of 7 by 4 places ("arrange_board_N", N = x + 7 y), an icon per character
		/// on the stage ("ArrangeCharaIcon"), the rotate buttons and ok.</summary>
		private static void BuildArrange(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuViewArrangeWindow arrange = prefab.GetComponent<MenuViewArrangeWindow>();
				Set(arrange, "menu_base_", prefab.AddComponent<MenuPrefabBase>());
				MenuSelectUnit[] boards = new MenuSelectUnit[28];
				for (int i = 0; i < boards.Length; i++)
				{
					MenuSelectUnit unit = Obj<MenuSelectUnit>("arrange_board_" + i, prefab);
					// The window finds a board by its place: x 80 apart, rows from -240.
					unit.transform.localPosition = new Vector3(i % 7 * 80f, -240f + i / 7 * 80f, 0f);
					Button(unit.gameObject, ButtonState.Normal, "PushIcon");
					boards[i] = unit;
				}
				arrange.board_coordinate_list_ = boards;
				GameObject icon = Prefab<ArrangeCharaIcon>("ArrangeCharaIcon");
				Button(icon, ButtonState.Normal, "PushIcon");
				Set(arrange, "arrange_charaicon_prefab_", icon.transform);
				Button(Obj("arrange_ok_button_", prefab), ButtonState.Normal, "PushOkButton", prefab);
				Button(Obj("arrange_right_button_", prefab), ButtonState.Normal, "PushRightButton", prefab);
				Button(Obj("arrange_left_button_", prefab), ButtonState.Normal, "PushLeftButton", prefab);
			});
		}

		/// <summary>The save slots (MenuViewSaveWindow with its MenuViewDataPlateManager): a plate a slot on an endless
		/// scroll, and close ("view_save_close_button_").</summary>
		private static void BuildViewSave(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				Set(prefab.GetComponent<MenuViewSaveWindow>(), "_meun_base", prefab.AddComponent<MenuPrefabBase>());
				MenuViewDataPlateManager plates = prefab.AddComponent<MenuViewDataPlateManager>();
				GameObject view = Obj("view_save_scroll_view_", prefab);
				Add<UIPanel>(view);
				Add<UIScrollView>(view);
				Common.UI.EndlessScroll scroll = Obj<Common.UI.EndlessScroll>("view_save_scroll_", view);
				scroll.itemSize = 160;
				// The plates are made as the window is (its Awake resets the scroll view's position).
				scroll.mScroll = view.GetComponent<UIScrollView>();
				Set(plates, "plate_root_", scroll);
				Set(plates, "spawn_prefab_", ViewSavePlateTemplate().transform);
				Button(Obj("view_save_close_button_", prefab), ButtonState.Window, "PushCloseButton", prefab);
			});
		}

		/// <summary>A slot's plate (MenuViewDressUpDataPlate): number, date, the characters' icons, the editing mark, save
		/// ("view_slot_save_button_") and load ("view_slot_load_button_", untouchable while the slot is empty).</summary>
		private static MenuViewDressUpDataPlate ViewSavePlateTemplate()
		{
			MenuViewDressUpDataPlate plate = PrefabOf<MenuViewDressUpDataPlate>("ViewSavePlate");
			Button(Obj("view_slot_save_button_", plate.gameObject), ButtonState.Window, "PushSaveButton", plate.gameObject);
			UISprite load = Obj<UISprite>("view_slot_load_button_", plate.gameObject);
			Button(load.gameObject, ButtonState.Window, "PushLoadButton", plate.gameObject);
			Set(plate, "load_button_sprite_", load);
			Set(plate, "load_button_collider", load.GetComponent<BoxCollider>());
			Set(plate, "spawn_chara_icon_", CommonIconTemplate("ViewSaveCharaIcon").transform);
			return plate;
		}

		/// <summary>The picture (MenuViewShutterManager): the shutter ("picture_button_") and back ("picture_end_button_").</summary>
		private static void BuildViewShutter(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuViewShutterManager shutter = prefab.GetComponent<MenuViewShutterManager>();
				Button(Get<GameObject>(shutter, "picture_button_"), ButtonState.Normal, "OnShutter", prefab);
				Button(Get<GameObject>(shutter, "picture_end_button_"), ButtonState.Normal, "PushBack", prefab);
			});
		}

		/// <summary>The clear (ClearMenuCommonPopup): ok ("clear_ok_button_") takes every character off the stage,
		/// cancel ("clear_cancel_button_") keeps them.</summary>
		private static void BuildViewClear(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				Set(prefab.GetComponent<ClearMenuCommonPopup>(), "_meun_base", prefab.AddComponent<MenuPrefabBase>());
				Button(Obj("clear_ok_button_", prefab), ButtonState.Popup, "PushOkButton", prefab);
				Button(Obj("clear_cancel_button_", prefab), ButtonState.Popup, "PushCancelButton", prefab);
			});
		}

		/// <summary>The dress-up item window (MenuViewSelectWindow): an endless scroll of icons in a scroll view.</summary>
		private static MenuViewSelectWindow ViewSelectWindowTemplate()
		{
			MenuViewSelectWindow window = PrefabOf<MenuViewSelectWindow>("ViewSelectWindow");
			GameObject view = Obj("view_scroll_view_", window.gameObject);
			Add<UIPanel>(view);
			Add<UIScrollView>(view);
			Common.UI.EndlessScroll scroll = Obj<Common.UI.EndlessScroll>("view_scroll_", view);
			scroll.itemSize = 150;
			scroll.horizontal_ = true;
			Set(window, "items_root_", scroll);
			return window;
		}

		/// <summary>A dress-up icon of type T: a tap picks it (its select unit on the icon).</summary>
		private static Transform ViewIcon<T>(string name) where T : MenuIconBase
		{
			GameObject go = Prefab<MenuSelectUnit>(name, typeof(T), typeof(MenuDragScrollView));
			T icon = go.GetComponent<T>();
			MenuSelectUnit unit = go.GetComponent<MenuSelectUnit>();
			Set(icon, "select_unit_", unit);
			Set(unit, "icon_base_", icon);
			Set(icon, "collider_", go.AddComponent<BoxCollider>());
			Set(icon, "widgets_", new List<UIWidget>());
			Button(go, ButtonState.Normal, "PushIcon");
			return go.transform;
		}

		// ---- Synthesis exchange (Menu_Synthesis) ----

		private const string SynthesisPrefabs = "Prefabs/Menu/Synthesis/";

		/// <summary>
		/// Menu_Synthesis (SynthesisMain): the exchange recipes of the master data, listed one plate each (the material
		/// and the result with the counts held); an exchange takes effect on the held counts at once and plays its
		/// effect (a tap skips it); the exchanges made go to the server when the screen closes (back to Home).
		/// </summary>
		private static void BuildSynthesis()
		{
			GameObject root = RootObject("SynthesisMain", typeof(SynthesisMain));
			SynthesisMain main = root.GetComponent<SynthesisMain>();
			string board = SynthesisPrefabs + "SynthesisNameBoard", list = SynthesisPrefabs + "SynthesisManager";
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("GetRecipe", board, SynthesisPrefabs + "SynthesisGetRecipeData"),
				MenuState("List", board, list),
				Over(MenuState("Exchange", board, list)),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("GetRecipe", "End", "List"),
				On("List", "PushButton", "Exchange"),
				On("Exchange", "PushScreen", "List"),
			};
			MenuData(main.state_manager_.main_state_controller, "GetRecipe", states, transitions, "Home");
			Activate(root);
		}

		/// <summary>The exchange list (SynthesisManager): the plates ("synthesis_plate_", each with its exchange button
		/// "synthesis_button_") on an endless scroll in a clipped panel, and the exchange effect (a tap on
		/// "synthesis_effect_" skips it).</summary>
		private static void BuildSynthesisList(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				SynthesisManager manager = prefab.GetComponent<SynthesisManager>();
				UIPanel panel = Get<UIPanel>(manager, "panel_");
				panel.baseClipRegion = new Vector4(0, 0, 1000, 600);
				Add<UIScrollView>(panel.gameObject);
				Common.UI.EndlessScroll scroll = Obj<Common.UI.EndlessScroll>("SynthesisScroll", panel.gameObject);
				scroll.itemSize = 160;
				Set(manager, "plate_root_", scroll);

				SynthesisPlate plate = PrefabOf<SynthesisPlate>("synthesis_plate_");
				Set(plate, "spawn_common_icon_", CommonIconTemplate("SynthesisIcon").transform);
				Common.UI.ButtonObj button = Obj<Common.UI.ButtonObj>("synthesis_button_", plate.gameObject);
				button.function_name = "PushButton";
				button.target = plate.gameObject;
				Set(plate, "button_obj_", button);
				Set(plate, "button_collider_", button.gameObject.AddComponent<BoxCollider>());
				Set(manager, "spawn_prefab_", plate.transform);

				SynthesisEffectManager effects = Get<SynthesisEffectManager>(manager, "effect_manager_");
				Set(effects, "manager_", manager);
				SynthesisStartEffect effect = PrefabOf<SynthesisStartEffect>("synthesis_effect_");
				BoxCollider screen = effect.gameObject.AddComponent<BoxCollider>();
				Set(effect, "screen_collider_", screen);
				Button(effect.gameObject, ButtonState.All, "PushScreenCollider");
				Set(effects, "spawn_effect", effect.transform);
			});
		}

		// ---- Piece restoration (Menu_Piece) ----

		private const string PiecePrefabs = "Prefabs/Menu/Piece/";

		/// <summary>
		/// Menu_Piece (PieceMain): the recipes from the server, then the list by category (costumes, weapons); a tap on
		/// a recipe asks to restore it (the pieces held against those needed), the restoration plays its result and,
		/// for a memoria never had before, the reveal; then the list again. The back button leaves for Home.
		/// </summary>
		private static void BuildPiece()
		{
			GameObject root = RootObject("PieceMain", typeof(PieceMain));
			PieceMain main = root.GetComponent<PieceMain>();
			Set(main, "ui_camera_", root.GetComponentInChildren<UICamera>(true));
			// The recipe tapped last (set by the list).
			Set(main, "target_", null);
			string board = PiecePrefabs + "PieceNameBoard", list = PiecePrefabs + "PieceList";
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("GetRecipe", board, PiecePrefabs + "PieceGetRecipeAPI"),
				MenuState("List", board, list),
				Over(MenuState("Confirm", board, list, PiecePrefabs + "PieceConfirmationWindow")),
				Over(MenuState("Result", board, list, PiecePrefabs + "PieceSynthesisEffect", PiecePrefabs + "PieceResultWindow")),
				Over(MenuState("GetMemoria", board, list, PiecePrefabs + "PieceGetMemoria")),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("GetRecipe", "Success", "List"),
				On("GetRecipe", "Failure", null, "Home"),
				On("List", "ButtonNormalTap", "Confirm"),
				On("Confirm", "BackButton", "List"),
				On("Confirm", "ConnectionFailure", "List"),
				On("Confirm", "ConnectionSuccess", "Result"),
				On("Result", "PushButton", "GetMemoria"),
				On("GetMemoria", "End", "List"),
			};
			MenuData(main.state_manager_.main_state_controller, "GetRecipe", states, transitions, "Home");
			Activate(root);
		}

		/// <summary>The recipe list (PieceTabManager over PieceElementManager): the category tabs ("piece_tab_1" costumes,
		/// "piece_tab_2" weapons: the template's name and the category) and the endless list of recipe cells ("piece_element_"), six a row.</summary>
		private static void BuildPieceList(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MenuPrefabBase menu = prefab.AddComponent<MenuPrefabBase>();
				PieceTabManager tabs = prefab.AddComponent<PieceTabManager>();
				PieceElementManager elements = prefab.AddComponent<PieceElementManager>();
				Set(elements, "menu_prefab_base_", menu);
				Set(tabs, "element_manager_", elements);

				PieceTabEvent tab = PrefabOf<PieceTabEvent>("piece_tab_");
				tab.gameObject.AddComponent<BoxCollider>();
				Button(tab.gameObject, ButtonState.Normal, "PushTabButton");
				Get<ExternalizedUILabel>(tab, "tab_label_").param_objects_.Add(null);
				Set(tabs, "spawn_prefab_", tab.transform);

				GameObject view = Obj("PieceScrollView", prefab);
				Add<UIPanel>(view);
				Add<UIScrollView>(view);
				Common.UI.EndlessScroll scroll = Obj<Common.UI.EndlessScroll>("PieceScroll", view);
				scroll.itemSize = 140;
				Set(elements, "element_list_root_", scroll);
				Set(elements, "element_storage_", Prefab<UIWidget>("PieceRow").transform);
				PieceElementEvent cell = PrefabOf<PieceElementEvent>("piece_element_");
				cell.gameObject.AddComponent<BoxCollider>();
				Button(cell.gameObject, ButtonState.Normal, "TapElement");
				MenuCommonIcon icon = CommonIconTemplate("PieceIcon");
				icon.gameObject.AddComponent<BoxCollider>();
				Set(cell, "spawn_common_icon_", icon.transform);
				Set(elements, "spawn_obj_", cell.transform);
				Set(elements, "costume_window_", CostumeWindowTemplate().transform);
				Set(elements, "weapon_window_", WeaponWindowTemplate().transform);
			});
		}

		/// <summary>The restore confirmation: the memoria's icon and name, the pieces held against those needed, yes
		/// ("piece_yes_button_", greyed and untouchable without enough pieces) and no ("piece_no_button_").</summary>
		private static void BuildPieceConfirmation(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				PieceConfirmationWindow window = prefab.GetComponent<PieceConfirmationWindow>();
				MenuPrefabBase menu = prefab.AddComponent<MenuPrefabBase>();
				Set(window, "meun_base_", menu);
				Set(window, "spawn_prefab_", CommonIconTemplate("PieceIcon").transform);
				UISprite yes = Obj<UISprite>("piece_yes_button_", prefab);
				Set(window, "button_sprite_", yes);
				Set(window, "button_collider_", yes.gameObject.AddComponent<BoxCollider>());
				Button(yes.gameObject, ButtonState.Window, "PushYesButton", prefab);
				Button(Obj("piece_no_button_", prefab), ButtonState.Window, "PushNoButton", prefab);
			});
		}

		/// <summary>The restore result ("piece_result_"): a tap on it (once open) goes on.</summary>
		private static void BuildPieceResult(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				PieceResultWindow window = prefab.GetComponent<PieceResultWindow>();
				BoxCollider collider = prefab.AddComponent<BoxCollider>();
				Set(window, "collider_", collider);
				Button(prefab, ButtonState.Popup, "PushScreenCollider");
			});
		}

		// ---- Memoria ----

		/// <summary>The memoria menu: MemoriaMain with its state machine (MemoriaStateCtrl), the model and effect
		/// parts, the UI root with the anchors; every screen part is a template the main spawns (prefab_list_ by
		/// kind, the tab manager with one window per tab, the name board, home button, fade, popups).</summary>
		private static void BuildMemoria()
		{
			GameObject root = Obj("MemoriaMain");
			MemoriaMain main = Add<MemoriaMain>(root);
			MemoriaStateCtrl state_ctrl = Add<MemoriaStateCtrl>(root);
			MemoriaModelInitializer model = Add<MemoriaModelInitializer>(root);
			MemoriaEffectController effect = Add<MemoriaEffectController>(root);
			// No menu state controller: the memoria states drive the scene.
			Set(main, "state_manager_", null);
			Transform[] anchors = MenuUI(main);
			Set(main, "state_ctrl_", state_ctrl);
			Set(state_ctrl, "main_", main);
			Set(state_ctrl, "model_initializer_", model);
			Set(state_ctrl, "effect_controller_", effect);
			// The awakening's effects (Load(TabType.kArousal)); its state moves the fourth aside.
			Set(effect, "tab_effect_prefabs_", new List<MemoriaEffectController.TabEffectPrefabs>
			{
				new MemoriaEffectController.TabEffectPrefabs { tab_ = TabType.kArousal, prefabs_ = new List<Transform>(Effects("MemoriaArousal", 4)) },
			});
			Set(main, "front_parent_", anchors[(int)Anchor.Centor]);
			Set(main, "fade_prefab_", MenuFadeTemplate().transform);
			Set(main, "menu_name_prefab_", NameBoardTemplate().transform);
			Set(main, "menu_home_prefab_", HomeButtonTemplate().transform);
			Set(main, "figure_prefab_", Prefab<FigureCtrl>("Figure").transform);
			Set(main, "sub_content_textkeys_", new List<string> { "memoria", "memoria_training", "memoria_skill", "memoria_arousal", "memoria_dismantle" });
			Set(main, "tab_prefab_", MemoriaTabs().transform);
			Set(main, "check_popup_prefab_", Prefab<MemoriaCheckWindow>("MemoriaCheckWindow").transform);
			Set(main, "dismantle_popup_prefab_", DismantleWindowTemplate().transform);
			Set(main, "info_button_prefab_", InfoButtonTemplate().transform);

			List<MemoriaMain.MemoriaPrefab> prefabs = new List<MemoriaMain.MemoriaPrefab>
			{
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.PowerupTab, PowerupTabTemplate().transform),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.MenuIconWindow, IconWindowTemplate("MenuIconWindow", true).transform),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.MaterialSelectWindow, IconWindowTemplate("MaterialSelectWindow", true).transform),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.CostAmount, CostAmountTemplate("CostAmount").transform, Anchor.TopRight),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.PowerupResult, PowerupResultTemplate().transform),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.AwakePage, AwakePageTemplate().transform),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.AwakePageTab, AwakeTabTemplate().transform, Anchor.CentorRight),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.SellCount, SellCountTemplate().transform, Anchor.Bottom),
				MemoriaPrefab(MemoriaMain.MemoriaPrefabKind.SaleValue, CostAmountTemplate("SaleValue").transform, Anchor.Bottom),
			};
			// The sale counters sit under the list's panel ("PANEL" beside them).
			Obj("PANEL", anchors[(int)Anchor.Bottom].gameObject);
			Set(main, "prefab_list_", prefabs);
			Activate(root);
		}

		private static MemoriaMain.MemoriaPrefab MemoriaPrefab(MemoriaMain.MemoriaPrefabKind kind, Transform prefab, Anchor anchor = Anchor.Centor)
		{
			return new MemoriaMain.MemoriaPrefab { kind_ = kind, prefab_ = prefab, anchor_ = anchor };
		}

		/// <summary>The menu fade: a curtain whose tap (while faded out, its collider on) calls TapFade.</summary>
		private static MenuFade MenuFadeTemplate()
		{
			MenuFade fade = PrefabOf<MenuFade>("MenuFade");
			BoxCollider collider = fade.gameObject.AddComponent<BoxCollider>();
			collider.enabled = false;
			Set(fade, "collider_", collider);
			Button(fade.gameObject, ButtonState.All, "TapFade");
			return fade;
		}

		/// <summary>The name board; its back button is the back key (the handler on top of the back key's stack).</summary>
		public static MenuNameBoard NameBoardTemplate()
		{
			MenuNameBoard board = PrefabOf<MenuNameBoard>("NameBoard");
			Common.UI.ButtonObj back = Get<Common.UI.ButtonObj>(board, "back_button_");
			back.function_name = "PushBack";
			back.target = Add<BackKeyButton>(back.gameObject).gameObject;
			return board;
		}

		/// <summary>The home button: PushHome leaves for Home.</summary>
		public static MenuHomeButton HomeButtonTemplate()
		{
			MenuHomeButton home = PrefabOf<MenuHomeButton>("HomeButton");
			Common.UI.ButtonObj button = Get<Common.UI.ButtonObj>(home, "home_button_");
			button.function_name = "PushHome";
			button.target = home.gameObject;
			return home;
		}

		/// <summary>The memoria top: five tab buttons (training, skill, arousal, dismantle and a fifth the top hides)
		/// and one window per tab plus the information window (index 5).</summary>
		private static MemoriaTabManager MemoriaTabs()
		{
			MemoriaTabManager tabs = PrefabOf<MemoriaTabManager>("MemoriaTabs");
			List<MemoriaTabButton> buttons = new List<MemoriaTabButton>();
			foreach (string name in new[] { "Memoria_Training", "Memoria_Skill", "Memoria_Arousal", "Memoria_Dismantle", "Memoria_Extra" })
			{
				MemoriaTabButton button = Obj<MemoriaTabButton>(name, tabs.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				button.state_ = ButtonState.Normal;
				buttons.Add(button);
			}
			Set(tabs, "tab_button_", buttons);
			List<Transform> windows = new List<Transform>();
			foreach (string name in new[] { "MemoriaTraining", "MemoriaSkill", "MemoriaArousal", "MemoriaDismantle", "MemoriaExtra", "MemoriaInformation" })
			{
				windows.Add(Prefab<MemoriaWindowBase>(name).transform);
			}
			Set(tabs, "window_prefab_list_", windows);
			GameObject info = Prefab<MemoriaInfoButton>("MemoriaInfoButton");
			info.AddComponent<BoxCollider>();
			Set(tabs, "info_button_prefab_", info.transform);
			return tabs;
		}

		/// <summary>The detail button of the memoria being raised: opens its costume or weapon window.</summary>
		private static OpenInfoButton InfoButtonTemplate()
		{
			OpenInfoButton button = PrefabOf<OpenInfoButton>("OpenInfoButton");
			button.gameObject.AddComponent<BoxCollider>();
			button.state_ = ButtonState.Normal;
			Set(button, "weapon_window_prefab_", WeaponWindowTemplate().transform);
			Set(button, "costume_window_prefab_", CostumeWindowTemplate().transform);
			return button;
		}

		/// <summary>A character's detail (CharacterWindowManager) with the costume and weapon window holders under it.</summary>
		public static CharacterWindowManager CharacterWindowTemplate(string name)
		{
			CharacterWindowManager character = PrefabOf<CharacterWindowManager>(name);
			CostumeWindowManager costume = CostumeWindowTemplate();
			costume.transform.SetParent(character.transform, false);
			Set(character, "costume_window_", costume);
			WeaponWindowManager weapon = WeaponWindowTemplate();
			weapon.transform.SetParent(character.transform, false);
			Set(character, "weapon_window_", weapon);
			return character;
		}

		/// <summary>The weapon detail window holder (WeaponWindowManager with its EquipDetailWindow template).</summary>
		public static WeaponWindowManager WeaponWindowTemplate()
		{
			WeaponWindowManager manager = PrefabOf<WeaponWindowManager>("WeaponWindow");
			Set(manager, "window_", null);
			Set(manager, "window_prefab_", EquipDetailTemplate().transform);
			return manager;
		}

		/// <summary>The costume detail window holder.</summary>
		public static CostumeWindowManager CostumeWindowTemplate()
		{
			CostumeWindowManager manager = PrefabOf<CostumeWindowManager>("CostumeWindow");
			Set(manager, "window_", null);
			Set(manager, "window_prefab_", EquipDetailTemplate().transform);
			return manager;
		}

		/// <summary>A memoria's detail window: stats, skills (four plates), symbol, the two tabs, the main
		/// (support) and lock buttons ("detail_main_button_", "detail_lock_button_") and back.</summary>
		public static EquipDetailWindow EquipDetailTemplate()
		{
			EquipDetailWindow window = PrefabOf<EquipDetailWindow>("EquipDetailWindow");
			Set(window, "PlatePrefab", SkillPlateTemplate());
			Set(window, "skill_detail_popup_prefab_", SkillDetailTemplate().transform);
			MoveUnder(Child(window, "emblem_detail_"), window, "emblem_name_", "emblem_text_", "emblem_lv_");
			Set(window, "tab_sprite_name_", new List<string> { "memoria_tab_on", "memoria_tab_off" });
			List<UISprite> tabs = Children<UISprite>(window.gameObject, "detail_tab_", 2);
			foreach (UISprite tab in tabs) tab.gameObject.AddComponent<BoxCollider>();
			Button(tabs[0].gameObject, ButtonState.Window, "SetSkillWindow", window.gameObject);
			Button(tabs[1].gameObject, ButtonState.Window, "SetStatusWindow", window.gameObject);
			Set(window, "tab_sprite_list_", tabs);
			Set(window, "tab_label_list_", Children<ExternalizedUILabel>(window.gameObject, "detail_tab_label_", 2));
			Set(window, "params_of_label_toggle_0_", new List<UIParameter.LabelParamObjectType>());
			Set(window, "params_of_label_toggle_1_", new List<UIParameter.LabelParamObjectType>());
			Set(window, "attribute_icon_name_", new List<string> { "common_attribute_1", "common_attribute_2", "common_attribute_3", "common_attribute_4", "common_attribute_5" });
			RarityFormats(window);
			UISprite main = Obj<UISprite>("detail_main_button_", window.gameObject);
			Button(main.gameObject, ButtonState.Window, "PushMain", window.gameObject);
			Set(window, "main_button_", main);
			UISprite lock_button = Obj<UISprite>("detail_lock_button_", window.gameObject);
			Button(lock_button.gameObject, ButtonState.Window, "PushFavorite", window.gameObject);
			Set(window, "favorite_button_", lock_button);
			Button(Obj("detail_back_button_", window.gameObject), ButtonState.Window, "PushBackButton", window.gameObject);
			return window;
		}

		/// <summary>A skill's plate: a tap on it (its button_obj_, on the plate's collider) sends PushIcon, which opens the
		/// skill's detail when SetText gave a callback.</summary>
		private static BattleSkillInformationPlate SkillPlateTemplate()
		{
			BattleSkillInformationPlate plate = PrefabOf<BattleSkillInformationPlate>("SkillPlate");
			Set(plate, "box_collider_", plate.gameObject.AddComponent<BoxCollider>());
			Common.UI.ButtonObj button = Add<Common.UI.ButtonObj>(plate.gameObject);
			button.function_name = "PushIcon";
			Set(plate, "button_obj_", button);
			// A skill's parts under skill_enpty (shown for a skill, its wait under wait_obj_), the unlock text under
			// skill_fill (shown for an empty slot), as SetText and SetEmpty switch them.
			MoveUnder(Child(plate, "wait_obj_"), plate, "wait_time");
			MoveUnder(Child(plate, "skill_enpty"), plate, "skill_icon", "skill_name_label_text_", "information_text", "wait_obj_");
			MoveUnder(Child(plate, "skill_fill"), plate, "unlock_text_");
			return plate;
		}

		/// <summary>A skill's detail popup (SkillDetailWindow): name, level, text; its close button closes it.</summary>
		private static SkillDetailWindow SkillDetailTemplate()
		{
			SkillDetailWindow window = PrefabOf<SkillDetailWindow>("SkillDetailWindow");
			PopupCloseButton(window);
			return window;
		}

		/// <summary>A popup's own close button (its close_button_, which it points at itself): a collider, in the popup's
		/// button group.</summary>
		private static void PopupCloseButton(Component popup)
		{
			Common.UI.ButtonObj close = Get<Common.UI.ButtonObj>(popup, "close_button_");
			close.gameObject.AddComponent<BoxCollider>();
			close.state = ButtonState.Popup;
		}

		/// <summary>A character's window (SkillInformationWindow), a template shared by the battle's BattleSkillInformation
		/// and the speedrun map's team windows: name, the stats (player_status_) or the enemy's icon (enemy_status_), the
		/// weapon and costume icons (spawned from templates, each opening its memoria's detail), the eight skill plates
		/// under skill_info_ (each opening a skill's detail), the conditions under condition_info_, the battle's two tabs
		/// under status_button_ ("info_tab_0" skills, "info_tab_1" conditions) and its close button ("CloseButton").</summary>
		private static Transform SkillInformationWindowTemplate()
		{
			if (s_SkillInformationWindow == null) s_SkillInformationWindow = SkillInformationWindowTemplate("SkillInformationWindow");
			return s_SkillInformationWindow;
		}
		private static Transform s_SkillInformationWindow;

		/// <summary>The same window as a template of its own, named name, with the other components given.</summary>
		private static Transform SkillInformationWindowTemplate(string name, params Type[] more)
		{
			SkillInformationWindow window = PrefabOf<SkillInformationWindow>(name, more);
			Set(window, "PlatePrefab", SkillPlateTemplate());
			Set(window, "ConditionPlatePrefab", PrefabOf<BattleConditionInformationPlate>("ConditionPlate"));
			GameObject skills = Get<GameObject>(window, "skill_info_");
			Set(window, "weapon_skill_parent", Obj("weapon_skill_parent", skills).transform);
			Set(window, "passive_skill_parent", Obj("passive_skill_parent", skills).transform);
			Set(window, "auto_skill_parent", Obj("auto_skill_parent", skills).transform);
			Set(window, "condition_parent", Obj<UIGrid>("condition_parent", Get<GameObject>(window, "condition_info_")).transform);
			GameObject player = Get<GameObject>(window, "player_status_");
			MoveUnder(player, window, "hp_text_", "atk_text_", "def_text_", "spd_text_", "crt_rate_text_", "crt_power_text_",
				"en_hp_text_", "en_atk_text_", "en_def_text_", "en_spd_text_", "en_crt_rate_text_", "en_crt_power_text_");
			MoveUnder(Get<GameObject>(window, "enemy_status_"), window, "enemy_icon_");
			// The equipment icons are spawned under their parents (CreateIcon) when the window has none.
			Set(window, "weapon_icon_", null);
			Set(window, "costume_icon_", null);
			Set(window, "weapon_prefab_", EquipIconTemplate("WeaponIcon").transform);
			Set(window, "costume_prefab_", EquipIconTemplate("CostumeIcon").transform);
			Set(window, "weapon_parent_", Obj("weapon_parent_", player).transform);
			Set(window, "costume_parent_", Obj("costume_parent_", player).transform);
			Set(window, "skill_detail_popup_prefab_", SkillDetailTemplate().transform);
			Set(window, "equip_detail_popup_prefab_", EquipDetailTemplate().transform);
			Set(window, "tab_sprite_name_", new List<string> { "battle_tab_on", "battle_tab_off" });
			List<UISprite> tabs = Children<UISprite>(Get<GameObject>(window, "status_button_"), "info_tab_", 2);
			Button(tabs[0].gameObject, ButtonState.Popup, "SetSkillWindow", window.gameObject);
			Button(tabs[1].gameObject, ButtonState.Popup, "SetConditionWindow", window.gameObject);
			Set(window, "tab_sprite_list_", tabs);
			Button(Obj("CloseButton", window.gameObject), ButtonState.Popup, "OnBackKey", window.gameObject);
			return window.transform;
		}

		/// <summary>The holding of one cost kind (its label shows the amount).</summary>
		private static CostAmount CostAmountTemplate(string name)
		{
			return PrefabOf<CostAmount>(name);
		}

		/// <summary>A memoria information part of type T (the engine fills its labels).</summary>
		private static T InfoPart<T>(string name) where T : MemoriaInfoBase
		{
			return PrefabOf<T>(name);
		}

		/// <summary>The name part: name, character or weapon kind, attribute icon, rarity.</summary>
		private static MemoriaInfoName MemoriaNameTemplate()
		{
			MemoriaInfoName name = InfoPart<MemoriaInfoName>("MemoriaName");
			Set(name, "attribute_icon_name_format_", "common_attribute_{0}");
			Set(name, "rarity_sprite_format_yellow_", "common_rare_number_yellow_{0}");
			Set(name, "rarity_sprite_format_pink_", "common_rare_number_pink_{0}");
			return name;
		}

		/// <summary>The level part: level and rack labels.</summary>
		private static MemoriaInfoLevel MemoriaLevelTemplate()
		{
			MemoriaInfoLevel level = InfoPart<MemoriaInfoLevel>("MemoriaLevel");
			Set(Get<LocalizeUILabel>(level, "level_localizer_"), "_Key", "memoria_info_level");
			Set(Get<LocalizeUILabel>(level, "rack_localizer_"), "_Key", "memoria_info_rack");
			return level;
		}

		/// <summary>The powerup result: the level reached.</summary>
		private static MemoriaInfoPowerupResult PowerupResultTemplate()
		{
			MemoriaInfoPowerupResult result = InfoPart<MemoriaInfoPowerupResult>("PowerupResult");
			Set(Get<LocalizeUILabel>(result, "level_localizer_"), "_Key", "memoria_info_level");
			return result;
		}

		/// <summary>An icon template for the information parts.</summary>
		private static MenuCommonIcon CommonIconTemplate(string name = "CommonIcon")
		{
			return PrefabOf<MenuCommonIcon>(name);
		}

		/// <summary>The powerup tabs (TabManagerForSpawn): level up, evolution and symbol pages, each a page
		/// template made on first show.</summary>
		private static Common.UI.TabManagerForSpawn PowerupTabTemplate()
		{
			Common.UI.TabManagerForSpawn tabs = PrefabOf<Common.UI.TabManagerForSpawn>("PowerupTab");
			List<TabController> tab_buttons = new List<TabController>();
			foreach (string name in new[] { "PowerupTabLevel", "PowerupTabEvolution", "PowerupTabSymbol" })
			{
				TabController button = Obj<TabController>(name, tabs.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				button.state_ = ButtonState.Normal;
				tab_buttons.Add(button);
			}
			Set(tabs, "tabs_", tab_buttons);
			Set(tabs, "page_prefabs_", new List<GameObject> { PowerupPage().gameObject, EvolutionPage().gameObject, SymbolPage().gameObject });
			return tabs;
		}

		/// <summary>The level up page: name and level parts, the stat changes and the two cost buttons.</summary>
		private static MemoriaPowerupPage PowerupPage()
		{
			MemoriaPowerupPage page = PrefabOf<MemoriaPowerupPage>("PowerupPage");
			CostButtonParts(Get<CostButton>(page, "level_button_"));
			CostButtonParts(Get<CostButton>(page, "unit_button_"));
			MemoriaInfoPowerupChanges changes = InfoPart<MemoriaInfoPowerupChanges>("PowerupChanges");
			// The stat changes under detail, which the part hides at the level cap.
			MoveUnder(Child(changes, "detail"), changes, "before_hp_", "after_hp_", "before_attack_", "after_attack_", "before_defence_", "after_defence_");
			Nest(page, MemoriaNameTemplate(), MemoriaLevelTemplate(), changes);
			return page;
		}

		/// <summary>A cost button: a collider and its cost amount label.</summary>
		private static void CostButtonParts(CostButton button)
		{
			button.gameObject.AddComponent<BoxCollider>();
			button.state_ = ButtonState.Normal;
		}

		/// <summary>The evolution page: name, the rarity and skill changes with four cost slots, the execute button.</summary>
		private static MemoriaEvolutionPage EvolutionPage()
		{
			MemoriaEvolutionPage page = PrefabOf<MemoriaEvolutionPage>("EvolutionPage");
			Common.UI.ButtonObj execute = Get<Common.UI.ButtonObj>(page, "execute_button_");
			execute.gameObject.AddComponent<BoxCollider>();
			execute.state_ = ButtonState.Normal;
			MemoriaInfoEvolutionChanges changes = InfoPart<MemoriaInfoEvolutionChanges>("EvolutionChanges");
			// Under detail, which the part hides at the top rarity: the rarity and level changes, the cost slots and
			// the next skill to earn (its icon and labels in one object, hidden when none is left).
			GameObject detail = Child(changes, "detail");
			GameObject earn = Obj("earn_skill_", detail);
			MoveUnder(earn, changes, "new_skill_name_", "earn_rarity_", "wait_turn_");
			MoveUnder(detail, changes, "rarity_before_", "rarity_after_", "max_level_before_", "max_level_after_");
			Set(changes, "common_icon_prefabs_", new List<MenuCommonIcon> { CommonIconTemplate("SkillIcon") });
			Set(changes, "common_icon_parents_", new List<Transform> { earn.transform });
			Set(changes, "disable_on_no_earn_skill_", new List<GameObject> { earn });
			List<MemoriaInfoBase> costs = new List<MemoriaInfoBase>();
			for (int i = 0; i < 4; i++)
			{
				MemoriaInfoEvolutionCost cost = InfoPart<MemoriaInfoEvolutionCost>("EvolutionCost" + i);
				Set(cost, "common_icon_prefabs_", new List<MenuCommonIcon> { CommonIconTemplate("CostIcon") });
				Set(cost, "inactive_on_no_cost_", new List<GameObject>());
				costs.Add(cost);
			}
			Set(changes, "nested_prefabs_", costs);
			Set(changes, "nested_parents_", costs.ConvertAll(cost => detail.transform));
			Nest(page, MemoriaNameTemplate(), changes);
			return page;
		}

		/// <summary>The symbol page: one cost button per symbol powerup.</summary>
		private static MemoriaSymbolPage SymbolPage()
		{
			MemoriaSymbolPage page = PrefabOf<MemoriaSymbolPage>("SymbolPage");
			CostButton button = PrefabOf<CostButton>("SymbolPowerupButton");
			CostButtonParts(button);
			Set(page, "button_prefab_", button);
			Set(page, "powerup_symbol_textkey_", "memoria_symbol_powerup");
			return page;
		}

		/// <summary>The awakening page: name, the material slots (four, each a button that picks the slot's
		/// material: "awake_material_N") and the execute button.</summary>
		private static MemoriaAwakePage AwakePageTemplate()
		{
			MemoriaAwakePage page = PrefabOf<MemoriaAwakePage>("AwakePage");
			Common.UI.ButtonObj execute = Get<Common.UI.ButtonObj>(page, "execute_button_");
			execute.gameObject.AddComponent<BoxCollider>();
			execute.state_ = ButtonState.Normal;
			MemoriaInfoAwakeCostRoot root = InfoPart<MemoriaInfoAwakeCostRoot>("AwakeCosts");
			List<MemoriaInfoBase> slots = new List<MemoriaInfoBase>();
			for (int i = 0; i < 4; i++)
			{
				MemoriaInfoAwakeCost slot = InfoPart<MemoriaInfoAwakeCost>("AwakeCost" + i);
				Set(slot, "common_icon_prefabs_", new List<MenuCommonIcon> { CommonIconTemplate("MaterialIcon") });
				Common.UI.ButtonObj button = Obj<Common.UI.ButtonObj>("awake_material_" + i, slot.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				button.function_name = "OnPush";
				button.target = slot.gameObject;
				Set(slot, "button_", button);
				Set(slot, "state_on_material_required_", ButtonState.Normal);
				Set(slot, "inactive_on_empty_data_", new List<GameObject>());
				LocalizedPair(Get<LocalizerTextkeyPair>(slot, "material_level_"), "memoria_info_level");
				LocalizedPair(Get<LocalizerTextkeyPair>(slot, "material_rack_"), "memoria_awake_material_rack");
				LocalizedPair(Get<LocalizerTextkeyPair>(slot, "required_material_rack_"), "memoria_awake_required_rack");
				slots.Add(slot);
			}
			Set(root, "nested_prefabs_", slots);
			Nest(page, MemoriaNameTemplate(), root);
			return page;
		}

		/// <summary>The awakening changes: a status tab (now and awakened) and a skill tab.</summary>
		private static MemoriaInfoAwakeChangesTab AwakeTabTemplate()
		{
			MemoriaInfoAwakeChangesTab tab = PrefabOf<MemoriaInfoAwakeChangesTab>("AwakeChanges");
			Common.UI.TabManagerForSpawn tabs = Get<Common.UI.TabManagerForSpawn>(tab, "changes_tab_");
			MemoriaInfoAwakeStatusChanges status = InfoPart<MemoriaInfoAwakeStatusChanges>("AwakeStatus");
			Set(status, "common_icon_prefabs_", new List<MenuCommonIcon> { CommonIconTemplate("AwakeIcon") });
			foreach (string field in new[] { "hp_labels_", "attack_labels_", "defence_labels_", "speed_labels_", "crit_rate_labels_", "crit_power_labels_" })
			{
				Set(status, field, Children<ExternalizedUILabel>(status.gameObject, field, 2));
			}
			Set(status, "rarity_sprites_", Children<UISprite>(status.gameObject, "rarity_", 2));
			Set(status, "sprite_name_format_", new List<string> { "common_rare_number_yellow_{0}", "common_rare_number_pink_{0}" });
			MemoriaInfoSkills skills = InfoPart<MemoriaInfoSkills>("AwakeSkills");
			Set(skills, "name_labels_", Children<UILabel>(skills.gameObject, "skill_name_", 4));
			Set(skills, "level_labels_", Children<UILabel>(skills.gameObject, "skill_level_", 4));
			Set(tabs, "page_prefabs_", new List<GameObject> { status.gameObject, skills.gameObject });
			List<TabController> buttons = new List<TabController>();
			foreach (string name in new[] { "AwakeTabStatus", "AwakeTabSkill" })
			{
				TabController button = Obj<TabController>(name, tabs.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				buttons.Add(button);
			}
			Set(tabs, "tabs_", buttons);
			return tab;
		}

		/// <summary>A localised label of a text key (its label is on the same object).</summary>
		private static void LocalizedPair(LocalizerTextkeyPair pair, string key)
		{
			if (pair.GetComponent<LocalizeUILabel>() == null) pair.gameObject.AddComponent<LocalizeUILabel>();
			pair.text_key = key;
		}

		/// <summary>n children of parent (prefix + index) carrying T.</summary>
		private static List<T> Children<T>(GameObject parent, string prefix, int n) where T : Component
		{
			List<T> list = new List<T>();
			for (int i = 0; i < n; i++) list.Add(Obj<T>(prefix + i, parent));
			return list;
		}

		/// <summary>The count of memoria chosen to sell (of ten).</summary>
		private static SellCount SellCountTemplate()
		{
			return PrefabOf<SellCount>("SellCount");
		}

		/// <summary>Nests information parts (templates) in a page: the page makes them in Awake.</summary>
		private static void Nest(MemoriaInfoBase page, params MemoriaInfoBase[] parts)
		{
			Set(page, "nested_prefabs_", new List<MemoriaInfoBase>(parts));
		}

		/// <summary>The dismantle confirmation: a grid of the chosen memoria and the no / yes buttons.</summary>
		private static MemoriaDismantleWindow DismantleWindowTemplate()
		{
			MemoriaDismantleWindow window = PrefabOf<MemoriaDismantleWindow>("MemoriaDismantleWindow");
			List<MemoriaExeButton> buttons = new List<MemoriaExeButton>();
			foreach (string name in new[] { "dismantle_no_", "dismantle_yes_" })
			{
				MemoriaExeButton button = Obj<MemoriaExeButton>(name, window.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				// The window works in the Window state once open.
				button.state_ = ButtonState.Window;
				buttons.Add(button);
			}
			Set(window, "button_list_", buttons);
			Set(window, "spawn_prefab_", CommonIconTemplate("DismantleIcon").transform);
			return window;
		}

		// ---- the memoria list (MenuIconWindow), shared with the party and member screens ----

		/// <summary>The memoria list: a weapon grid and a costume grid (MenuIconMatrixScroll on an endless scroll,
		/// rows of five icons), the kind buttons (shown when both kinds are listed), the sort popup and the filters,
		/// the decide (ok) button.</summary>
		public static MenuIconWindow IconWindowTemplate(string name, bool both_kinds)
		{
			MenuIconWindow window = PrefabOf<MenuIconWindow>(name);
			window.is_select_list_ = both_kinds;
			Add<UIPanel>(Get<GameObject>(window, "fade_"));
			MenuIconMatrixScroll weapons = IconGrid("WeaponGrid", window.gameObject);
			MenuIconMatrixScroll costumes = IconGrid("CostumeGrid", window.gameObject);
			Set(window, "weapon_list_object_", weapons.gameObject);
			Set(window, "costume_list_object_", costumes.gameObject);
			Set(window, "items_root_", new List<MenuIconMatrixScroll> { weapons, costumes });
			// The decide button of a multiple choice ("select_ok_button_").
			GameObject ok = Obj("select_ok_button_", window.gameObject);
			Set(window, "ok_button_", ok);
			Button(ok, ButtonState.Popup, "CloseCallBack", window.gameObject);
			Button(Get<GameObject>(window, "weapon_button_"), ButtonState.Popup, "WeaponButton", window.gameObject);
			Button(Get<GameObject>(window, "costume_button_"), ButtonState.Popup, "CostumeButton", window.gameObject);
			Button(Obj("sort_button_", window.gameObject), ButtonState.Popup, "PushSort", window.gameObject);
			Set(window, "sort_popup_prefab_", SortPopupTemplate().transform);
			WeaponFilter(Get<MenuWeaponFilterPopup>(window, "filter_popup_"));
			CostumeFilter(Get<MenuCostumeFilterPopup>(window, "costume_popup_"));
			return window;
		}

		/// <summary>The weapon filter: one button per attribute ("filter_Non" shows all), each with its mark.</summary>
		private static void WeaponFilter(MenuWeaponFilterPopup filter)
		{
			List<Common.UI.ButtonObj> buttons = new List<Common.UI.ButtonObj>();
			List<GameObject> marks = new List<GameObject>();
			foreach (Attribute attribute in new[] { Attribute.Non, Attribute.Fire, Attribute.Water, Attribute.Wind, Attribute.Shine, Attribute.Dark })
			{
				Common.UI.ButtonObj button = Obj<Common.UI.ButtonObj>("filter_" + attribute, filter.gameObject);
				button.gameObject.AddComponent<BoxCollider>();
				buttons.Add(button);
				marks.Add(Obj("selected_", button.gameObject));
			}
			Set(filter, "attribute_buttons_", buttons);
			Set(filter, "selected_marks_", marks);
		}

		/// <summary>The costume filter: the clear icon and one character icon per character of the user, in a
		/// scroll list.</summary>
		private static void CostumeFilter(MenuCostumeFilterPopup filter)
		{
			GameObject clear = Prefab<MenuSelectUnit>("filter_clear_");
			Button(clear, ButtonState.Popup, "PushIcon");
			Set(filter, "filter_clear_icon_prefab_", clear.transform);
			// The select unit sits on the icon (the filter reads the icon from the tapped unit).
			GameObject icon = Prefab<MenuSelectUnit>("filter_character_", typeof(MenuCharacterIcon), typeof(MenuDragScrollView));
			MenuCharacterIcon character = icon.GetComponent<MenuCharacterIcon>();
			MenuSelectUnit unit = icon.GetComponent<MenuSelectUnit>();
			Set(character, "select_unit_", unit);
			Set(unit, "icon_base_", character);
			Button(icon, ButtonState.Popup, "PushIcon");
			Set(filter, "icon_prefab_", icon.transform);
		}

		/// <summary>One grid of the list: a scroll view holding an endless scroll of rows.</summary>
		private static MenuIconMatrixScroll IconGrid(string name, GameObject parent)
		{
			MenuIconMatrixScroll grid = Obj<MenuIconMatrixScroll>(name, parent);
			GameObject view = Obj(name + "View", grid.gameObject);
			Add<UIPanel>(view);
			Add<UIScrollView>(view);
			Common.UI.EndlessScroll scroll = Obj<Common.UI.EndlessScroll>("Scroll", view);
			scroll.itemSize = 120;
			Set(grid, "endless_scroll_", scroll);
			Set(grid, "row_prefab_", IconRowTemplate());
			Set(grid, "row_count_", 4);
			return grid;
		}

		/// <summary>A row of five memoria icons.</summary>
		private static MonoBehaviour IconRowTemplate()
		{
			GameObject row = Prefab<UIWidget>("IconRow");
			for (int i = 0; i < 5; i++)
			{
				MenuEquipIcon icon = EquipIcon("Icon" + i);
				icon.transform.SetParent(row.transform, false);
			}
			return row.GetComponent<UIWidget>();
		}

		/// <summary>A memoria icon: a tap selects it (its select unit reports to the list).</summary>
		public static MenuEquipIcon EquipIcon(string name)
		{
			GameObject go = null;
			MenuEquipIcon icon = null;
			EngineHost.Build(() =>
			{
				go = new GameObject(name);
				MenuSelectUnit unit = go.AddComponent<MenuSelectUnit>();
				icon = go.AddComponent<MenuEquipIcon>();
				go.AddComponent<MenuDragScrollView>();
				Set(unit, "icon_base_", icon);
				Set(icon, "select_unit_", unit);
				Set(icon, "collider_", go.AddComponent<BoxCollider>());
				Set(icon, "widgets_", new List<UIWidget>());
				RarityFormats(icon);
				Set(icon, "sub_icom_list_", new List<UIWidget> { Obj<UISprite>("sub_mark_0", go), Obj<UISprite>("sub_mark_1", go) });
			});
			Button(go, ButtonState.Popup, "PushIcon");
			return icon;
		}

		/// <summary>A memoria's rarity sprite names (number and star, yellow, and pink once its limit is broken).</summary>
		private static void RarityFormats(Component c)
		{
			Set(c, "rarity_sprite_format_yellow_", "common_rare_number_yellow_{0}");
			Set(c, "rarity_sprite_format_pink_", "common_rare_number_pink_{0}");
			Set(c, "rarity_star_format_yellow_", "common_rare_star_yellow");
			Set(c, "rarity_star_format_pink_", "common_rare_star_pink");
		}

		/// <summary>The sort popup: eight key buttons (rarity, level, HP, attack, defence, speed, critical rate
		/// and power) and ok.</summary>
		private static MenuSortPopup SortPopupTemplate()
		{
			MenuSortPopup popup = PrefabOf<MenuSortPopup>("SortPopup");
			List<UISprite> sprites = new List<UISprite>();
			foreach (string key in new[] { "Rare", "Lv", "HP", "Atk", "Def", "Spd", "CriticalRate", "CriticalPower" })
			{
				GameObject button = Obj("sort_" + key, popup.gameObject);
				sprites.Add(Add<UISprite>(button));
				Button(button, ButtonState.Popup, "Push" + key, popup.gameObject);
			}
			popup.button_sprite_ = sprites;
			Button(Obj("sort_ok_", popup.gameObject), ButtonState.Popup, "PushOk", popup.gameObject);
			return popup;
		}
	}

	/// <summary>Shows a text key on the name board it sits on when the board is spawned.</summary>
	public class NameBoardText : MonoBehaviour
	{
		public string key_ = string.Empty;

		private void OnSpawned()
		{
			GetComponent<MenuNameBoard>().SetNameText(key_);
		}
	}

	/// <summary>A back button: sends the back key's event (the handler the current screen has put on top; the
	/// device key's enabled flag is for the key only, the button's group decides when it works).</summary>
	public class BackKeyButton : MonoBehaviour
	{
		public void PushBack()
		{
			AndroidBackKey back_key = GameSystem.instance.button_system.back_key;
			if (back_key != null) back_key.OnBackKeyEvent();
		}
	}
}
