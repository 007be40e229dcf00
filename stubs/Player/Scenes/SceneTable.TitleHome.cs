// The host's stand-in (the player that Unity's runtime would be): the scene table's Title extras (clear cache, loading,
// inheritance, support) and the Home parts that the Home prefab's data would hold (room behaviour, banners, menus).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The room characters' idle behaviour, one asset per personality: how often a waiting character
		/// talks, walks or sits down, and the patterns (motion, look) each state plays.</summary>
		private static List<HomeWaitProbabilityParam> WaitProbabilities()
		{
			List<HomeWaitProbabilityParam> list = new List<HomeWaitProbabilityParam>();
			foreach (CharacterPersonality personality in Enum.GetValues(typeof(CharacterPersonality)))
			{
				HomeWaitProbabilityParam param = ScriptableObject.CreateInstance<HomeWaitProbabilityParam>();
				param.name = "HomeWaitProbabilityParam_" + personality;
				param.personality_ = personality;
				// Lively characters move more, quiet ones sit down more.
				bool lively = personality == CharacterPersonality.Active || personality == CharacterPersonality.Childish;
				bool calm = personality == CharacterPersonality.Quiet || personality == CharacterPersonality.Laziness;
				param.move_speed_ratio_ = lively ? 1.2f : calm ? 0.8f : 1.0f;
				List<HomeWaitProbabilityParam.WatiProbability> states = new List<HomeWaitProbabilityParam.WatiProbability>
				{
					WaitState(HomeWaitProbabilityParam.HomeState.Wait, 0, HomeMotionKind.idle),
					WaitState(HomeWaitProbabilityParam.HomeState.Move, lively ? 40 : calm ? 15 : 25, HomeMotionKind.idle),
					WaitState(HomeWaitProbabilityParam.HomeState.SitDown, calm ? 30 : 10, HomeMotionKind.idle),
					WaitState(HomeWaitProbabilityParam.HomeState.Reply, 0, HomeMotionKind.reply),
					WaitState(HomeWaitProbabilityParam.HomeState.Talk, lively ? 20 : 10, HomeMotionKind.talk),
				};
				Set(param, "probability_list_", states);
				list.Add(param);
			}
			return list;
		}

		private static HomeWaitProbabilityParam.WatiProbability WaitState(HomeWaitProbabilityParam.HomeState state, int probability, HomeMotionKind motion)
		{
			HomeCharacterStateData pattern = new HomeCharacterStateData
			{
				probability_ratio = 1,
				state_end_time_ = 4.0f,
				state_random_add_time_ = 4.0f,
			};
			pattern.motion_data_list_.Add(new HomeCharacterStateData.MotionData { motion_ = motion });
			return new HomeWaitProbabilityParam.WatiProbability
			{
				probability_ = probability,
				state_name = state.ToString(),
				state_ = state,
				state_data_list_ = new List<HomeCharacterStateData> { pattern },
			};
		}

		/// <summary>A home banner: the texture the asset loader fills is the plate's own, and a tap jumps to the
		/// banner's scene.</summary>
		private static HomeBannerPlate BannerPlate()
		{
			HomeBannerPlate plate = PrefabOf<HomeBannerPlate>("BannerPlate");
			AssetBundleSprite asset = Get<AssetBundleSprite>(plate, "asset_");
			Set(plate, "texture_", Get<UITexture>(asset, "texture_"));
			Button(plate.gameObject, ButtonState.Normal, "PushBanner");
			return plate;
		}

		/// <summary>The Home prefabs whose parts the engine's blank fill does not join (Resources "Prefabs/Home/...").</summary>
		private static void RegisterHomeParts()
		{
			ResourcePrefab(HomePrefabs + "LoginBonus3DADV", BuildLoginBonus3DADV);
			ResourcePrefab(HomePrefabs + "LoginBonusMonthly", BuildLoginBonusMonthly);
			ResourcePrefab(HomePrefabs + "LoginBonusAchievement", BuildLoginBonusAchievement);
			ResourcePrefab(HomePrefabs + "ComprehensiveMenu", BuildComprehensiveMenu);
			// The close-up's back button: the character manager points its message at its return.
			ResourcePrefab(HomePrefabs + "BackButton", go =>
			{
				Add<MenuPrefabBase>(go);
				Add<UIButtonMessage>(go);
				Add<BoxCollider>(go);
			});
			// The intimacy check's rank-up popup, whose ok button closes it while it is open.
			ResourcePrefab(HomePrefabs + "HomeCheckIntimacy", go =>
			{
				PresentRankUpPopup popup = PrefabOf<PresentRankUpPopup>("PresentRankUpPopup");
				Common.UI.ButtonObj ok = Get<Common.UI.ButtonObj>(popup, "ok_button_");
				ok.gameObject.AddComponent<BoxCollider>();
				ok.state = ButtonState.Popup;
				Set(go.GetComponent<HomeCheckIntimacy>(), "popup_prefab_", popup.transform);
			});
		}

		/// <summary>
		/// The Home flow after the user's data: an unfinished mission or speedrun (resume or retire), the room,
		/// badges, the login bonus windows (the greeting in the room, the month's bonus, achievement bonuses,
		/// then the characters come back), new characters' introduction, the arena ranking reward, opened
		/// contents, intimacy rank-ups, a new challenge, a home event story, then the home menu, whose launcher
		/// buttons lead to the menu scenes and whose room characters come close up at a tap.
		/// </summary>
		private static void HomeFlow(HomeMain main, MenuStateController controller)
		{
			// The room camera's animator controller: it starts in the waiting view (where HomeRoomCamera starts),
			// zooms out to it and zooms in from it.
			Animator camera = Get<Animator>(main.home_room_camera, "camera_animator_");
			Add<AnimatorGraph>(camera.gameObject)
				.On("", "camera_wait")
				.On("camera_in_wait|camera_in", "camera_out", "out", true)
				.On("camera_out", "camera_wait", null, true, true)
				.On("camera_wait", "camera_in", "in", true);

			List<MenuStateController.StateData> states = Get<List<MenuStateController.StateData>>(controller, "states_");
			List<MenuStateController.Transition> transitions = Get<List<MenuStateController.Transition>>(controller, "transitions_");
			Action<string, string[]> state = (name, prefabs) => states.Add(MenuState(name, prefabs));
			Action<string, string, string, string> on = (from, message, next_state, next_scene) =>
				transitions.Add(On(from, message, next_state, next_scene));

			// An unfinished battle: resume it (the mission or speedrun data come back and the scene is the
			// battle's) or retire it on the server.
			state("SelectReturnMission", new[] { HomePrefabs + "HomeSelectReturnBattle" });
			state("GetReturnMission", new[] { HomePrefabs + "HomeGetReturnMissionData" });
			state("RetireBackMission", new[] { HomePrefabs + "HomeRetireBackMission" });
			state("SelectReturnSpeedrun", new[] { HomePrefabs + "HomeSelectReturnBattle" });
			state("GetReturnSpeedrun", new[] { HomePrefabs + "HomeGetReturnSpeedrunData" });
			state("RetireBackSpeedrun", new[] { HomePrefabs + "HomeRetireBackSpeedrun" });
			on("CheckReturnBattle", "Mission", "SelectReturnMission", null);
			on("CheckReturnBattle", "Speedrun", "SelectReturnSpeedrun", null);
			on("SelectReturnMission", "Yes", "GetReturnMission", null);
			on("SelectReturnMission", "No", "RetireBackMission", null);
			on("GetReturnMission", "HomeGetReturnMissionData", null, "Quest");
			on("RetireBackMission", "HomeRetireBackMission", "SetCharacter", null);
			on("SelectReturnSpeedrun", "Yes", "GetReturnSpeedrun", null);
			on("SelectReturnSpeedrun", "No", "RetireBackSpeedrun", null);
			on("RetireBackSpeedrun", "HomeRetireBackSpeedrun", "SetCharacter", null);

			// Login bonus windows.
			state("LoginBonus", new[] { HomePrefabs + "LoginBonus3DADV" });
			state("LoginBonusMonthly", new[] { HomePrefabs + "LoginBonusMonthly" });
			state("LoginBonusAchievement", new[] { HomePrefabs + "LoginBonusAchievement" });
			state("LoginBonusPayment", new[] { HomePrefabs + "HomeLoginBonusPayment" });
			on("LoginBonusCheck", "HomeMain", "NewCharacterStart", null);
			on("LoginBonusCheck", "LoginBonus", "LoginBonus", null);
			on("LoginBonus", "NextBonus", "LoginBonusMonthly", null);
			on("LoginBonusMonthly", "NextBonus", "LoginBonusAchievement", null);
			on("LoginBonusAchievement", "NextBonus", "LoginBonusPayment", null);
			// The characters come back into the room while new characters are checked; the payment's
			// "HomeMain" comes once they are all back, in the check below.
			on("LoginBonusPayment", "BonusEnd", "NewCharacterStart", null);

			// The arena ranking reward of the season that ended.
			state("ArenaRewardStart", new[] { HomePrefabs + "HomeArenaRewardStart" });
			state("ArenaRewardConnect", new[] { HomePrefabs + "HomeArenaRewardConnect" });
			state("ArenaRewardConnectError", new[] { HomePrefabs + "HomeArenaRewardConnectError" });
			state("ArenaRewardReward", new[] { HomePrefabs + "HomeArenaRewardReward" });
			state("ArenaRewardEnd", new[] { HomePrefabs + "HomeArenaRewardEnd" });
			on("ArenaRewardStart", "Next", "ArenaRewardConnect", null);
			on("ArenaRewardConnect", "Success", "ArenaRewardReward", null);
			on("ArenaRewardConnect", "Failure", "ArenaRewardConnectError", null);
			on("ArenaRewardConnectError", "Next", "ArenaRewardEnd", null);
			on("ArenaRewardReward", "Next", "ArenaRewardEnd", null);
			on("ArenaRewardEnd", "Next", "CheckOpenContent", null);

			// Notices: contents opened, intimacy rank-ups, a new challenge.
			state("CheckOpenContent", new[] { HomePrefabs + "HomeCheckOpenContent" });
			state("CheckIntimacy", new[] { HomePrefabs + "HomeCheckIntimacy" });
			state("CheckNewChallenge", new[] { HomePrefabs + "HomeCheckNewChallenge" });
			on("CheckOpenContent", "HomeCheckOpenContent", "CheckIntimacy", null);
			on("CheckIntimacy", "HomeCheckIntimacy", "CheckNewChallenge", null);
			on("CheckNewChallenge", "HomeCheckNewChallenge", "Event", null);
			on("CheckNewChallenge", "Yes", null, ChallengeScene);

			// New characters: the notice, then each one's introduction in the room (while the room is still
			// being set up after a login bonus or an introduction, the check waits for it); after the last one
			// the server clears their new mark.
			state("NewCharacterStart", new[] { HomePrefabs + "HomeNewCharacterStart" });
			state("NewCharacter", new[] { HomePrefabs + "HomeNewCharacter" });
			state("ResetNewCharacter", new[] { MenuPrefabs + "MenuGetResetNewCharacterAPI" });
			on("NewCharacterStart", "NewCharacter", "NewCharacterCheck", null);
			on("NewCharacterCheck", "NewCharacter", "NewCharacter", null);
			on("NewCharacterCheck", "HomeMain", "ArenaRewardStart", null);
			on("NewCharacter", "Check", "NewCharacterCheck", null);
			on("NewCharacter", "End", "ResetNewCharacter", null);
			on("ResetNewCharacter", "Success", "NewCharacterCheck", null);
			on("ResetNewCharacter", "Failure", "NewCharacterCheck", null);

			// A home event story not seen yet plays in the Adventure scene.
			state("Event", new[] { HomePrefabs + "HomeEvent" });
			on("Event", "HomeEvent", "HomeMain", null);
			on("Event", "Adventure", null, "Adventure");

			// The menu button (HomeUIManager's menu coordination button, named "CoordinationBuuton" when spawned)
			// opens the comprehensive menu; its back button comes back, its shortcuts lead to the menu scenes,
			// and "Title" (the other menu's back to title) or "Init" (the hub's title button) to the title.
			// An overlay: the home menu stays under it.
			MenuStateController.StateData home = states.Find(st => st.name_ == "HomeMain");
			List<string> coordination = home.prefabs_.ConvertAll(pr => pr.path_);
			coordination.Add(HomePrefabs + "ComprehensiveMenu");
			state("Coordination", coordination.ToArray());
			states.Find(st => st.name_ == "Coordination").overlay_ = true;
			on("HomeMain", "CoordinationBuuton", "Coordination", null);
			on("Coordination", "Back", "HomeMain", null);
			on("Coordination", "Title", null, "Title");
			on("Coordination", "Init", null, "Title");
			foreach (string scene in MenuShortcutScenes)
			{
				on("Coordination", scene, null, scene);
			}

			// A tap on a room character (HomeMenuControl) brings it close up ("model"), over the home menu (its launcher
			// slid away) with the back button; the character manager's return ("CharacterTop") comes back.
			List<string> model = home.prefabs_.ConvertAll(pr => pr.path_);
			model.Add(HomePrefabs + "BackButton");
			state("model", model.ToArray());
			states.Find(st => st.name_ == "model").overlay_ = true;
			transitions.Add(On("model", "CharacterTop", "HomeMain", null, true));

			// The launcher (MenuLauncherManager.PushLancher's names) and the banners' jump scenes.
			foreach (KeyValuePair<string, string> launch in LauncherScenes)
			{
				on("HomeMain", launch.Key, null, launch.Value);
			}
		}

		/// <summary>The scene of the challenges (achievements) screen (ChallengeMain, "MenuChallengeMain").</summary>
		public const string ChallengeScene = "Menu_Challenge";

		/// <summary>Each launcher button (MenuLauncherManager.PushLancher) and banner jump (home.json's jump_scene)
		/// with the scene it opens.</summary>
		public static readonly Dictionary<string, string> LauncherScenes = new Dictionary<string, string>
		{
			{ "HomeMemberIcon", "Menu_Member" },
			{ "HomeGashaIcon", "Menu_Gacha" },
			{ "HomeMemoriaIcon", "Menu_Memoria" },
			{ "HomeArenaIcon", "Menu_Arena" },
			{ "HomeMissionIcon", "Menu_Mission" },
			{ "HomeGiftIcon", "Menu_Present" },
			{ "HomeChallengeIcon", ChallengeScene },
			{ "HomeShopIcon", "Menu_Shop" },
			{ "Gacha", "Menu_Gacha" },
			{ "Shop", "Menu_Shop" },
			{ "Arena", "Menu_Arena" },
			{ "Mission", "Menu_Mission" },
		};

		/// <summary>A login bonus day: day and quantity labels, the received mark, the item icon and name, the
		/// "got" animation and the fade the 3D window uses.</summary>
		private static GameObject LoginBonusTile()
		{
			return Prefab<LoginBonusTile>("LoginBonusTile", typeof(TweenAlpha));
		}

		/// <summary>The greeting in the room (HomeLoginBonus3DADV): its controller first (the menu's messages go
		/// through it), the one-tile window, the part anchor the items slide in on and the tap guard.</summary>
		private static void BuildLoginBonus3DADV(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				MonthlyLoginBonusWindowController ctrl = Add<MonthlyLoginBonusWindowController>(prefab);
				// The scene's HomeMain, found when the copy wakes.
				Set(ctrl, "home_main_", null);
				HomeLoginBonus3DADVWindow window = Add<HomeLoginBonus3DADVWindow>(prefab);
				Set(window, "tile_prefab_", LoginBonusTile());
				Obj("LogIn_Part_Anchor", prefab);
				HomeLoginBonus3DADV adv = Add<HomeLoginBonus3DADV>(prefab);
				Set(adv, "ctrl", ctrl);
			});
		}

		/// <summary>The month's bonus, every day of it with today's received (CompletedLoginBonusWindow); a tap
		/// closes it.</summary>
		private static void BuildLoginBonusMonthly(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				Add<CompletedLoginBonusWindowController>(prefab);
				CompletedLoginBonusWindow window = Add<CompletedLoginBonusWindow>(prefab);
				Set(window, "tile_prefab_", LoginBonusTile());
				Add<CompletedLoginBonusWindowPresenter>(prefab);
				Button(prefab, ButtonState.All, "Interaction");
			});
		}

		/// <summary>The bonuses of achievements, one after another (LoginBonusAchievementWindow); a tap moves on.</summary>
		private static void BuildLoginBonusAchievement(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				Add<LoginBonusAchievementWindowController>(prefab);
				LoginBonusAchievementWindow window = Add<LoginBonusAchievementWindow>(prefab);
				Set(window, "tile_prefab_", LoginBonusTile());
				Button(prefab, ButtonState.All, "Interaction");
			});
		}

		/// <summary>GameSystem's parts for Title and Home: the web view's close button (the page's own back button),
		/// which the device's back key does too.</summary>
		private static void GameSystemTitleHomeParts(GameObject prefab)
		{
			WebViewSystem web_view = prefab.GetComponentInChildren<WebViewSystem>(true);
			if (web_view != null)
			{
				GameObject body = Get<GameObject>(web_view, "body_");
				Button(Obj("web_view_close_button_", body), ButtonState.All, "Close", web_view.gameObject);
				// Hidden until a page opens.
				body.SetActive(false);
			}
		}

		/// <summary>The comprehensive menu's shortcut buttons (MenuCoordinationButton, named after the scene they open). A
		/// character's profile is opened from the members, and the episodes from a profile or the speedrun top, which set
		/// whose they are and where Back goes.</summary>
		public static readonly string[] MenuShortcutScenes =
		{
			"Menu_Member", "Menu_Follow", "Menu_Album", "Menu_Piece", "Menu_Synthesis",
			ChallengeScene, "Menu_Option",
		};

		/// <summary>The comprehensive menu (ComprehensiveMenu): the hub (MenuCoordinationWindow) with its shortcuts and
		/// the buttons of its popups, the name board whose back button leaves, the other menu (cache clear, full
		/// download, store, legal, back to title), the inheritance popup, the options popup, the official information
		/// popup and the profile window. The hub sits in the prefab (hidden) so its menu base is this menu.</summary>
		private static void BuildComprehensiveMenu(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				ComprehensiveMenu menu = prefab.GetComponent<ComprehensiveMenu>();
				menu.menu_base_ = menu;
				menu.gray_curtain_.SetActive(false);

				// The hub.
				GameObject hub_object = Obj("MenuCoordinationWindow", prefab);
				MenuCoordinationWindow hub = Add<MenuCoordinationWindow>(hub_object);
				Set(hub, "menu_base_", menu);
				List<MenuCoordinationButton> shortcuts = new List<MenuCoordinationButton>();
				foreach (string scene in MenuShortcutScenes)
				{
					shortcuts.Add(Shortcut(hub_object, scene));
				}
				Set(hub, "button_list_", shortcuts);
				foreach (string push in new[] { "PushInformation", "PushJamButton", "PushHelpButton", "PushProfileButton",
					"PushOfficialInfoButton", "PushInheritanceButton", "PushOptionButton", "PushOther", "PushTitleButton" })
				{
					Button(Obj(ButtonName(push), hub_object), ButtonState.Popup, push, hub_object);
				}
				hub_object.SetActive(false);
				Set(menu, "root_menu_prefab_", hub_object.transform);

				// The name board: its back button is its first collider.
				HomeNameBoard board = PrefabOf<HomeNameBoard>("HomeNameBoard");
				Common.UI.ButtonObj back = Get<Common.UI.ButtonObj>(board, "back_button_");
				back.gameObject.name = "back_button_";
				back.gameObject.AddComponent<BoxCollider>();
				back.function_name = "PushBackButton";
				back.target = board.gameObject;
				back.state = ButtonState.Popup;
				Set(menu, "name_board_prefab_", board.transform);

				// The other menu.
				ComprehensiveMenuOther other = PrefabOf<ComprehensiveMenuOther>("ComprehensiveMenuOther");
				// Its three big buttons (the list it greys while a confirmation is open; the third is the store's):
				// the push goes first, so the shortcut part of the button sends nothing more that frame.
				List<MenuCoordinationButton> other_buttons = new List<MenuCoordinationButton>();
				string[][] big = { new[] { "cache_clear_button_", "PushCacheClear" }, new[] { "download_button_", "PushDownLoadButton" },
					new[] { "game_center_button_", "PushGameCentor" } };
				foreach (string[] b in big)
				{
					GameObject go = Obj(b[0], other.gameObject);
					Button(go, ButtonState.Popup, b[1], other.gameObject);
					MenuCoordinationButton button = Add<MenuCoordinationButton>(go);
					button.state = ButtonState.Popup;
					other_buttons.Add(button);
				}
				Set(other, "button_list_", other_buttons);
				foreach (string push in new[] { "PushLegal", "PushTitleButton" })
				{
					Button(Obj(ButtonName(push), other.gameObject), ButtonState.Popup, push, other.gameObject);
				}
				Set(menu, "other_menu_prefab_", other.transform);

				Set(menu, "inheritance_popup_prefab_", InheritancePopupPrefab().transform);
				Set(menu, "option_popup_prefab_", OptionPopupPrefab().transform);
				OfficialInformationPopup official = PrefabOf<OfficialInformationPopup>("OfficialInformationPopup");
				Button(Obj("official_back_button_", official.gameObject), ButtonState.Popup, "PushBackButton", official.gameObject);
				// Its list: the plates are spawned into an endless scroll in a scroll view.
				OfficialInformationList list = Get<OfficialInformationList>(official, "list_");
				GameObject view = Obj("official_scroll_view_", list.gameObject);
				Add<UIPanel>(view);
				Add<UIScrollView>(view);
				Set(list, "plate_root_", Obj<Common.UI.EndlessScroll>("plate_root_", view));
				Set(list, "spawn_prefab_", Prefab<UIWidget>("OfficialInformationPlate").transform);
				Set(menu, "official_info_prefab_", official.transform);
				PlayerDetailWindow profile = PrefabOf<PlayerDetailWindow>("PlayerDetailWindow", typeof(UIPanel));
				Set(menu, "profile_window_prefab_", profile.transform);
			});
		}

		/// <summary>"PushOptionButton" -> "option_button_".</summary>
		private static string ButtonName(string push)
		{
			string name = push.StartsWith("Push") ? push.Substring(4) : push;
			if (name.EndsWith("Button")) name = name.Substring(0, name.Length - 6);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in name)
			{
				if (char.IsUpper(c) && sb.Length > 0) sb.Append('_');
				sb.Append(char.ToLowerInvariant(c));
			}
			return sb.Append("_button_").ToString();
		}

		/// <summary>A shortcut of the hub: a tap hands its name (the scene) to the menu.</summary>
		private static MenuCoordinationButton Shortcut(GameObject parent, string scene)
		{
			MenuCoordinationButton button = Add<MenuCoordinationButton>(Obj(scene, parent));
			button.gameObject.AddComponent<BoxCollider>();
			button.state = ButtonState.Popup;
			return button;
		}

		/// <summary>The inheritance popup (InheritancePopup): the main button (registration or inheritance, set when
		/// it opens), the help button and the back button.</summary>
		private static InheritancePopup InheritancePopupPrefab()
		{
			InheritancePopup popup = PrefabOf<InheritancePopup>("InheritancePopup");
			foreach (string field in new[] { "_button_inherit", "_button_help" })
			{
				Common.UI.ButtonObj button = Get<Common.UI.ButtonObj>(popup, field);
				button.gameObject.AddComponent<BoxCollider>();
				button.target = popup.gameObject;
				button.state = ButtonState.Popup;
			}
			Button(Obj("inheritance_back_button_", popup.gameObject), ButtonState.Popup, "PushBackButton", popup.gameObject);
			return popup;
		}

		/// <summary>The options popup (ConfigPopup): four plates of choices (battle wait time shown, battle motions
		/// played, battle talk shown, image quality), the sound plate with the BGM, SE and voice bars and its default
		/// button, and the back button. A choice button is named after its plate and value ("battle_motion_0").</summary>
		public static ConfigPopup OptionPopupPrefab()
		{
			ConfigPopup popup = PrefabOf<ConfigPopup>("ConfigPopup");
			ConfigPlateController controller = Get<ConfigPlateController>(popup, "controller_");
			List<ConfigPlate> plates = new List<ConfigPlate>();
			string[] plate_names = { "wait_time", "battle_motion", "battle_talk", "image_quality" };
			int[] choices = { 2, 2, 2, 3 };
			for (int p = 0; p < plate_names.Length; p++)
			{
				ConfigPlate plate = Add<ConfigPlate>(Obj(plate_names[p], controller.gameObject));
				List<UISprite> sprites = new List<UISprite>();
				List<BoxCollider> colliders = new List<BoxCollider>();
				for (int c = 0; c < choices[p]; c++)
				{
					GameObject choice = Obj(plate_names[p] + "_" + c, plate.gameObject);
					sprites.Add(Add<UISprite>(choice));
					colliders.Add(Add<BoxCollider>(choice));
					ConfigPlateButton button = Add<ConfigPlateButton>(choice);
					Set(button, "button_id_", c);
					Set(button, "own_plate_", plate);
					Button(choice, ButtonState.Popup, "Push");
				}
				Set(plate, "sprite_", sprites);
				Set(plate, "button_collider", colliders);
				Set(plate, "on_sprite_name_", "option_button_on");
				Set(plate, "off_sprite_name_", "option_button_off");
				plates.Add(plate);
			}
			Set(controller, "plate_list_", plates);
			ConfigSoundPlate sound = Add<ConfigSoundPlate>(Obj("sound_plate", controller.gameObject));
			List<OptionVolume> bars = new List<OptionVolume>();
			foreach (string bar in new[] { "BGMBar", "SEBar", "VoiceBar" })
			{
				bars.Add(VolumeBar(Obj(bar, sound.gameObject)));
			}
			Set(sound, "volume_bar_list_", bars);
			Button(Obj("default_button_", sound.gameObject), ButtonState.Popup, "PushDefaultButton", sound.gameObject);
			Set(controller, "sound_plate_", sound.transform);
			Button(Obj("option_back_button_", popup.gameObject), ButtonState.Popup, "PushBackButton", popup.gameObject);
			Get<GameObject>(popup, "RetireButton").SetActive(false);
			return popup;
		}

		/// <summary>Makes go a volume bar (OptionVolume): a slider of 11 steps whose drag reports to the bar.</summary>
		private static OptionVolume VolumeBar(GameObject go)
		{
			OptionVolume bar = Add<OptionVolume>(go);
			FixedUISlider slider = Get<FixedUISlider>(bar, "slider_");
			slider.gameObject.AddComponent<BoxCollider>();
			Set(slider, "number_of_steps_", 11);
			Set(slider, "event_receiver_", bar.gameObject);
			return bar;
		}

		[SceneGroup(120)]
		private static void RegisterTitleHome()
		{
			Scene("ClearCache", BuildClearCache);
			Scene("Menu_Option", BuildOption);
			ResourcePrefab(MenuPrefabs + "OptionMenuList", BuildOptionMenuList);
			foreach (string bar in new[] { "BGMBar", "SEBar", "VoiceBar" })
			{
				ResourcePrefab(MenuPrefabs + bar, prefab => BuildVolumeBarPrefab(prefab));
			}
			ResourcePrefab(MenuPrefabs + "OptionBackButton", MenuButtonPrefab);
			ResourcePrefab(MenuPrefabs + "OptionDefaultButton", prefab => EngineHost.Build(() =>
			{
				Add<MenuPrefabBase>(prefab);
				Button(prefab, ButtonState.Normal, "PushIcon");
			}));
			ResourcePrefab(MenuPrefabs + "OptionCutBattleProductionButton", prefab => EngineHost.Build(() =>
			{
				Add<MenuPrefabBase>(prefab);
				Common.UI.ToggleButtonMessaege toggle = Get<Common.UI.ToggleButtonMessaege>(prefab.GetComponent<OptionCutBattleProductionButton>(), "toggle_button_");
				toggle.gameObject.AddComponent<BoxCollider>();
				toggle.functionName_ = "Toggled";
				toggle.target_ = prefab;
			}));
			ResourcePrefab(MenuPrefabs + "OptionCacheClearer", prefab =>
				Set(prefab.GetComponent<OptionCacheClearer>(), "clear_progress_popup", CommonPopup("ClearProgressPopup").gameObject));
		}

		/// <summary>The title's other buttons: support (its popup: help, news, legal, back), cache clear (its popup
		/// and fade lead to the ClearCache scene), inheritance information; the buttons the title never shows
		/// (movie, resource data clear, user data clear, resource load) stay hidden as the title leaves them; the
		/// support, cache clear and inheritance buttons show when the title has played (TitleCtrl.itemActive).</summary>
		private static void TitleExtras(TitleSceneCtrl scene_ctrl)
		{
			TitleCtrl title = scene_ctrl.title_ctrl;
			Title.SupportButton support = Get<Title.SupportButton>(title, "support_button_");
			SupportPopup popup = Get<SupportPopup>(support, "popup_");
			foreach (string push in new[] { "PushHelp", "PushNews", "PushLegal" })
			{
				Button(Obj(ButtonName(push), popup.gameObject), ButtonState.Popup, push, popup.gameObject);
			}
			Button(Obj("support_back_button_", popup.gameObject), ButtonState.Popup, "PushBackButton", popup.gameObject);
			popup.gameObject.SetActive(false);
			foreach (string hidden in new[] { "movie_play_button_", "resource_data_clear_button_", "user_data_clear_button_",
				"resource_load_button_", "inheriting_button_", "clear_cache_button_", "support_button_" })
			{
				Get<Component>(title, hidden).gameObject.SetActive(false);
			}
		}

		/// <summary>ClearCache: a menu scene whose one state clears the downloaded data (OptionCacheClearer, with its
		/// progress popup) and then starts the game again from Opening, which downloads what it needs anew.</summary>
		private static void BuildClearCache()
		{
			GameObject root = RootScene("ClearCacheMain", typeof(ClearCacheMain));
			MenuMainBase main = root.GetComponent<ClearCacheMain>();
			MenuData(main.state_manager_.main_state_controller, "Clear",
				new[] { MenuState("Clear", MenuPrefabs + "OptionCacheClearer") },
				new[] { On("Clear", "OptionCacheClearer", null, "Opening") }, string.Empty);
		}

		/// <summary>Menu_Option (OptionMain): the option list (the options popup, the full download, the cache clear),
		/// the BGM, SE and voice bars, the default button (back to the default volumes) and the battle production cut
		/// toggle. The cache clear runs here (OptionCacheClearer) and comes back to the list; the back button leaves
		/// for Home, and OptionMain saves the values when the scene ends.</summary>
		private static void BuildOption()
		{
			GameObject root = RootScene("OptionMain", typeof(OptionMain));
			OptionMain main = root.GetComponent<OptionMain>();
			string[] screens = { MenuPrefabs + "OptionMenuList", MenuPrefabs + "BGMBar", MenuPrefabs + "SEBar",
				MenuPrefabs + "VoiceBar", MenuPrefabs + "OptionDefaultButton", MenuPrefabs + "OptionCutBattleProductionButton",
				MenuPrefabs + "OptionBackButton" };
			MenuData(main.state_manager_.main_state_controller, "Option",
				new[] { MenuState("Option", screens), MenuState("ClearCache", MenuPrefabs + "OptionCacheClearer") },
				new[]
				{
					On("Option", "DownloadButton", null, "Loading"),
					On("Option", "ClearCacheButton", "ClearCache"),
					On("ClearCache", "OptionCacheClearer", "Option"),
					On("Option", "BackButton", null, "Home"),
					On("Option", "OptionBackButton", null, "Home"),
				}, "Home");
			Add<MenuScriptMessages>(root).Send("BGMBar", "BGM").Send("SEBar", "SE").Send("VoiceBar", "VOICE");
		}

		/// <summary>The option list: the options popup button, the download and cache clear buttons.</summary>
		private static void BuildOptionMenuList(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				OptionMenuList list = prefab.GetComponent<OptionMenuList>();
				Set(list, "config_popup_prefab_", OptionPopupPrefab().transform);
				foreach (string push in new[] { "PushConfigButton", "PushDownloadButton", "PushCacheClearButton" })
				{
					Button(Obj(ButtonName(push), prefab), ButtonState.Normal, push, prefab);
				}
			});
		}

		/// <summary>A volume bar screen of Menu_Option (the menu script names its sound, see MenuScriptMessages).</summary>
		private static void BuildVolumeBarPrefab(GameObject prefab)
		{
			EngineHost.Build(() =>
			{
				Add<MenuPrefabBase>(prefab);
				VolumeBar(prefab);
			});
		}

		/// <summary>A package icon of the launcher: its time left, its collider (the one the launcher switches); a tap
		/// opens the package's purchase window (HomePackageIcon.PushIcon).</summary>
		private static void PackageIconParts(GameObject package)
		{
			HomePackageIcon icon = package.GetComponent<HomePackageIcon>();
			BoxCollider collider = package.GetComponent<BoxCollider>() ?? package.AddComponent<BoxCollider>();
			Set(icon, "box_collider_", collider);
			Obj<UILabel>("expiration_label_", Child(icon, "count_down_"));
			Button(package, ButtonState.Normal, "PushIcon");
		}

		/// <summary>The package purchase window of Home (HomePackage, a sale list): the shop's check, package, end and
		/// not-enough windows, its frame and the purchase curtain, as the shop's sale lists have them.</summary>
		private static GameObject HomePackagePrefab()
		{
			GameObject go = Prefab<HomePackage>("HomePackage", typeof(ScaleAnimation));
			HomePackage package = go.GetComponent<HomePackage>();
			Set(package, "scale_animation_", go.GetComponent<ScaleAnimation>());
			Set(package, "menu_window_base_", MenuWindowBasePrefab());
			Set(package, "shop_check_window_", ShopCheckWindowPrefab().transform);
			Set(package, "package_window_", ShopPackageWindowPrefab().transform);
			Set(package, "shop_end_window_", ShopEndWindowPrefab().transform);
			Set(package, "shop_failure_window_", ShopNotEnoughPrefab().transform);
			Set(package, "shop_fade_", Prefab<UIPanel>("ShopFade").transform);
			return go;
		}
	}
}
