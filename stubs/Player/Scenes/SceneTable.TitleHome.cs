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
		}

		/// <summary>
		/// The Home flow after the user's data: an unfinished mission or speedrun (resume or retire), the room,
		/// badges, the login bonus windows (the greeting in the room, the month's bonus, achievement bonuses,
		/// then the characters come back), new characters' introduction, the arena ranking reward, opened
		/// contents, intimacy rank-ups, a new challenge, a home event story, then the home menu, whose launcher
		/// buttons lead to the menu scenes. Replaces the entries of the first cut it names again.
		/// </summary>
		private static void HomeFlow(HomeMain main, MenuStateController controller)
		{
			// The room camera's animator controller: zoom out to the waiting view, zoom in from it.
			Animator camera = Get<Animator>(main.home_room_camera, "camera_animator_");
			Add<AnimatorGraph>(camera.gameObject)
				.On("camera_in_wait|camera_in", "camera_out", "out", true)
				.On("camera_out", "camera_wait", null, true, true)
				.On("camera_wait", "camera_in", "in", true);

			List<MenuStateController.StateData> states = Get<List<MenuStateController.StateData>>(controller, "states_");
			List<MenuStateController.Transition> transitions = Get<List<MenuStateController.Transition>>(controller, "transitions_");
			Action<string, string[]> state = (name, prefabs) =>
			{
				states.RemoveAll(s => s.name_ == name);
				states.Add(MenuState(name, prefabs));
			};
			Action<string, string, string, string> on = (from, message, next_state, next_scene) =>
			{
				transitions.RemoveAll(t => t.state_ == from && t.message_ == message && !t.cancel_);
				transitions.Add(On(from, message, next_state, next_scene));
			};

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
			// being set up after a login bonus or an introduction, the check waits for it).
			state("NewCharacterStart", new[] { HomePrefabs + "HomeNewCharacterStart" });
			state("NewCharacter", new[] { HomePrefabs + "HomeNewCharacter" });
			on("NewCharacterStart", "NewCharacter", "NewCharacterCheck", null);
			on("NewCharacterCheck", "NewCharacter", "NewCharacter", null);
			on("NewCharacterCheck", "HomeMain", "ArenaRewardStart", null);
			on("NewCharacter", "Check", "NewCharacterCheck", null);
			on("NewCharacter", "End", "NewCharacterCheck", null);

			// A home event story not seen yet plays in the Adventure scene.
			state("Event", new[] { HomePrefabs + "HomeEvent" });
			on("Event", "HomeEvent", "HomeMain", null);
			on("Event", "Adventure", null, "Adventure");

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
			GameObject tile = Prefab<LoginBonusTile>("LoginBonusTile", typeof(TweenAlpha));
			return tile;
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
	}
}
