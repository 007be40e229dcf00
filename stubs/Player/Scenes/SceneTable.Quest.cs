// The host's stand-in (the player that Unity's runtime would be): the quest's scenes (mission select, party select, quest, battle, result, lose, adventure).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The mission select's menu prefabs (Resources paths; the last segment names the class).</summary>
		private const string MissionPrefabs = "Prefabs/Mission/";
		/// <summary>The battle's UI prefabs (Resources paths; the last segment names the class).</summary>
		private const string BattleUIPrefabs = "Prefabs/Battle/UI/";
		/// <summary>Bundle folder of the battle backgrounds' models (BattleBackGroundControl).</summary>
		private const string BattleBackGroundBundles = "AssetBundle/BackGround/Battle/Model/";
		/// <summary>Bundle folder of the enemies' models (AvatarEquipment of kind Enemy).</summary>
		private const string EnemyModelBundles = "AssetBundle/Enemy/";
		/// <summary>The lose screen's menu prefabs.</summary>
		private const string LosePrefabs = "Prefabs/Lose/";
		/// <summary>The party select's menu prefabs.</summary>
		private const string PartyPrefabs = "Prefabs/Party/";

		[SceneGroup(110)]
		private static void RegisterQuest()
		{
			Scene("Menu_Mission", BuildMission);
			ResourcePrefab(MissionPrefabs + "SelectMissionType", BuildSelectMissionType);
			ResourcePrefab(MissionPrefabs + "MissionSelectStory", BuildMissionSelectStory);
			ResourcePrefab(MissionPrefabs + "MissionSelectChapter", BuildMissionSelectChapter);
			Scene("Menu_Party", BuildParty);
			ResourcePrefab(PartyPrefabs + "PartyWindowManager", BuildPartyWindowManager);

			Scene("Battle", BuildBattle);
			Scene("QuestResult", BuildQuestResult);
			Scene("Menu_Lose", BuildLose);
			Scene("Adventure", BuildAdventure);
			Scene("Quest", BuildQuest);
			ResourcePrefab(LosePrefabs + "LoseTop", BuildLoseTop);
			ResourcePrefab(BattleUIPrefabs + "*", BuildBattleUIPanel);

			// The battle's data assets (ScriptableObjects and bundles no file holds).
			ResourceAsset<BattleBackGroundParamObj>("ResourcesData/BattleBackGround/*", BuildBattleBackGroundParam);
			BundleContents(BattleBackGroundBundles + "*", path => new[] { path.Substring(path.LastIndexOf('/') + 1) });
			ResourceAsset<AvatarEquipment>("ResourcesData/EnemyModel/*", BuildEnemyModel);
			BundleContents(EnemyModelBundles + "*", path => new[] { path.Substring(path.LastIndexOf('/') + 1) });
			ResourcePrefab(EnemyModelBundles + "*", BuildAvatarModel);
			ResourceAsset<WeaponKindParam>("ResourcesData/WeaponKindParam/*", BuildWeaponKind);
			ResourceAsset<EnemyKindParam>("ResourcesData/EnemyKindParam/*", BuildEnemyKind);
			ResourceAsset<MotionParam>("ResourcesData/MotionParam/*", BuildMotionParam);
			ResourceAsset<AttributeAttackEffects>("ScriptableObjects/Battle/Effect/AttributeAttackEffects", BuildAttributeAttackEffects);
			BundleContents(AttackParamBase.kASSET_PATH + "*", path => new[] { path.Substring(path.LastIndexOf('/') + 1) });
		}

		/// <summary>A menu background's picture (MenuBackGround.sprite_, which the scene file points at its child).</summary>
		private static void BackGroundSprite(MenuBackGround back_ground)
		{
			if (back_ground != null && back_ground.sprite_ == null)
			{
				back_ground.sprite_ = Built<AssetBundleSprite>(Obj("sprite", back_ground.gameObject));
			}
		}

		// ---- Menu_Mission: mission type, story, chapter and mission ----

		/// <summary>
		/// Menu_Mission (MissionMain): the boosts that the plates show and then the opened missions are fetched; coming
		/// back from a quest they lead straight to the chapter of the mission to play next ("SelectChapter"), else the
		/// mission id is cleared (MissionInit) and the mission type (main story, event, advent, speedrun), the story, the
		/// chapter and the mission are chosen; a mission goes on to the party (Menu_Party).
		/// </summary>
		private static void BuildMission()
		{
			GameObject root = RootObject("MissionMain", typeof(MissionMain));
			MissionMain main = root.GetComponent<MissionMain>();
			BackGroundSprite(Get<MenuBackGround>(main, "back_ground_"));
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("GetBoostList", MissionPrefabs + "MenuGetBoostListAPI"),
				MenuState("GetOpenedList", MissionPrefabs + "MenuGetOpenedListAPI"),
				MenuState("Init", MissionPrefabs + "MissionInit"),
				MenuState("SelectType", MissionPrefabs + "SelectMissionType"),
				MenuState("SelectStory", MissionPrefabs + "MissionSelectStory", MenuPrefabs + "BackButton"),
				MenuState("SelectMission", MissionPrefabs + "MissionSelectChapter"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("GetBoostList", "Success", "GetOpenedList"),
				On("GetBoostList", "Failure", null, "Home"),
				On("GetOpenedList", "Success", "Init"),
				On("Init", "MissionInit", "SelectType"),
				On("GetOpenedList", "SelectChapter", "SelectMission"),
				On("GetOpenedList", "Event", "SelectMission"),
				On("GetOpenedList", "Failure", null, "Home"),
				On("SelectType", "Mission", "SelectStory"),
				On("SelectType", "Event", "SelectStory"),
				On("SelectType", "Advent", "SelectStory"),
				On("SelectType", "Speedrun", null, "Menu_Speedrun_Top"),
				On("SelectType", "BackButton", null, "Home"),
				On("SelectStory", "SelectMission", "SelectMission"),
				On("SelectStory", "Event", "SelectMission"),
				On("SelectStory", "BackButton", "SelectType"),
				On("SelectMission", "SelectParty", null, "Menu_Party"),
				On("SelectMission", "BackButton", "SelectStory"),
			};
			MenuData(main.state_manager_.main_state_controller, "GetBoostList", states, transitions, "Home");
			Activate(root);
		}

		/// <summary>The mission type plates (main story, special event, advent, speedrun): banner, explanation, new
		/// mark, lock cover; a tap on a plate picks its type.</summary>
		private static void BuildSelectMissionType(GameObject prefab)
		{
			SelectMissionType select = prefab.GetComponent<SelectMissionType>();
			string[] names = { "MainMission", "EventMission", "AdventMission", "SpeedrunMission" };
			string[] functions = { "PushMainMission", "PushEventMission", "PushAdventMission", "PushSpeedrunMission" };
			AssetBundleSprite[] banners = new AssetBundleSprite[names.Length];
			List<SelectMissionType.MissionTypePlate> plates = new List<SelectMissionType.MissionTypePlate>();
			List<BoxCollider> colliders = new List<BoxCollider>();
			for (int i = 0; i < names.Length; i++)
			{
				GameObject plate = ButtonObj(names[i], prefab, functions[i], prefab);
				colliders.Add(plate.GetComponent<BoxCollider>());
				banners[i] = Built<AssetBundleSprite>(Obj("banner", plate));
				plates.Add(new SelectMissionType.MissionTypePlate
				{
					simple_explain = Built<LocalizeUILabel>(Obj("simple_explain", plate)),
					boost_label = Built<UILabel>(Obj("boost_label", plate)),
					alpha_animation = Built<MenuAlphaAnimationLabel>(Obj("alpha_animation", plate)),
					type = (SelectMissionType.PlateType)(i + 1),
					close_sprite = Obj("close_sprite", plate),
					status = new List<GameObject> { Obj("new", plate), Obj("status_1", plate), Obj("status_2", plate) },
				});
			}
			Set(select, "asset", banners);
			Set(select, "plate_list_", plates);
			Set(select, "plate_collider_", colliders);
			ButtonObj("BackButton", prefab, "PushBackKey", prefab);
		}

		/// <summary>The story list: a plate per opened story (main) or per event / advent, from the plate templates
		/// (a tap on a plate picks it; an advent plate's detail button opens its detail page), in a grid of a scroll
		/// view. Its state's back button (the menus' "BackButton") goes back to the mission types.</summary>
		private static void BuildMissionSelectStory(GameObject prefab)
		{
			MissionSelectStory story = prefab.GetComponent<MissionSelectStory>();
			Set(story, "story_plate_object_", StoryPlate("StoryPlate"));
			GameObject special = StoryPlate("SpecialPlate");
			Button(Get<GameObject>(special.GetComponent<MissionSelectPlate>(), "mission_detail_object_"), ButtonState.Normal, "PushAdventButton", special);
			Set(story, "special_plate_object_", special);
		}

		/// <summary>A story plate template (MissionSelectPlate): a tap calls its PushPlate; its time left lies in the time
		/// object that SetData shows for a deadline.</summary>
		private static GameObject StoryPlate(string name)
		{
			GameObject plate = Prefab<MissionSelectPlate>(name);
			Button(plate, ButtonState.Normal, "PushPlate");
			MissionSelectPlate select = plate.GetComponent<MissionSelectPlate>();
			Set(select, "status_back_", new List<GameObject> { Obj("clear", plate), Obj("new", plate), Obj("open", plate), Obj("complete", plate) });
			MoveUnder(Get<GameObject>(select, "time"), select, "menu_count_down_");
			Obj<UILabel>("expiration_label_", Get<MenuCountDown>(select, "menu_count_down_").gameObject);
			return plate;
		}

		/// <summary>The chapter and mission select (MissionSelectChapter): chapter plates and mission plates from
		/// their templates; a tap on a plate calls its OnPush.</summary>
		private static void BuildMissionSelectChapter(GameObject prefab)
		{
			MissionSelectChapter select = prefab.GetComponent<MissionSelectChapter>();
			GameObject chapter = Prefab<ChapterPlate>("ChapterPlate");
			Button(chapter, ButtonState.Normal, "OnPush");
			ChapterPlate chapter_plate = chapter.GetComponent<ChapterPlate>();
			Set(chapter_plate, "chapter_sprite_path_", new List<string> { "chapter_plate_off", "chapter_plate_on" });
			Set(chapter_plate, "event_sprite_path_", new List<string> { "event_plate_off", "event_plate_on" });
			Set(chapter_plate, "status_list_", new List<GameObject> { Obj("clear", chapter), Obj("new", chapter), Obj("open", chapter), Obj("complete", chapter) });
			Set(chapter_plate, "all_collider_", new List<BoxCollider> { chapter.GetComponent<BoxCollider>() });
			Set(select, "chapter_plate_object_", chapter);

			GameObject mission = Prefab<MissionPlate>("MissionPlate");
			Button(mission, ButtonState.Normal, "OnPush");
			MissionPlate mission_plate = mission.GetComponent<MissionPlate>();
			Set(mission_plate, "main_", null);
			Set(mission_plate, "state_prefab_list_", new List<GameObject> { Obj("clear", mission), Obj("open", mission), Obj("complete", mission) });
			Set(mission_plate, "sub_mission_sprite_path_", new[] { "sub_mission_off", "sub_mission_on" });
			Set(mission_plate, "all_collider_", new List<BoxCollider> { mission.GetComponent<BoxCollider>() });
			Set(mission_plate, "common_icon_", Prefab<MenuCommonIcon>("CommonIcon").transform);
			Set(select, "mission_plate_object_", mission);
			ButtonObj("BackButton", prefab, "PushBackKey", prefab);
		}

		// ---- Menu_Party: the party of a quest, arena fight or speedrun ----

		/// <summary>
		/// Menu_Party (PartyMain): the user's data and the party of the battle type (mission party, arena attack or
		/// defence party, speedrun teams) and the follow lists are fetched (MenuGetPartyAPI), then the party window
		/// (PartyWindowManager) shows the four slots; its start button sets the party and starts the quest, which
		/// leaves for the battle's scene. The stamina counter ("StaminaWindow") stays on the screen.
		/// </summary>
		private static void BuildParty()
		{
			GameObject root = RootObject("PartyMain", typeof(PartyMain));
			PartyMain main = root.GetComponent<PartyMain>();
			// The party window and the follow list find PartyMain on their state controller's object: the
			// controller sits on the root.
			MenuStateController party_controller = Add<MenuStateController>(root);
			party_controller.prefab_manager = main.prefab_manager_;
			Set(main.state_manager_, "main_state_controller_", party_controller);
			BackGroundSprite(main.menu_back_ground_);
			Transform[] anchors = Get<Transform[]>(main.prefab_manager_, "anchors_");
			Built<MenuStatusBar>(Obj("StaminaWindow", anchors[(int)Anchor.TopRight].gameObject));
			// The back button (MenuPartyBackButton): its ButtonObj sends PushBackButton to it.
			Common.UI.ButtonObj back = Built<Common.UI.ButtonObj>(main.back_button_.gameObject);
			back.function_name = "PushBackButton";
			back.gameObject.AddComponent<BoxCollider>();
			Set(main.back_button_, "button_", back);
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("GetParty", MenuPrefabs + "MenuGetPartyAPI"),
				MenuState("Party", PartyPrefabs + "PartyWindowManager"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("GetParty", "Success", "Party"),
				On("GetParty", "Failure", null, "Home"),
			};
			MenuData(main.state_manager_.main_state_controller, "GetParty", states, transitions, "Home");
			Activate(root);
		}

		/// <summary>The party window: four character windows, the memoria select popup, the follow (friend) window,
		/// the drop list, and the buttons (start with its stamina cost, mission info, auto, avatar).</summary>
		private static void BuildPartyWindowManager(GameObject prefab)
		{
			PartyWindowManager party = prefab.GetComponent<PartyWindowManager>();
			MenuPartyCharacterWindow character = PrefabOf<MenuPartyCharacterWindow>("CharacterWindow");
			Set(character, "weapon_icon_prefab_", EquipIconTemplate("WeaponIcon").transform);
			Set(party, "character_window_prefab_", character.transform);
			Set(party, "follow_window_prefab_", Prefab<MenuPartyFollowWindow>("FollowWindow").transform);
			// The follow window is spawned from its prefab (InitFollowPopup): no window in the prefab.
			Set(party, "follow_window_", null);
			Set(party, "select_popup_prefab_", IconWindowTemplate("IconWindow", false).transform);
			Set(party, "drop_window_prefab_", DropWindow().transform);
			// The rival's (and own party's) window of an arena fight: the arena's party window.
			Set(party, "detail_new_prefab_", ArenaDetailWindow());

			GameObject start = Obj("StartButton", prefab);
			CostButton cost = Built<CostButton>(start);
			start.AddComponent<BoxCollider>();
			Set(party, "cost_button_", cost);
			Set(party, "start_button_", ButtonObj("StartArenaDefence", prefab, "PushStartButton", prefab));
			Set(party, "mission_button_", ButtonObj("MissionButton", prefab, "PushMissionButton", prefab).transform);
			Set(party, "arena_button_", ButtonObj("ArenaButton", prefab, "PushArenaDetail", prefab).transform);
			ButtonObj("AutoButton", prefab, "PushAutoButton", prefab);
			ButtonObj("AvatarButton", prefab, "PushAvatarButton", prefab);
			SpeedrunPartyTabs(prefab, party);
			BuildPartyEdit(party);
		}

		/// <summary>A memoria icon (EquipIcon's) as a template outside the scene, for a field the game spawns
		/// copies of.</summary>
		private static MenuEquipIcon EquipIconTemplate(string name)
		{
			MenuEquipIcon icon = EquipIcon(name);
			icon.transform.SetParent(TemplateRoot, false);
			return icon;
		}

		// ---- Battle ----

		/// <summary>BattleUIControl's prefab path fields and the class of the panel each loads.</summary>
		private static readonly string[,] BattleUIPanels =
		{
			{ "skill_name_manager_path", "SkillNameManager" },
			{ "command_battle_menu_path", "CommandBattleMenuManager" },
			{ "anime_contrrol_path", "BattleAnimeControl" },
			{ "speed_control_path", "BattleSpeedControl" },
			{ "menu_control_path", "QuestMenu" },
			{ "damage_sprite_manager_path", "DamageSpriteManager" },
			{ "buff_name_sprite_manager_path", "BuffNameSpriteManager" },
			{ "overkill_sprite_manager_path", "OverkillSpriteManager" },
			{ "hit_sprite_manager_path", "HitSpriteManager" },
			{ "battle_log_manager_path", "BattleLogManager" },
			{ "kizuna_gauge_path", "KizunaGaugeController" },
			{ "kizuna_gauge_enemy_path", "KizunaGaugeControllerEnemy" },
			{ "order_icon_maanager_path", "BattleOrderIconManager" },
			{ "tresure_info_path", "BattlUITresureBoxInfo" },
			{ "wave_info_path", "BattlUIWaveInfo" },
			{ "friends_status_info_path", "BattleUIFriendsStatusInfo" },
			{ "unison_attack_line_path", "UnisonAttackLineController" },
			{ "nav_bar_path", "BattleNavBarController" },
			{ "skill_information_path", "BattleSkillInformation" },
			{ "chain_bonus_control_path", "BattleChainBonusController" },
			{ "hit_count_control_path", "BattlUIHitCountManager" },
			{ "passive_start_effect_path", "PassiveStartEffectController" },
			{ "commandbattle_playerselect_path", "CommandBattlePlayerSelect" },
		};

		/// <summary>
		/// Battle (BattleMain): the model root, the battle camera (MayaCamera), the state machine (BattleStateManager),
		/// the UI (BattleUIControl: its UI camera, the anchors in Anchor order and the panels it loads from Resources),
		/// the effects, the systems (damage, targets, time line, conditions...), the body and the debug system; every
		/// reference of theirs to one of these parts points at it, as the scene file has them.
		/// </summary>
		private static void BuildBattle()
		{
			GameObject root = Obj("BattleMain");
			BattleMain main = Add<BattleMain>(root);
			List<Component> parts = new List<Component> { main };
			BattleModelRoot model_root = Part<BattleModelRoot>(main, "model_root_", root);
			parts.Add(model_root);
			// The two sides face each other: the players' root and the enemies' root, each with the anchor the
			// characters are placed under.
			Transform[] model_roots = new Transform[2];
			Transform[] model_anchors = new Transform[2];
			for (int side = 0; side < 2; side++)
			{
				GameObject side_root = Obj(side == 0 ? "PlayerRoot" : "EnemyRoot", model_root.gameObject);
				side_root.transform.localPosition = new Vector3(0f, 0f, side == 0 ? -4f : 4f);
				side_root.transform.localEulerAngles = new Vector3(0f, side == 0 ? 0f : 180f, 0f);
				model_roots[side] = side_root.transform;
				model_anchors[side] = Obj(side == 0 ? "PlayerAnchor" : "EnemyAnchor", side_root).transform;
			}
			Set(model_root, "model_roots_", model_roots);
			Set(model_root, "model_anchors_", model_anchors);
			GameObject camera = Obj("MayaCamera", root);
			MayaCamera maya = Add<MayaCamera>(camera);
			// The camera the battle is seen through (and taps aimed with): the select shot, from behind the characters
			// the rig faces and over them.
			GameObject lens = Obj("lens", camera);
			lens.transform.localPosition = new Vector3(0f, 1.6f, 3f);
			lens.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			lens.tag = "MainCamera";
			Camera view = Add<Camera>(lens);
			Set(main, "maya_camera_", maya);
			// The camera's controller: a passive skill's camera (Passive_Skill_NN) plays through to its closing state.
			AnimatorGraph camera_graph = Add<AnimatorGraph>(Get<Animator>(maya, "animator").gameObject);
			for (int id = 0; id < 100; id++)
			{
				string skill = "Passive_Skill_" + id.ToString("D2");
				camera_graph.On(skill, skill + "_End", null, true, true);
			}
			parts.Add(maya);
			MapTouchSystemManager touch = Add<MapTouchSystemManager>(camera);
			Set(touch, "myCamera", view);
			touch.obj_mask = (1 << LayerMask.NameToLayer("Character")) | (1 << LayerMask.NameToLayer("Enemy"));
			parts.Add(Part<BattleStateManager>(main, "battle_state_", root));
			BattleUIControl ui = Part<BattleUIControl>(main, "ui_control_", root);
			parts.Add(ui);
			parts.Add(Part<BattleEffectControl>(main, "effect_control_", root));
			BattleSystemManager system = Part<BattleSystemManager>(main, "battle_system_manager_", root);
			parts.Add(system);
			parts.Add(Part<BattleDebugSystem>(main, "battle_debug_system_", root));
			Set(main, "body_", Obj("body", root));
			// The systems' own parts (damage, targets, time line, conditions, dialogs, skill camera, result).
			foreach (Transform child in system.transform)
			{
				foreach (Component c in child.GetComponents<Component>())
				{
					if (!(c is Transform) && !parts.Exists(p => p.GetType() == c.GetType())) parts.Add(c);
				}
			}

			// The UI: its camera and the anchors (BattleUIControl.GetAnchor indexes them by Anchor).
			GameObject ui_root = Obj("UI Root", ui.gameObject);
			Add<UIRoot>(ui_root);
			GameObject ui_camera = Obj("UICamera", ui_root);
			Camera camera_component = Add<Camera>(ui_camera);
			Add<UICamera>(ui_camera);
			Set(ui, "ui_camera_", camera_component);
			Transform[] anchors = new Transform[AnchorNames.Length];
			for (int i = 0; i < AnchorNames.Length; i++) anchors[i] = Obj(AnchorNames[i], ui_camera).transform;
			Set(ui, "anchors_", anchors);
			for (int i = 0; i < BattleUIPanels.GetLength(0); i++)
			{
				Set(ui, BattleUIPanels[i, 0], BattleUIPrefabs + BattleUIPanels[i, 1]);
			}

			// The prefabs the state machine spawns: the characters and their HP gauges.
			BattleStateManager state = main.battle_state;
			Set(touch, "control", Get<ViewController>(maya, "view_ctrl_"));
			// The target markers: an arrow per attribute advantage (advantageous, disadvantage, healing) and the circles.
			TargetMarkerManager markers = Add<TargetMarkerManager>(state.gameObject);
			Set(markers, "AdvantegeMarkers", new[] { Prefab<UIWidget>("AdvantageousArrow"), Prefab<UIWidget>("DisadvantageArrow"), Prefab<UIWidget>("HealingArrow") });
			Set(markers, "MarkerCircleActive", Prefab<UIWidget>("MarkerCircleActive"));
			Set(markers, "MarkerCircleDeactive", Prefab<UIWidget>("MarkerCircleDeactive"));
			// The target marker follows its target once set (hidden until then).
			FollowMarker follow = Get<FollowMarker>(markers, "target_marker_");
			Set(follow, "marker_tf_", Obj("marker", follow.gameObject).transform);
			follow.gameObject.SetActive(false);
			Set(maya, "mayacamera", view);
			Set(state, "characterControlPrefab", CharacterControlTemplate());
			Set(state, "PrefHPGauge", HPGaugeTemplate("HPGauge"));
			Set(state, "PrefHPGaugeBoss", HPGaugeTemplate("HPGaugeBoss"));
			Set(state, "gem_shop_prefab_", Prefab<UIWidget>("GemShop"));

			WireParts(root, parts);
			Activate(root);
		}

		/// <summary>A character's HP gauge (HPGaugeControl): its condition icons (a sprite with its turn or power label); its
		/// debug figures stay hidden, as the debug tools are off.</summary>
		private static HPGaugeControl HPGaugeTemplate(string name)
		{
			HPGaugeControl gauge = BattleTemplateOf<HPGaugeControl>(name);
			gauge.debug_param_label_.gameObject.SetActive(false);
			UISprite icon = BattleTemplateOf<UISprite>(name + "BuffIcon", typeof(BuffIconControl));
			BuffIconControl control = icon.GetComponent<BuffIconControl>();
			EngineHost.Build(() => control.turn_number_label_ = Add<UILabel>(Obj("turn_number_label_", icon.gameObject)));
			Set(gauge, "buff_icon_prefab_", icon);
			return gauge;
		}

		/// <summary>A battle character (CharacterControl): its collider for taps (a body collider, off while it is down),
		/// the model root, the target marker and arrow anchors, the living and dead bodies; its chosen skills start
		/// unset.</summary>
		private static GameObject CharacterControlTemplate()
		{
			GameObject go = BattleTemplate<CharacterControl>("CharacterControl", typeof(BoxCollider), typeof(CharacterControlCollider));
			CharacterControl control = go.GetComponent<CharacterControl>();
			control.colliders = new[] { go.GetComponent<CharacterControlCollider>() };
			Set(control, "body_box_collider", new List<BoxCollider> { go.GetComponent<BoxCollider>() });
			Set(control, "SelectSkill", null);
			Set(control, "SelectChageSkill", null);
			return go;
		}

		/// <summary>The battle scene's parts: a prefab's reference to one is set at run time (or the prefab looks it up), never
		/// a blank of its own.</summary>
		private static readonly Type[] BattleSceneParts =
		{
			typeof(BattleMain), typeof(BattleStateManager), typeof(BattleUIControl), typeof(MayaCamera), typeof(BattleSystemManager),
			typeof(BattleEffectControl), typeof(BattleModelRoot), typeof(BattleDebugSystem), typeof(CharacterControl),
			// The panels BattleUIControl loads (BattleUIPanels), each a scene part once loaded.
			typeof(SkillNameManager), typeof(CommandBattleMenuManager), typeof(BattleAnimeControl), typeof(BattleSpeedControl),
			typeof(QuestMenu), typeof(DamageSpriteManager), typeof(BuffNameSpriteManager), typeof(OverkillSpriteManager),
			typeof(HitSpriteManager), typeof(BattleLogManager), typeof(KizunaGaugeController), typeof(KizunaGaugeControllerEnemy),
			typeof(Battle.UI.BattleOrderIconManager), typeof(BattlUITresureBoxInfo), typeof(BattlUIWaveInfo),
			typeof(BattleUIFriendsStatusInfo), typeof(UnisonAttackLineController), typeof(BattleNavBarController),
			typeof(BattleSkillInformation), typeof(BattleChainBonusController), typeof(BattlUIHitCountManager),
			typeof(PassiveStartEffectController), typeof(CommandBattlePlayerSelect),
		};

		/// <summary>A battle prefab the game spawns copies of (Prefab&lt;T&gt;), with its references to the scene's parts
		/// unset.</summary>
		private static GameObject BattleTemplate<T>(string name, params Type[] more) where T : Component
		{
			GameObject go = Prefab<T>(name, more);
			StripParts(go, BattleSceneParts, go.GetComponent<T>());
			ChildTransforms(go.GetComponent<T>());
			return go;
		}

		private static T BattleTemplateOf<T>(string name, params Type[] more) where T : Component
		{
			return BattleTemplate<T>(name, more).GetComponent<T>();
		}

		/// <summary>A battle UI panel (Resources "Prefabs/Battle/UI/CLASS", which BattleUIControl loads): its references
		/// to the battle scene's parts stay unset (the panel reaches them through ui_control).</summary>
		private static void BuildBattleUIPanel(GameObject prefab)
		{
			Component panel = prefab.GetComponent<BattleUIBase>();
			StripParts(prefab, BattleSceneParts, panel);
			if (panel == null) return;
			switch (panel.GetType().Name)
			{
				case "BattleSkillInformation":
					Set(panel, "window_prefab_", SkillInformationWindowTemplate());
					break;
				case "DamageSpriteManager":
					Set(panel, "damagePrefab_", BattleTemplate<Battle.UI.BattlUIDamageLabel>("DamageLabel").transform);
					Set(panel, "CriticallabelPref", BattleTemplateOf<Battle.UI.BattlUIActionLabel>("CriticalLabel"));
					break;
				case "BuffNameSpriteManager":
					Set(panel, "buffname_label_prefab_", BattleTemplate<BattleUIBuffnameLabel>("BuffNameLabel").transform);
					Set(panel, "debuffname_label_prefab_", BattleTemplate<BattleUIBuffnameLabel>("DebuffNameLabel").transform);
					break;
				case "HitSpriteManager":
					Set(panel, "hit_sprite_label_prefab_", BattleTemplateOf<Battle.UI.BattlUIActionLabel>("HitLabel"));
					Set(panel, "hit_num_sprite_label_prefab_", BattleTemplateOf<Battle.UI.BattlUIActionLabel>("HitNumLabel"));
					break;
				case "BattleOrderIconManager":
				{
					// A tap on an icon (its button_, whose collider the command turns on) opens its character's window.
					Battle.UI.BattleOrderIcon icon = BattleTemplateOf<Battle.UI.BattleOrderIcon>("OrderIcon");
					Common.UI.ButtonObj button = Get<Common.UI.ButtonObj>(icon, "button_");
					button.function_name = "SkillInformationWindowOpen";
					button.target = icon.gameObject;
					Set(icon, "button_collider_", button.gameObject.AddComponent<BoxCollider>());
					Set(panel, "icon_prefab", icon.transform);
					// The chain bonus's fire flies from the icon to the chain bonus display (MoveToTransform).
					Set(panel, "friendship_fire_effect_pref", BattleTemplate<MoveToTransform>("FriendshipFireEffect").transform);
					break;
				}
				case "BattlUITresureBoxInfo":
				{
					Set(panel, "tresurebox_prefab_", BattleTemplate<UIWidget>("TreasureBox").transform);
					List<GameObject> bodies = new List<GameObject>();
					List<UILabel> labels = new List<UILabel>();
					List<GameObject> effects = new List<GameObject>();
					for (int i = 0; i < (int)BattlUITresureBoxInfo.BATTLE_UI_TREASURE.kMax; i++)
					{
						string name = ((BattlUITresureBoxInfo.BATTLE_UI_TREASURE)i).ToString().Substring(1).ToLowerInvariant();
						GameObject body = Obj(name, prefab);
						bodies.Add(body);
						labels.Add(Add<UILabel>(Obj("count", body)));
						effects.Add(Prefab<UIWidget>(name + "_effect"));
					}
					Set(panel, "treasure_item_body", bodies);
					Set(panel, "treasure_item_label", labels);
					Set(panel, "get_effect_prefab", effects);
					break;
				}
				case "BattleUIFriendsStatusInfo":
					Set(panel, "friends_status_info_prefab_", BattleTemplate<UIWidget>("FriendsStatusInfo").transform);
					break;
				case "BattleChainBonusController":
				{
					// A reel shows an item's picture by its bonus type (BattleChainBonusController.CHAIN_BONUS_TYPE, 0 to 6).
					BattleChainBonusItem item = BattleTemplateOf<BattleChainBonusItem>("ChainBonusItem", typeof(ScaleAnimation));
					List<Texture> pictures = new List<Texture>();
					foreach (BattleChainBonusController.CHAIN_BONUS_TYPE type in Enum.GetValues(typeof(BattleChainBonusController.CHAIN_BONUS_TYPE)))
					{
						pictures.Add(new Texture2D(2, 2) { name = "chain_bonus_" + type });
					}
					Set(item, "item_texture", pictures);
					Set(panel, "chain_bonus_item_prefab", item);
					Set(panel, "character_animation_prefag", BattleTemplate<Animator>("ChainBonusCharacter"));
					Set(panel, "ui_roulette_effect_prefab_", BattleTemplate<UIWidget>("RouletteEffect").transform);
					break;
				}
				case "BattleAnimeControl":
					Set(panel, "battle_start_anime_prefab_", BattleTemplate<Animator>("BattleStartAnime"));
					Set(panel, "battle_result_win_prefab_", BattleTemplate<Animator>("BattleResultWin"));
					Set(panel, "battle_result_lose_prefab_", BattleTemplate<Animator>("BattleResultLose"));
					break;
				case "KizunaGaugeController":
				case "KizunaGaugeControllerEnemy":
					// The chain point's icon, light and texts; the light text flies to the gauge (MoveToTransform).
					Set(panel, "ui_chain_icon_pref_", Prefab<UIWidget>("ChainIcon").transform);
					Set(panel, "ui_chain_light_pref_", Prefab<UIWidget>("ChainLight").transform);
					Set(panel, "ui_chain_text_pref_", Prefab<UIWidget>("ChainText").transform);
					Set(panel, "ui_chain_text_light_pref_", BattleTemplate<MoveToTransform>("ChainTextLight").transform);
					if (panel is KizunaGaugeController)
					{
						// The drive button, shown when the gauge is full; a tap starts the kizuna drive.
						KizunaDriveButton drive = Get<KizunaDriveButton>(panel, "kizuna_drive_button");
						drive.gameObject.name = "KizunaDriveButton";
						Set(drive, "col_", drive.gameObject.AddComponent<BoxCollider>());
						UIButtonMessage push = drive.gameObject.AddComponent<UIButtonMessage>();
						push.target = drive.gameObject;
						push.functionName = "Pushed";
						Set(drive, "fire_effect_", Prefab<UIWidget>("DriveFire"));
					}
					break;
				case "CommandBattleMenuManager":
					CommandMenu((CommandBattleMenuManager)panel);
					break;
				case "BattleSpeedControl":
				{
					Common.UI.ButtonObj auto = Get<Common.UI.ButtonObj>(panel, "auto_play_button_");
					auto.gameObject.name = "AutoButton";
					auto.gameObject.AddComponent<BoxCollider>();
					auto.function_name = "ChangeAutoPlay";
					auto.target = prefab;
					Common.UI.ButtonObj speed = Get<Common.UI.ButtonObj>(panel, "time_toggle");
					speed.gameObject.name = "SpeedButton";
					speed.gameObject.AddComponent<BoxCollider>();
					speed.function_name = "TimeScaleChange";
					Set(speed, "toggle_count_", 3);
					speed.target = prefab;
					break;
				}
				case "BattlUIHitCountManager":
					// The count shows with its body, which a reset hides.
					MoveUnder(Get<GameObject>(panel, "hit_count_body"), panel, "hit_count_label_");
					break;
				case "QuestMenu":
					QuestMenuButton((QuestMenu)panel);
					break;
			}
			ChildTransforms(panel);
		}

		/// <summary>A quest menu (the battle's, and the one the quest field's message layer keeps): its button
		/// ("MenuButton") opens the retire popup; yes gives the quest up, no goes back.</summary>
		private static void QuestMenuButton(QuestMenu panel)
		{
			Common.UI.ButtonObj menu = Get<Common.UI.ButtonObj>(panel, "menu_button_");
			menu.gameObject.name = "MenuButton";
			menu.gameObject.AddComponent<BoxCollider>();
			GameObject popup = BattleTemplate<RetirePopup>("RetirePopup");
			ButtonObj("RetireYesButton", popup, "PushOkButton", popup, ButtonState.Popup);
			ButtonObj("RetireNoButton", popup, "PushBackButton", popup, ButtonState.Popup);
			Set(panel, "retire_popup_prefab_", popup.transform);
		}

		/// <summary>The command menu (CommandBattleMenuManager): a looping vertical scroll of command buttons (the skills above
		/// the attack, which it opens centred: "Button(Clone)"; a tap on the centred one confirms it, on another centres and
		/// then confirms it), with the centring and the hovered (centred) button it reports.</summary>
		private static void CommandMenu(CommandBattleMenuManager menu)
		{
			GameObject body = menu.body_;
			GameObject view = Obj("ScrollView", body);
			UIPanel view_panel = Add<UIPanel>(view);
			EndlessScrollView scroll_view = Add<EndlessScrollView>(view);
			scroll_view.movement = UIScrollView.Movement.Vertical;
			GameObject content = Obj("Scroll", view);
			Common.UI.EndlessScroll scroll = Add<Common.UI.EndlessScroll>(content);
			scroll.itemSize = 120;
			UICenterOnChild center = Add<UICenterOnChild>(content);
			// The button template sits beside the list (not among the items the centring looks at).
			Common.UI.EndlessScrollElementController elements = Add<Common.UI.EndlessScrollElementController>(Obj("Elements", body));
			Set(elements, "scroll_", scroll);
			GameObject button = Obj("Button", elements.gameObject);
			CommandBattleButtonControl control = Built<CommandBattleButtonControl>(button);
			Set(control, "collider_", Add<BoxCollider>(button));
			UIButtonMessage message = Add<UIButtonMessage>(button);
			message.target = button;
			message.functionName = "OnTap";

			GameObject hovered = Obj("Hovered", body);
			GetHoveredObject hovered_object = Add<GetHoveredObject>(hovered);
			Set(hovered_object, "scroll_view", scroll_view);
			Set(hovered_object, "centor_on_child_", center);
			Set(hovered_object, "drag_max_pos_trs_", Obj("DragMax", body).transform);
			hovered_object.target_trs = content.transform;

			Set(menu, "scroll_element_ctrl_", elements);
			Set(menu, "endless_scroll_", scroll);
			Set(menu, "scrol_view_", scroll_view);
			Set(menu, "body_panel_", view_panel);
			Set(menu, "centor_on_child_", center);
			Set(menu, "hovered_obj_", hovered_object);
		}

		/// <summary>Each serialized Transform reference of c left unset (the engine's fill makes none) becomes a child
		/// named after the field (a body, an anchor), as in the prefab.</summary>
		private static void ChildTransforms(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (f.FieldType != typeof(Transform) || (!f.IsPublic && !System.Attribute.IsDefined(f, typeof(SerializeField)))) continue;
					if (System.Attribute.IsDefined(f, typeof(HideInInspector)) || (f.GetValue(c) as Transform) != null) continue;
					f.SetValue(c, Obj(f.Name, c.gameObject).transform);
				}
			}
		}

		/// <summary>Unsets every serialized reference under go that is typed as one of the types (the engine's blank for
		/// it goes away).</summary>
		private static void StripParts(GameObject go, Type[] types, Component keep = null)
		{
			foreach (Component component in go.GetComponentsInChildren<Component>(true))
			{
				if (component == null || component is Transform) continue;
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (!Array.Exists(types, type => f.FieldType == type)) continue;
						object value = f.GetValue(component);
						if (value != null && !ReferenceEquals(value, keep)) Set(component, f.Name, null);
					}
				}
			}
		}

		/// <summary>A part of a scene main: a child object (named after the field) carrying T, set on the field.</summary>
		private static T Part<T>(Component owner, string field, GameObject parent) where T : Component
		{
			T part = Add<T>(Obj(field.TrimEnd('_'), parent));
			Set(owner, field, part);
			return part;
		}

		/// <summary>Points every serialized reference under root that is typed as one of the parts (and holds another
		/// object, such as the engine's blank) at that part, as the scene file does.</summary>
		private static void WireParts(GameObject root, List<Component> parts)
		{
			foreach (Component component in root.GetComponentsInChildren<Component>(true))
			{
				if (component == null || component is Transform) continue;
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && !System.Attribute.IsDefined(f, typeof(SerializeField))) continue;
						if (System.Attribute.IsDefined(f, typeof(NonSerializedAttribute))) continue;
						Component part = parts.Find(p => p != component && f.FieldType.IsAssignableFrom(p.GetType()));
						if (part == null) continue;
						object value = f.GetValue(component);
						if (ReferenceEquals(value, part)) continue;
						if (value is UnityEngine.Object o && o != null && parts.Contains(o as Component)) continue;
						Set(component, f.Name, part);
					}
				}
			}
		}

		// ---- QuestResult ----

		/// <summary>
		/// QuestResult (QuestResultMain, QuestResultStateCtrl): the result is sent (questResultAPI) and the result panel
		/// (MissionResultCtrl with its ResultGetReward: rank, exp, stones, the drops' capsules; "SkipButton" skips the
		/// counting, "CloseButton" closes it), the no-death reward panel (MissionPayCtrl: "PayButton") and the retry panel
		/// are spawned under UICenter from their templates; then the mission select, or the lose screen after a defeat.
		/// </summary>
		private static void BuildQuestResult()
		{
			GameObject root = Obj("QuestResultMain");
			QuestResultMain main = Add<QuestResultMain>(root);
			QuestResultStateCtrl state = Add<QuestResultStateCtrl>(root);
			Set(state, "quest_result_main_", main);
			MissonResultScene scene = Add<MissonResultScene>(Obj("MissonResultScene", root));
			Set(scene, "quest_result_main_", main);
			Set(main, "misson_result_scene_", scene);
			GameObject ui_root = Obj("UI Root", root);
			Add<UIRoot>(ui_root);
			GameObject camera = Obj("UICamera", ui_root);
			Add<Camera>(camera);
			Add<UICamera>(camera);
			Set(main, "UICenter", Obj("UICenter", camera));
			Set(main, "result_bg", Obj("ResultBG", root));
			Set(main, "prefab_mission_result", MissionResultTemplate());
			Set(main, "prefab_mission_pay", MissionPayTemplate());
			Set(main, "prefab_mission_retry", MissionRetryTemplate());
			Activate(root);
		}

		/// <summary>The result panel: the reward list (ResultGetReward) with its icon, capsule and effect templates (a
		/// capsule and an effect per rarity), the skip and close buttons.</summary>
		private static GameObject MissionResultTemplate()
		{
			GameObject go = Prefab<MissionResultCtrl>("MissionResult");
			MissionResultCtrl ctrl = go.GetComponent<MissionResultCtrl>();
			ResultGetReward reward = Get<ResultGetReward>(ctrl, "result_get_reward_");
			RewardLists(reward);
			return go;
		}

		/// <summary>The reward list's templates and buttons and a symbol drop's windows (ResultGetReward, also the speedrun
		/// result's).</summary>
		public static void RewardLists(ResultGetReward reward)
		{
			List<GameObject> icons = new List<GameObject>();
			foreach (string kind in new[] { "ItemIcon", "WeaponIcon", "CostumeIcon" })
			{
				icons.Add(StrategyItemIconTemplate(kind));
			}
			Set(reward, "icon_prefab_list_", icons);
			List<GameObject> effects = new List<GameObject>();
			List<GameObject> capsules = new List<GameObject>();
			for (int rarity = 0; rarity <= 6; rarity++)
			{
				effects.Add(Prefab<UIWidget>("RewardEffect" + rarity));
				capsules.Add(Prefab<UIWidget>("Capsule" + rarity));
			}
			Set(reward, "effect_prefab_list_", effects);
			Set(reward, "capsule_prefab_list_", capsules);
			Set(reward, "rank_up_effect_prefab_", Prefab<ParticleCtrl>("RankUpEffect"));
			GameObject skip = Obj("SkipButton", reward.gameObject);
			Set(reward, "skip_colider_", Add<BoxCollider>(skip));
			// The result's buttons work whatever the button system's state (no screen of the result sets it).
			SpeedrunResultSkip result_skip = Add<SpeedrunResultSkip>(skip);
			result_skip.state_ = ButtonState.All;
			Set(reward, "result_skip_", result_skip);
			GameObject close = ButtonObj("CloseButton", reward.gameObject, "ResultGetRewardPush", reward.gameObject, ButtonState.All);
			Set(reward, "push_colider_", close.GetComponent<BoxCollider>());
			// Both take taps only when the reward list turns them on.
			skip.GetComponent<BoxCollider>().enabled = false;
			close.GetComponent<BoxCollider>().enabled = false;
			EmblemWindows(Get<ResultEmblemCtrl>(reward, "result_emblem_ctrl_"));
		}

		/// <summary>The windows of a symbol (emblem) drop (ResultEmblemCtrl), each shown while open: the leader's emblem
		/// beside the new one (ResultEmblemInfoCtrl: "EmblemEntryButton" puts the new one on, "EmblemCancelButton" keeps
		/// it), then a message (ResultEmblemMessageCtrl: "EmblemEnterButton" closes it). Both are made here, as the
		/// engine's fill does not reach their parts from the result.</summary>
		private static void EmblemWindows(ResultEmblemCtrl emblem)
		{
			ResultEmblemInfoCtrl info = Obj<ResultEmblemInfoCtrl>("EmblemInfo", emblem.gameObject);
			Set(emblem, "info_ctrl_", info);
			GameObject body = Get<GameObject>(info, "body_");
			MoveUnder(body, info, "mesage00_", "mesage01_", "mesage02_", "num_", "warning_");
			EmblemSide(Get<ResultEmblemInfoCtrl.EmblemInfo>(info, "emblem_before_"), Obj("before", body));
			EmblemSide(Get<ResultEmblemInfoCtrl.EmblemInfo>(info, "emblem_after_"), Obj("after", body));
			ButtonObj("EmblemEntryButton", body, "push_entry", info.gameObject, ButtonState.All);
			ButtonObj("EmblemCancelButton", body, "push_cancel", info.gameObject, ButtonState.All);
			ResultEmblemMessageCtrl message = Obj<ResultEmblemMessageCtrl>("EmblemMessage", emblem.gameObject);
			Set(emblem, "message_ctrl_", message);
			GameObject message_body = Get<GameObject>(message, "body_");
			MoveUnder(message_body, message, "message_");
			ButtonObj("EmblemEnterButton", message_body, "push_enter", message.gameObject, ButtonState.All);
			foreach (GameObject hidden in new[] { body, Get<GameObject>(info, "mask_"), message_body, Get<GameObject>(message, "mask_") })
			{
				hidden.SetActive(false);
			}
		}

		/// <summary>A side of the emblem window (ResultEmblemInfoCtrl.EmblemInfo) moved under parent (its panels, texts and
		/// sub-effect rows), with its symbol's icon.</summary>
		private static void EmblemSide(ResultEmblemInfoCtrl.EmblemInfo side, GameObject parent)
		{
			foreach (System.Reflection.FieldInfo f in typeof(ResultEmblemInfoCtrl.EmblemInfo).GetFields())
			{
				object part = f.GetValue(side);
				GameObject go = part as GameObject ?? (part is Component c ? c.gameObject : null);
				if (go != null) go.transform.SetParent(parent.transform, false);
			}
			// The symbol's icon has no rarity number (the window's rarity label shows it).
			MenuEquipIcon icon = EquipIcon("EmblemIcon");
			Set(icon, "rarity_number_sprite_", null);
			icon.transform.SetParent(side.icon_.transform, false);
			side.icon_data_.obj = icon.gameObject;
		}

		/// <summary>A reward slot (StrategyItemIcon): the item icon and the weapon and costume icons it spawns, its count.</summary>
		public static GameObject StrategyItemIconTemplate(string name)
		{
			GameObject go = Prefab<StrategyItemIcon>(name);
			StrategyItemIcon icon = go.GetComponent<StrategyItemIcon>();
			Set(icon, "common_icon_", Prefab<MenuCommonIcon>(name + "Common").transform);
			Set(icon, "weapon_icon_", EquipIconTemplate(name + "Weapon").transform);
			Set(icon, "costume_icon_", EquipIconTemplate(name + "Costume").transform);
			Set(icon, "parent_", Obj("parent", go).transform);
			return go;
		}

		/// <summary>The no-death reward panel: its reward icon template and the button that closes it.</summary>
		private static GameObject MissionPayTemplate()
		{
			GameObject go = Prefab<MissionPayCtrl>("MissionPay");
			MissionPayCtrl pay = go.GetComponent<MissionPayCtrl>();
			Set(pay, "icon_prefab_list_", new List<GameObject> { Prefab<MenuCommonIcon>("PayIcon") });
			BoxCollider button = ButtonObj("PayButton", go, "push", go, ButtonState.All).GetComponent<BoxCollider>();
			button.enabled = false;
			Set(pay, "button_colider_", button);
			return go;
		}

		/// <summary>The retry panel: retry and back-to-missions buttons.</summary>
		private static GameObject MissionRetryTemplate()
		{
			GameObject go = Prefab<MissionRetryCtrl>("MissionRetry");
			MissionRetryCtrl retry = go.GetComponent<MissionRetryCtrl>();
			Set(retry, "retry_colider_", ButtonObj("RetryButton", go, "push_retry", go, ButtonState.All).GetComponent<BoxCollider>());
			Set(retry, "mission_colider_", ButtonObj("MissionButton", go, "push_mission", go, ButtonState.All).GetComponent<BoxCollider>());
			Set(retry, "actives_usually", new List<GameObject>());
			Set(retry, "actives_tutorial", new List<GameObject>());
			return go;
		}

		// ---- Adventure ----

		/// <summary>
		/// Adventure (AdventureMain), a quest's story: the story's player (AdventureCtrl, AdventureLuaCtrl for Lua
		/// scripts), the background and the message layer; a tap on the message window ("MessageWindow") shows the
		/// whole line, the next goes on; "StorySkipButton" runs the story to its end.
		/// </summary>
		private static void BuildAdventure()
		{
			GameObject root = Obj("AdventureMain");
			AdventureMain main = Add<AdventureMain>(root);
			Set(main, "adventure_ctrl_", Add<AdventureCtrl>(root));
			Set(main, "adventure_lua_ctrl_", Add<AdventureLuaCtrl>(root));
			GameObject ui_root = Obj("UIMain", root);
			Add<UIRoot>(ui_root);
			Add<UICamera>(Obj("UICamera", ui_root)).gameObject.AddComponent<Camera>();
			MessageCtrl message = Add<MessageCtrl>(Obj("MessageCtrl", ui_root));
			MessageLayer(message);
			Set(main, "message_ctrl_", message);
			Set(main, "bg_ctrl_", Add<BgCtrl>(Obj("BgCtrl", root)));
			Activate(root);
		}

		/// <summary>
		/// Quest (QuestMain with QuestSceneCtrl and QuestStateCtrl; its other controllers are made for their fields): the
		/// quest's field between its battles. Its message layer shows the lines of a wave's field event (QuestEventCtrl
		/// through the scene's AdventureCtrl): "MessageWindow" reads on.
		/// </summary>
		private static void BuildQuest()
		{
			GameObject root = RootObject("QuestMain", typeof(QuestSceneCtrl), typeof(QuestMain), typeof(QuestStateCtrl));
			QuestMain main = root.GetComponent<QuestMain>();
			MessageLayer(Get<MessageCtrl>(main, "message_ctrl_"), true);
			Activate(root);
		}

		/// <summary>A story's message layer (MessageCtrl): the window (its body with the name and the text, the button that
		/// reads on), the skip and log buttons; its retire menu stays hidden unless keep_menu (then built as the battle's).</summary>
		public static void MessageLayer(MessageCtrl message, bool keep_menu = false)
		{
			MessageObj window = Get<MessageObj>(message, "message_obj_");
			Common.UI.ButtonObj read = Get<Common.UI.ButtonObj>(window, "button_obj_");
			read.gameObject.name = "MessageWindow";
			read.gameObject.AddComponent<BoxCollider>();
			GameObject body = Get<GameObject>(window, "body_");
			MoveUnder(body, window, "message_label_", "name_label_");
			Set(window, "name_plates_", new[] { Obj("name_plate_0", body) });
			Common.UI.ButtonObj skip = Get<Common.UI.ButtonObj>(message, "message_button_skip_");
			skip.gameObject.name = "StorySkipButton";
			skip.gameObject.AddComponent<BoxCollider>();
			Get<Common.UI.ButtonObj>(message, "message_button_log_").gameObject.name = "StoryLogButton";
			QuestMenu menu = Get<QuestMenu>(message, "menu_button_");
			if (keep_menu) QuestMenuButton(menu);
			else menu.gameObject.SetActive(false);
		}

		// ---- Menu_Lose ----

		/// <summary>
		/// Menu_Lose (LoseMain), after a lost or given-up quest, arena fight or speedrun: the lose screen (LoseTop) says
		/// what was lost and offers, by the scene the loss came from, a retry ("RetryButton": the same mission's party)
		/// and the missions ("MissionButton"), or the rivals / the speedrun ("CenterButton"), the gacha banner
		/// ("BannerButton") and Home ("HomeButton").
		/// </summary>
		private static void BuildLose()
		{
			GameObject root = RootObject("LoseMain", typeof(LoseMain));
			LoseMain main = root.GetComponent<LoseMain>();
			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("Top", LosePrefabs + "LoseTop"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("Top", "Retry", null, "Menu_Party"),
				On("Top", "Mission", null, "Menu_Mission"),
				On("Top", "Pvp", null, "Menu_Arena"),
				On("Top", "Speedrun", null, "Menu_Speedrun_Top"),
				On("Top", "Gacha", null, "Menu_Gacha"),
				On("Top", "Home", null, "Home"),
			};
			MenuData(main.state_manager_.main_state_controller, "Top", states, transitions, "Home");
			Activate(root);
		}

		/// <summary>The lose screen (LoseTop on a menu screen it reports through): title, stamina, the gacha banner, the
		/// mission buttons (set of three) and the centre button (set of two), Home.</summary>
		private static void BuildLoseTop(GameObject prefab)
		{
			LoseTop top = prefab.GetComponent<LoseTop>();
			MenuPrefabBase screen = prefab.GetComponent<MenuPrefabBase>() ?? Add<MenuPrefabBase>(prefab);
			Set(top, "menu_base_", screen);
			GameObject set3 = Get<GameObject>(top, "button_set3_obj_");
			GameObject set2 = Get<GameObject>(top, "button_set2_obj_");
			ButtonObj("RetryButton", set3, "PushLeft", prefab, ButtonState.All);
			ButtonObj("MissionButton", set3, "PushRight", prefab, ButtonState.All);
			ButtonObj("CenterButton", set2, "PushCenter", prefab, ButtonState.All);
			ButtonObj("BannerButton", prefab, "PushBannerSide", prefab, ButtonState.All);
			ButtonObj("HomeButton", prefab, "PushHome", prefab, ButtonState.All);
		}

		// ---- the battle's data ----

		/// <summary>The battle data of the GameSystem prefab: the kizuna gauges, one per force (PLAYER_PARTY_NUM).</summary>
		private static void BuildGameSystemBattle(GameObject prefab)
		{
			BattleDataSystem battle = prefab.GetComponentInChildren<BattleDataSystem>(true);
			if (battle == null) return;
			BattleDataSystem.KizunaGaugeParam[] gauges = new BattleDataSystem.KizunaGaugeParam[Enum.GetValues(typeof(PLAYER_PARTY_NUM)).Length];
			for (int i = 0; i < gauges.Length; i++) gauges[i] = new BattleDataSystem.KizunaGaugeParam();
			Set(battle, "kizuna_gauge_", gauges);
			// The motion of the support (sub) skills, whose numbers come from the master data: a hit and a buff entry (its
			// heal and conditions).
			MotionParam sub_skill = Get<MotionParam>(battle, "sub_skill_default_") ?? ScriptableObject.CreateInstance<MotionParam>();
			sub_skill.name = "sub_skill_default";
			BuildMotionParam(sub_skill, "sub_skill_default");
			sub_skill.attackEffect.BuffDatas.Add(new BuffData { DelayTime = 0.3f });
			Set(battle, "sub_skill_default_", sub_skill);
			// The battle voice table: a row per voice type (BattleVoiceManager.SOUNDTYPE, none excluded), no line recorded.
			ResourcesDataSystem resources = prefab.GetComponentInChildren<ResourcesDataSystem>(true);
			List<SoundIdList> voices = new List<SoundIdList>();
			for (int i = 1; i < (int)BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NUM_MAX; i++) voices.Add(new SoundIdList());
			if (resources != null) Set(resources, "battle_voice_list_", voices);
			// The quest's screen-covering effects (quest end, failure, floor): each a FadeEffect.
			FadeEffectCtrl fades = prefab.GetComponentInChildren<FadeEffectCtrl>(true);
			if (fades != null)
			{
				Set(fades, "fade_effect_prefab_", Prefab<FadeEffect>("FadeEffect"));
				Set(fades, "failure_effect_prefab_", Prefab<FadeEffect>("FailureEffect"));
				Set(fades, "floor_effect_prefab_", Prefab<FadeEffect>("FloorEffect"));
			}
		}

		/// <summary>A battle floor's background (Resources "ResourcesData/BattleBackGround/ID", ID the floor's bg_id): the
		/// model "bg_battle_ID" of the bundle of that name, at the origin.</summary>
		private static void BuildBattleBackGroundParam(BattleBackGroundParamObj obj, string path)
		{
			if (obj.param_ == null) obj.param_ = ScriptableObject.CreateInstance<BattleBackGroundParam>();
			BattleBackGroundParam param = obj.param_;
			if (!string.IsNullOrEmpty(param.battle_map_asset_pass)) return;
			string id = path.Substring(path.LastIndexOf('/') + 1);
			param.name = "bg_battle_" + id;
			param.battle_map_asset_pass = "bg_battle_" + id;
			param.battle_map_name = "bg_battle_" + id;
			param.random_location = new[] { new BattleBackGroundParam.Location() };
		}

		/// <summary>An enemy's model (Resources "ResourcesData/EnemyModel/ID", ID the enemy's model id): one model object,
		/// "enemy_ID", in the enemy bundle of that name.</summary>
		private static void BuildEnemyModel(AvatarEquipment model, string path)
		{
			if (model.setObjectList.Count > 0) return;
			string id = path.Substring(path.LastIndexOf('/') + 1);
			model.avatar_kind = AvatarKind.Enemy;
			model.pass = "enemy_" + id;
			model.enemy_model_name = id;
			model.setObjectList.Add(new SetObject { object_name = model.pass });
		}

		/// <summary>A weapon kind (Resources "ResourcesData/WeaponKindParam/N"): its animator bundle and the basic attack of
		/// an arena rival, who fights as a human enemy with it (BattleResourcesLoadState: skill 81000001 + 10000 N), a
		/// MotionParam asset.</summary>
		private static void BuildWeaponKind(WeaponKindParam kind, string path)
		{
			AnimatorName(kind, "battle_weapon_", path);
			int n;
			if (!int.TryParse(path.Substring(path.LastIndexOf('/') + 1), out n)) return;
			int attack_id = 81000001 + 10000 * n;
			if (kind.GetMotionParam(attack_id) != null) return;
			MotionParam motion = Resources.Load<MotionParam>("ResourcesData/MotionParam/" + attack_id);
			if (motion == null) return;
			motion.instance_id = attack_id;
			kind.skill_list_.Add(motion);
		}

		/// <summary>An enemy kind (Resources "ResourcesData/EnemyKindParam/N", N the kind an enemy's model id names:
		/// (id / 100) % 100): its animator bundle and its basic attack's motion (skill 80000001 + 3000000 + 1000 N, the
		/// id BattleResourcesLoadState gives an enemy that is not a human model), a MotionParam asset.</summary>
		private static void BuildEnemyKind(EnemyKindParam kind, string path)
		{
			AnimatorName(kind, "battle_enemy_", path);
			int n = int.Parse(path.Substring(path.LastIndexOf('/') + 1));
			int attack_id = 80000001 + 3000000 + 1000 * n;
			if (kind.GetMotionParam(attack_id) != null) return;
			MotionParam motion = Resources.Load<MotionParam>("ResourcesData/MotionParam/" + attack_id);
			motion.instance_id = attack_id;
			kind.skill_list_.Add(motion);
		}

		/// <summary>A skill's motion (Resources "ResourcesData/MotionParam/ID"): what its skill does a third of a second
		/// into the motion, one hit for an attack, a buff entry (its heal and conditions) for a support skill or an
		/// attack with conditions; no effect or sound of its own (the skill's numbers come from the master data,
		/// attack_data).</summary>
		private static void BuildMotionParam(MotionParam motion, string path)
		{
			if (motion.attackEffect == null) motion.attackEffect = new AttackEffect();
			if (motion.attackEffect.Effects == null) motion.attackEffect.Effects = new List<AttackEffectData>();
			if (motion.attackEffect.BuffDatas == null) motion.attackEffect.BuffDatas = new List<BuffData>();
			if (motion.attackEffect.DamageDatas == null) motion.attackEffect.DamageDatas = new List<DamageData>();
			if (motion.SoundEffectDatas == null) motion.SoundEffectDatas = new List<SoundEffectData>();
			if (motion.VoiceDatas == null) motion.VoiceDatas = new List<VoicesData>();
			// A motion carries its skill's data (the battle sets it again from the master data for most skills;
			// the kizuna attacks use the asset's own): the skill of the master data of its id.
			int id;
			if ((motion.attack_data == null || motion.attack_data.skill_id == 0) && int.TryParse(path.Substring(path.LastIndexOf('/') + 1), out id)
				&& GameSystem.instance != null)
			{
				MotionAttackData data = GameSystem.instance.data_system.dictionary_data_system.GetMotionAttackData(id);
				if (data != null) motion.attack_data = data.Clone();
			}
			bool support = motion.attack_data != null && motion.attack_data.skillKind == SkillKind.Efficacy;
			if (!support && motion.attackEffect.DamageDatas.Count == 0) motion.attackEffect.DamageDatas.Add(new DamageData { DelayTime = 0.3f });
			if ((support || (motion.attack_data != null && motion.attack_data.conditionParam.Count > 0)) && motion.attackEffect.BuffDatas.Count == 0)
				motion.attackEffect.BuffDatas.Add(new BuffData { DelayTime = 0.3f });
		}

		/// <summary>The hit effects by attribute: each a (blank) effect that turns to the camera (BillboardEffect, which
		/// BattleEffectControl points at the camera on every hit).</summary>
		private static void BuildAttributeAttackEffects(AttributeAttackEffects effects, string path)
		{
			foreach (AttributeEffect effect in new[] { effects.HitEffects, effects.FireEffects, effects.WaterEffects, effects.WindEffects,
				effects.ShineEffects, effects.DarkEffects })
			{
				if (effect == null) continue;
				foreach (GameObject go in new[] { effect.GoodEffect, effect.NormalEffect, effect.BadEffect })
				{
					if (go != null && go.GetComponent<BillboardEffect>() == null) EngineHost.Build(() => go.AddComponent<BillboardEffect>());
				}
			}
		}

		/// <summary>A weapon or enemy kind's animator bundle (AssetBundle/BattleAnimator/PREFIX + kind).</summary>
		private static void AnimatorName(AttackParamBase kind, string prefix, string path)
		{
			if (string.IsNullOrEmpty(kind.animator_asset_name_))
			{
				kind.animator_asset_name_ = prefix + path.Substring(path.LastIndexOf('/') + 1);
			}
		}
	}
}
