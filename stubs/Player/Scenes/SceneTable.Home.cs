// The host's stand-in (the player that Unity's runtime would be): the scene table's Home scene and its Resources prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		private const string HomePrefabs = "Prefabs/Home/";
		/// <summary>The menu prefabs that all menu scenes share (API calls and the like).</summary>
		public const string MenuPrefabs = "Prefabs/Menu/";

		[SceneGroup(20)]
		private static void RegisterHome()
		{
			Scene("Home", BuildHome);
			ResourcePrefab(HomePrefabs + "HomeMain", BuildHomeMainPrefab);
			ResourcePrefab(HomePrefabs + "HomeUIManager", BuildHomeUIManagerPrefab);
			ResourcePrefab(HomePrefabs + "bg_classroom_00", BuildClassroomPrefab);
			RegisterHomeParts();
		}

		/// <summary>Home: HomeScene loads the HomeMain prefab (Resources "Prefabs/Home/HomeMain") under itself.</summary>
		private static void BuildHome()
		{
			GameObject scene = Obj("HomeScene");
			Add<HomeScene>(scene);
			Activate(scene);
		}

		/// <summary>The HomeMain prefab: HomeMain with its menu state controller (the Home flow below), the UI root
		/// with the anchors, and HomeStateCtrl.</summary>
		private static void BuildHomeMainPrefab(GameObject prefab)
		{
			HomeMain main = prefab.GetComponent<HomeMain>();
			MenuStateController controller = main.menu_state_controller;
			Set(main.state_manager_, "main_state_controller_", controller);
			controller.prefab_manager = main.prefab_manager_;
			Transform[] anchors = MenuUI(main);

			// The room: one character arrangement, shared with the character manager; the home story player
			// (HomeAdvMain) spawns its parts from templates.
			Set(main.character_arrangement, "model_collider_", ModelCollider());
			Set(main.character_arrangement, "probability_params_", WaitProbabilities());
			HomeCharacterManager characters = main.home_character_manager;
			Set(characters, "character_arrangement_", main.character_arrangement);
			Set(characters, "anchor_top_left_", anchors[(int)Anchor.TopLeft]);
			Set(characters, "anchor_bottom_", anchors[(int)Anchor.Bottom]);
			// The skip button of the greeting and the introduction, spawned at the top right.
			LoginBonusSkipButton skip = PrefabOf<LoginBonusSkipButton>("LoginBonusSkipButton");
			skip.button_obj_.gameObject.AddComponent<BoxCollider>();
			Set(characters, "skip_button_prefab", skip.transform);
			// The room camera's eye-line anchors, one per screen anchor (Anchor 1..9).
			Transform[] eye_lines = new Transform[9];
			for (int i = 0; i < eye_lines.Length; i++)
			{
				eye_lines[i] = Obj("eye_line_" + AnchorNames[i + 1], main.home_room_camera.gameObject).transform;
			}
			Set(main.home_room_camera, "eye_line_anchor_", eye_lines);
			// The room camera stands before the classroom looking into it, with the close-up's anchor (where a tapped
			// character stands) in front of it. Its floor camera is the scene's camera and the touch manager's, which
			// reports a tap on a character's collider (layer "Character").
			main.home_room_camera.transform.localPosition = new Vector3(3.7f, 1.5f, 2f);
			main.home_room_camera.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			main.home_room_camera.adv_anchor_transform.localPosition = new Vector3(0f, -1.5f, 2f);
			main.home_room_camera.floor_camera.tag = "MainCamera";
			Set(main.touch_system, "myCamera", main.home_room_camera.floor_camera);
			main.touch_system.obj_mask = 1 << LayerMask.NameToLayer("Character");
			HomeAdvMain adv = main.adventure_main;
			Set(adv, "home_room_camera_", main.home_room_camera);
			Set(adv, "bg_ctrl_prefab_", PrefabOf<BgCtrl>("BgCtrl"));
			// The room's message window reads on with a tap, as a story's does.
			MessageCtrl message = PrefabOf<MessageCtrl>("MessageCtrl");
			MessageLayer(message);
			Set(adv, "message_ctrl_prefab_", message);
			Set(adv, "adv_ctrl_prefab_", PrefabOf<AdventureCtrl>("AdventureCtrl"));
			Set(adv, "adv_lua_ctrl_prefab_", PrefabOf<AdventureLuaCtrl>("AdventureLuaCtrl"));
			Set(adv, "home_event_ctrl_prefab", PrefabOf<HomeEventCtrl>("HomeEvent", typeof(HomeEventLuaControl), typeof(HomeSceneCtrl)));

			HomeStateCtrl state_ctrl = Add<HomeStateCtrl>(prefab);
			Set(state_ctrl, "home_main_", main);

			// The Home flow: the user's data and inventory from the server, an unfinished battle, the characters in the room, badges, login bonus and new
			// character checks, then the home menu; HomeFlow adds the rest (the checks' outcomes, the launcher buttons' scenes).
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("GetUserData", MenuPrefabs + "MenuGetUserDataAPI"),
				MenuState("GetAllInventory", MenuPrefabs + "MenuGetAllInventoryAPI"),
				MenuState("CheckReturnBattle", HomePrefabs + "HomeCheckReturnBattle"),
				MenuState("SetCharacter", HomePrefabs + "HomeSetCharacterArrangement"),
				MenuState("SetBadge", HomePrefabs + "HomeSetBadge"),
				MenuState("LoginBonusCheck", HomePrefabs + "HomeLoginBonusCheck"),
				MenuState("NewCharacterCheck", HomePrefabs + "HomeNewCharacterCheck"),
				MenuState("HomeMain", HomePrefabs + "HomeUIManager", HomePrefabs + "HomeMenuControl"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("GetUserData", "Success", "GetAllInventory"),
				On("GetAllInventory", "Success", "CheckReturnBattle"),
				On("CheckReturnBattle", "Next", "SetCharacter"),
				On("SetCharacter", "HomeSetCharacterArrangement", "SetBadge"),
				On("SetBadge", "HomeSetBadge", "LoginBonusCheck"),
			};
			MenuData(controller, "GetUserData", states, transitions, string.Empty);
			HomeFlow(main, controller);
		}

		/// <summary>A room character's template: HomeCharacterControl with its two touch colliders, the body and the
		/// one under the chin (HomeCharacterArrangement destroys both when Home ends).</summary>
		private static GameObject ModelCollider()
		{
			GameObject model = Prefab<HomeCharacterControl>("ModelCollider");
			HomeCharacterControl control = model.GetComponent<HomeCharacterControl>();
			HomeCharacterCollider[] colliders = new HomeCharacterCollider[2];
			for (int i = 0; i < colliders.Length; i++)
			{
				GameObject go = Obj(i == 0 ? "BodyCollider" : "ChinCollider", model);
				colliders[i] = Add<HomeCharacterCollider>(go);
				// The body's box takes its height from the character (SetHeight); the chin's stays this size.
				BoxCollider box = Add<BoxCollider>(go);
				box.size = Vector3.one * 0.4f;
				Set(colliders[i], "collider_", box);
				Set(colliders[i], "ctrl_", control);
				Set(colliders[i], "body_", i == 0);
			}
			Set(control, "colliders_", colliders);
			return model;
		}

		/// <summary>The classroom (bg_classroom_00): ClassRoomChairManager and its desks "desk_ROW_N", five rows (the
		/// room's x positions 0..4) of five desks (the first by name is dropped; a desk serves z positions 2n, 2n+1),
		/// each with its animated chair.</summary>
		private static void BuildClassroomPrefab(GameObject prefab)
		{
			ClassRoomChairManager manager = prefab.GetComponent<ClassRoomChairManager>() ?? Add<ClassRoomChairManager>(prefab);
			GameObject desks = Obj("Desks", prefab);
			for (int row = 0; row < 5; row++)
			{
				for (int n = 0; n < 5; n++)
				{
					GameObject desk = Obj("desk_" + row + "_" + n, desks);
					Add<Animator>(Obj("chair", desk));
				}
			}
			Set(manager, "chars_object_", desks.transform);
		}

		/// <summary>The home menu (HomeUIManager): the status bar, the stamina, arena point and gem counters, the
		/// banner, the dress-up button and the launcher, each spawned from its template.</summary>
		private static void BuildHomeUIManagerPrefab(GameObject prefab)
		{
			HomeUIManager ui = prefab.GetComponent<HomeUIManager>();
			Set(ui, "status_bar_", StatusPart<MenuHomeStatus>("StatusBar", UserBarParts));
			List<Transform> user_data = new List<Transform>
			{
				StatusPart<MenuStatusBar>("Stamina", "stamina_text_", "stamina_time_text_", "stamina_gauge_", "button_obj_"),
				StatusPart<MenuStatusBar>("BattlePoint", "arena_text_", "arena_time_text_", "arena_gauge_", "button_obj_"),
				StatusPart<MenuStatusBar>("Jem", "jem_text_", "button_obj_"),
			};
			Set(ui, "user_data_", user_data);
			Set(ui, "user_data_pos_", new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.zero });
			SerializableList(ui, "user_data_anim_param_", user_data.Count);
			HomeBanner banner = PrefabOf<HomeBanner>("HomeBanner");
			Set(banner, "banner_prefab_", BannerPlate().transform);
			Set(banner, "banner_page_prefab_", PrefabOf<HomeBannerPagePlate>("BannerPage").transform);
			Set(ui, "banner", banner.transform);
			GameObject coordination = Prefab<MenuPrefabButton>("CoordinationButton");
			Button(coordination, ButtonState.Normal, "Push");
			Set(ui, "menu_coordination_button_", coordination.transform);
			Set(ui, "Launcher_", Launcher().transform);
		}

		/// <summary>A status bar or counter template (a MenuStatusBar) that keeps only the given parts (StatusBarPrefab).</summary>
		private static Transform StatusPart<T>(string name, params string[] keep) where T : MenuStatusBar
		{
			T bar = PrefabOf<T>(name);
			StatusBarPrefab(bar.gameObject, keep);
			return bar.transform;
		}

		/// <summary>The launcher names the buttons after the launcher types, in MenuLauncherManager.PushLancher's order.</summary>
		private static readonly string[] LauncherNames =
		{
			"HomeMemberIcon", "HomeGashaIcon", "HomeMemoriaIcon", "HomeArenaIcon", "HomeMissionIcon", "HomeGiftIcon",
			"HomeChallengeIcon", "HomeShopIcon",
		};

		/// <summary>The launcher (MenuLauncherManager): the button templates (HomeUIButton, one per group of
		/// launchers, a tap sends PushButton) and the package icon, with a name, place and animation per launcher.</summary>
		private static MenuLauncherManager Launcher()
		{
			MenuLauncherManager launcher = PrefabOf<MenuLauncherManager>("Launcher");
			List<Transform> spawn = new List<Transform>();
			for (int i = 0; i < 3; i++) spawn.Add(LauncherButton("LauncherButton" + i).transform);
			GameObject package = Prefab<HomePackageIcon>("PackageIcon");
			PackageIconParts(package);
			spawn.Add(package.transform);
			Set(launcher, "spawn_obj_", spawn);
			Set(launcher, "launcher_button_name_", new List<string>(LauncherNames));
			int slots = LauncherNames.Length + 8;
			List<Vector3> positions = new List<Vector3>();
			List<Anchor> anchors = new List<Anchor>();
			for (int i = 0; i < slots; i++)
			{
				positions.Add(Vector3.zero);
				anchors.Add(Anchor.BottomRight);
			}
			Set(launcher, "launcher_position_", positions);
			Set(launcher, "launcher_anchor_", anchors);
			SerializableList(launcher, "anim_param_list_", slots);
			Set(launcher, "package_window_trans_", HomePackagePrefab().transform);
			return launcher;
		}

		/// <summary>A launcher button: icon, label and badge; its sprite and text key per launcher type.</summary>
		private static HomeUIButton LauncherButton(string name)
		{
			HomeUIButton button = PrefabOf<HomeUIButton>(name);
			string[] icons = new string[LauncherNames.Length];
			string[] keys = new string[LauncherNames.Length];
			for (int i = 0; i < LauncherNames.Length; i++)
			{
				icons[i] = LauncherNames[i];
				keys[i] = "home_launcher_" + i;
			}
			Set(button, "icon_path_", icons);
			Set(button, "label_key_", keys);
			Set(button, "collider_", button.gameObject.AddComponent<BoxCollider>());
			Button(button.gameObject, ButtonState.Normal, "PushButton");
			if (button.anim_ == null) button.anim_ = button.gameObject.AddComponent<MenuMoveAnimation>();
			return button;
		}
	}
}
