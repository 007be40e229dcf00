// The host's stand-in (the player that Unity's runtime would be): the arena's scenes (Menu_Arena, ArenaLoad, ArenaResult, BossArenaResult), their Resources prefabs and the arena's part of the battle's data.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The arena's menu prefabs (Resources), each named after the screen its state shows.</summary>
		public const string ArenaPrefabs = "Prefabs/Arena/";

		[SceneGroup(110)]
		private static void RegisterArena()
		{
			Scene("Menu_Arena", BuildArena);
			Scene("ArenaLoad", BuildArenaLoad);
			Scene("ArenaResult", BuildArenaResult);
			Scene("BossArenaResult", BuildBossArenaResult);

			ArenaScreen("ArenaInit", go => Set(go.GetComponent<ArenaInit>(), "menu_base_", Screen(go)));
			ArenaScreen("ArenaFromOtherScene", go => Set(go.GetComponent<ArenaFromOtherScene>(), "menu_base_", Screen(go)));
			ArenaScreen("NameBoard", BuildArenaNameBoard);
			ArenaScreen("ArenaTop", BuildArenaTop);
			ArenaScreen("ArenaPvp", BuildArenaPvp);
			ArenaScreen("ArenaApShortageWindow", go => Set(go.GetComponent<ArenaApShortageWindow>(), "menu_base_", Screen(go)));
			ArenaScreen("ArenaReloadConfirm", go => BuildArenaReloadConfirm(go, "arena_reload_rapid"));
			ArenaScreen("ArenaReloadBuffConfirm", go => BuildArenaReloadConfirm(go, "arena_reload_buff"));
			ArenaScreen("ArenaComboWindow", BuildArenaComboWindow);
			ArenaScreen("ArenaBoss", BuildArenaBoss);
			ArenaScreen("ArenaRecord", BuildArenaRecord);
			ArenaScreen("ArenaResult", BuildArenaRecordResult);
			ArenaScreen("ArenaRanking", BuildArenaRanking);
			ArenaScreen("ArenaRankingPopup", BuildArenaRankingPopup);
			ArenaScreen("ArenaReward", BuildArenaReward);

			// A passive action's motion (Resources "ResourcesData/PassiveActionSkillMotionParam/N", N its motion id): the
			// passive it plays (the master's passive whose production is N), whose name the battle shows ("passive_name_ID").
			ResourceAsset<PassiveActionSkillMotionParam>("ResourcesData/PassiveActionSkillMotionParam/*", (motion, path) =>
			{
				int n;
				if (motion.skill_id != 0 || !int.TryParse(path.Substring(path.LastIndexOf('/') + 1), out n)) return;
				DictionaryDataPassiveActionSkillAttack table = Object.FindObjectOfType<DictionaryDataPassiveActionSkillAttack>();
				PassiveActionMotionAttackData data = table == null ? null : table.param.list_.Find(d => d.motion_id == n);
				if (data != null) motion.skill_id = data.skill_id;
			});
		}

		// ---- Menu_Arena ----

		/// <summary>
		/// Menu_Arena: ArenaMain (the menu main, its navigator figure and loading fade) and the arena's
		/// state table: Init (the figure), FromOtherScene (back from the party screen or a fight: the screen
		/// left), then each screen behind the server call that fills it (Top, Pvp, Boss, Defense, Record,
		/// Ranking, Reward), with the name board kept across them.
		/// </summary>
		private static void BuildArena()
		{
			MenuStateController controller;
			ArenaMain main = MenuRoot<ArenaMain>("ArenaMain", out controller);
			Set(main, "figure_prefab_", PrefabOf<FigureCtrl>("ArenaFigure").transform);

			List<MenuStateController.StateData> states = new List<MenuStateController.StateData>
			{
				MenuState("Init", ArenaPrefabs + "ArenaInit"),
				MenuState("FromOtherScene", ArenaPrefabs + "ArenaFromOtherScene"),
				ArenaState("Top", "ArenaGetTopInfoConnect"),
				ArenaState("TopMain", "ArenaTop"),
				// PvP: the top info (score, streak), the rivals, then the list.
				ArenaState("Pvp", "ArenaGetTopInfoConnect"),
				ArenaState("PvpList", "ArenaGetMatchingListConnect"),
				ArenaState("PvpMain", "ArenaPvp"),
				ArenaState("PvpReload", "ArenaPvp", "ArenaSetMatchingListConnect"),
				ArenaState("PvpReloadRapid", "ArenaPvp", "ArenaReloadConfirm"),
				ArenaState("PvpReloadBuff", "ArenaPvp", "ArenaReloadBuffConfirm"),
				ArenaState("PvpCombo", "ArenaPvp", "ArenaComboWindow"),
				ArenaState("PvpShortage", "ArenaPvp", "ArenaApShortageWindow"),
				// Bosses.
				ArenaState("Boss", "ArenaGetTopInfoConnect"),
				ArenaState("BossList", "ArenaGetBossListConnect"),
				ArenaState("BossMain", "ArenaBoss"),
				ArenaState("BossShortage", "ArenaBoss", "ArenaApShortageWindow"),
				// Defence records (revenge).
				ArenaState("Defense", "ArenaGetDefenseRecordListConnect"),
				ArenaState("DefenseMain", "ArenaRecord"),
				// The player's record (this season, the last, the best).
				ArenaState("Record", "ArenaGetRankingRecordConnect"),
				ArenaState("RecordMain", "ArenaResult"),
				ArenaState("Ranking", "ArenaGetRankingListConnect"),
				ArenaState("RankingMain", "ArenaRanking"),
				ArenaState("RankingSearch", "ArenaRanking", "ArenaRankingPopup"),
				ArenaState("Reward", "ArenaGetRewardInfoConnect"),
				ArenaState("RewardMain", "ArenaReward"),
			};
			List<MenuStateController.Transition> transitions = new List<MenuStateController.Transition>
			{
				On("Init", "Next", "FromOtherScene"),
				On("Top", "Success", "TopMain"),
				On("TopMain", "BackButton", null, "Home"),
				On("TopMain", "AttackParty", null, "Menu_Party"),
				On("TopMain", "DefenseParty", null, "Menu_Party"),
				On("Pvp", "Success", "PvpList"),
				On("PvpList", "Success", "PvpMain"),
				On("PvpMain", "Enemy", null, "Menu_Party"),
				On("PvpMain", "Reload", "PvpReload"),
				On("PvpMain", "ReloadRapid", "PvpReloadRapid"),
				On("PvpMain", "ReloadBuff", "PvpReloadBuff"),
				On("PvpMain", "Combo", "PvpCombo"),
				On("PvpMain", "Shortage", "PvpShortage"),
				On("PvpMain", "BackButton", "Top"),
				On("PvpReload", "Success", "PvpMain"),
				On("PvpReload", "Failed", "PvpMain"),
				On("PvpReloadRapid", "OK", "PvpReload"),
				On("PvpReloadRapid", "Back", "PvpMain"),
				On("PvpReloadRapid", "Shortage", null, "Menu_Shop"),
				On("PvpReloadBuff", "OK", "PvpReload"),
				On("PvpReloadBuff", "Back", "PvpMain"),
				On("PvpReloadBuff", "Shortage", null, "Menu_Shop"),
				On("PvpCombo", "Back", "PvpMain"),
				On("PvpShortage", "OK", null, "Menu_Shop"),
				On("PvpShortage", "Shop", null, "Menu_Shop"),
				On("PvpShortage", "Back", "PvpMain"),
				On("Boss", "Success", "BossList"),
				On("BossList", "Success", "BossMain"),
				On("BossMain", "Boss", null, "Menu_Party"),
				On("BossMain", "Shortage", "BossShortage"),
				On("BossMain", "BackButton", "Top"),
				On("BossShortage", "OK", null, "Menu_Shop"),
				On("BossShortage", "Shop", null, "Menu_Shop"),
				On("BossShortage", "Back", "BossMain"),
				On("Defense", "Success", "DefenseMain"),
				On("DefenseMain", "Enemy", null, "Menu_Party"),
				On("DefenseMain", "BackButton", "Top"),
				On("Record", "Success", "RecordMain"),
				On("RecordMain", "BackButton", "TopMain"),
				On("Ranking", "Success", "RankingMain"),
				On("RankingMain", "Search", "RankingSearch"),
				On("RankingMain", "BackButton", "TopMain"),
				On("RankingSearch", "Back", "RankingMain"),
				On("Reward", "Success", "RewardMain"),
				On("RewardMain", "BackButton", "TopMain"),
				// A failed call (its error popup has been shown) leaves the arena.
				On(null, "Failed", null, "Home"),
			};
			MenuData(controller, "Init", states, transitions, "Home");
			Activate(main.gameObject);
		}

		/// <summary>A state of the arena: the name board and the given arena screens, kept across the arena's states.</summary>
		private static MenuStateController.StateData ArenaState(string name, params string[] screens)
		{
			string[] paths = new string[screens.Length + 1];
			paths[0] = ArenaPrefabs + "NameBoard";
			for (int i = 0; i < screens.Length; i++) paths[i + 1] = ArenaPrefabs + screens[i];
			// An overlay: the screens it shares with the next state stay up (a popup over a list).
			MenuStateController.StateData state = MenuState(name, paths);
			state.overlay_ = true;
			return state;
		}

		/// <summary>Registers the builder of an arena screen prefab (Resources "Prefabs/Arena/NAME").</summary>
		private static void ArenaScreen(string name, System.Action<GameObject> build)
		{
			ResourcePrefab(ArenaPrefabs + name, go => EngineHost.Build(() => build(go)));
		}

		/// <summary>The screen's MenuPrefabBase on the prefab's root (the one the state controller talks to).</summary>
		private static MenuPrefabBase Screen(GameObject go)
		{
			return go.GetComponent<MenuPrefabBase>() ?? go.AddComponent<MenuPrefabBase>();
		}

		/// <summary>The name board (MenuNameBoard): the screen's title.</summary>
		private static void BuildArenaNameBoard(GameObject go)
		{
			MenuNameBoard board = go.GetComponent<MenuNameBoard>() ?? go.AddComponent<MenuNameBoard>();
			Screen(go);
			// Its back button is the back key: the screen on top (or the menu) goes back.
			Common.UI.ButtonObj back = Get<Common.UI.ButtonObj>(board, "back_button_");
			if (back != null)
			{
				if (back.GetComponent<BoxCollider>() == null) back.gameObject.AddComponent<BoxCollider>();
				back.function_name = "OnBackKeyEvent";
				back.target = GameSystem.instance.button_system.back_key.gameObject;
			}
		}

		/// <summary>The common icon of a master id (MenuCommonIcon), a template shared by the arena's plates.</summary>
		private static Transform ArenaIcon()
		{
			if (s_ArenaIcon == null) s_ArenaIcon = PrefabOf<MenuCommonIcon>("ArenaCommonIcon").transform;
			return s_ArenaIcon;
		}
		private static Transform s_ArenaIcon;

		/// <summary>The status panel (ArenaTopStatus) the screens spawn at their top.</summary>
		private static Transform ArenaStatus()
		{
			if (s_ArenaStatus == null) s_ArenaStatus = PrefabOf<ArenaTopStatus>("ArenaTopStatus").transform;
			return s_ArenaStatus;
		}
		private static Transform s_ArenaStatus;

		/// <summary>The rival's party window (ArenaPvpNewDetailWindow) with its member plates and the
		/// character window a member opens (the memoria screen's costume and weapon windows); its close
		/// button goes back.</summary>
		private static Transform ArenaDetailWindow()
		{
			if (s_ArenaDetailWindow != null) return s_ArenaDetailWindow;
			// It waits for its MenuScaleAnimation to close.
			ArenaPvpNewDetailWindow window = PrefabOf<ArenaPvpNewDetailWindow>("ArenaPvpNewDetailWindow", typeof(MenuScaleAnimation));
			MenuScaleAnimation scale = window.GetComponent<MenuScaleAnimation>();
			scale.playSpeed = 5.0f;
			scale.reverseSpeed = 5.0f;
			ArenaPvpNewDetailSoloPlate plate = PrefabOf<ArenaPvpNewDetailSoloPlate>("ArenaPvpNewDetailSoloPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			UILabel[] status = new UILabel[6];
			string[] names = { "hp_text_", "atk_text_", "def_text_", "spd_text_", "cri_per_text_", "cri_pow_text_" };
			for (int i = 0; i < status.Length; i++) status[i] = Obj<UILabel>(names[i], plate.gameObject);
			Set(plate, "status_text_", status);
			ButtonObj("detail_button_", plate.gameObject, "PushDetail", plate.gameObject, ButtonState.Popup);
			Set(window, "party_prefab_", plate.transform);
			Set(window, "character_window_prefab_", CharacterWindowTemplate("CharacterWindow").gameObject);
			ButtonObj("close_button_", window.gameObject, "PushBackButton", window.gameObject, ButtonState.Popup);
			s_ArenaDetailWindow = window.transform;
			return s_ArenaDetailWindow;
		}
		private static Transform s_ArenaDetailWindow;

		/// <summary>The top: status, battle points and the buttons to the arena's screens and the parties.</summary>
		private static void BuildArenaTop(GameObject go)
		{
			ArenaTop top = go.GetComponent<ArenaTop>();
			Set(top, "menu_base_", Screen(go));
			foreach (string menu in new[] { "Pvp", "Boss", "Defense", "Ranking", "Record", "Reward" })
			{
				ButtonObj(menu, go, "PushMenu", go);
			}
			ButtonObj("AttackParty", go, "PushAttackParty", go);
			ButtonObj("DefenseParty", go, "PushDefenseParty", go);
		}

		/// <summary>PvP: the score and streak, the rivals' list (plates with a challenge and a detail
		/// button), the search again and streak buttons.</summary>
		private static void BuildArenaPvp(GameObject go)
		{
			ArenaPvp pvp = go.GetComponent<ArenaPvp>();
			Set(pvp, "menu_base_", Screen(go));
			Set(pvp, "arena_status_prefab_", ArenaStatus());
			Set(pvp, "detail_new_prefab_", ArenaDetailWindow());
			Set(pvp, "spawn_connect_prefab_", PrefabOf<ArenaGetRivalInfoConnect>("ArenaGetRivalInfoConnect").transform);

			ArenaPvpEnemyList list = Obj<ArenaPvpEnemyList>("enemy_list", go);
			Set(pvp, "enemy_list", list);
			Set(list, "scroll_list_", Obj<ScrollList>("scroll_list_", list.gameObject));
			ArenaPvpEnemyPlate plate = PrefabOf<ArenaPvpEnemyPlate>("ArenaPvpEnemyPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			GameObject challenge = Get<GameObject>(plate, "button_obj_");
			Button(challenge, ButtonState.Normal, "PushButton", plate.gameObject);
			Set(plate, "button_col_", challenge.GetComponent<BoxCollider>());
			ButtonObj("detail_button_", plate.gameObject, "PushDetail", plate.gameObject);
			Set(list, "prefab_", plate.transform);

			ButtonObj("reload_button_", go, "PushReload", go);
			ButtonObj("combo_button_", go, "PushComboDetail", go);
		}

		private static void BuildArenaReloadConfirm(GameObject go, string text_key)
		{
			ArenaReloadConfirm confirm = go.GetComponent<ArenaReloadConfirm>() ?? go.AddComponent<ArenaReloadConfirm>();
			Set(confirm, "menu_base_", Screen(go));
			Set(confirm, "text_key_", text_key);
		}

		private static void BuildArenaComboWindow(GameObject go)
		{
			ArenaComboWindow window = go.GetComponent<ArenaComboWindow>();
			Set(window, "menu_base_", Screen(go));
			Set(window, "ui_scroll_view_", Obj<UIScrollView>("ui_scroll_view_", go));
			Set(window, "grid_", Obj<UIGrid>("grid_", Get<UIScrollView>(window, "ui_scroll_view_").gameObject));
			Set(window, "scroll_list_", Obj<ScrollList>("scroll_list_", Get<UIGrid>(window, "grid_").gameObject));
			ButtonObj("close_button_", go, "PushBackButton", go, ButtonState.Popup);
		}

		/// <summary>Bosses: the list (plates with a challenge button, greyed while locked or beaten).</summary>
		private static void BuildArenaBoss(GameObject go)
		{
			ArenaBoss boss = go.GetComponent<ArenaBoss>();
			Set(boss, "menu_base_", Screen(go));
			Set(boss, "arena_status_prefab_", ArenaStatus());
			ArenaBossList list = Obj<ArenaBossList>("boss_list", go);
			Set(list, "scroll_list_", Obj<ScrollList>("scroll_list_", list.gameObject));
			ArenaBossPlate plate = PrefabOf<ArenaBossPlate>("ArenaBossPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			GameObject challenge = Get<GameObject>(plate, "button_obj_");
			Button(challenge, ButtonState.Normal, "PushButton", plate.gameObject);
			Set(plate, "button_col_", challenge.GetComponent<BoxCollider>());
			// The unlock help shows with the lock (SetLock fills it for every plate).
			MoveUnder(Get<GameObject>(plate, "lock_obj_"), plate, "unlock_text_");
			Set(list, "prefab_", plate.transform);
		}

		/// <summary>Defence records: the attacks on the player's defence party, each with a revenge and a detail button.</summary>
		private static void BuildArenaRecord(GameObject go)
		{
			ArenaRecord record = go.GetComponent<ArenaRecord>();
			Set(record, "menu_base_", Screen(go));
			Set(record, "arena_status_prefab_", ArenaStatus());
			Set(record, "detail_new_prefab_", ArenaDetailWindow());
			Set(record, "spawn_connect_prefab_", PrefabOf<ArenaGetRivalInfoConnect>("ArenaGetRivalInfoConnect").transform);
			ArenaRecordList list = Obj<ArenaRecordList>("record_list", go);
			Set(list, "scroll_list_", Obj<ScrollList>("scroll_list_", list.gameObject));
			ArenaRecordPlate plate = PrefabOf<ArenaRecordPlate>("ArenaRecordPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			// The revenge button shows its cost; after a revenge the clear mark with its text replaces it.
			GameObject revenge = Get<GameObject>(plate, "button_normal_obj_");
			MoveUnder(revenge, plate, "cost_text_");
			MoveUnder(Get<GameObject>(plate, "button_clear_obj_"), plate, "button_clear_text_");
			Button(revenge, ButtonState.Normal, "PushEnemy", plate.gameObject);
			Set(plate, "button_col_", revenge.GetComponent<BoxCollider>());
			ButtonObj("detail_button_", plate.gameObject, "PushDetail", plate.gameObject);
			Set(list, "prefab_", plate.transform);
		}

		/// <summary>The record (ArenaResult): this season's, the last season's and the best record.</summary>
		private static void BuildArenaRecordResult(GameObject go)
		{
			ArenaResult result = go.GetComponent<ArenaResult>();
			Set(result, "menu_base_", Screen(go));
			Set(result, "result_plate_", PrefabOf<ArenaResultPlate>("ArenaResultPlate").transform);
		}

		/// <summary>The ranking: the plates, paged by dragging to either end, and the search button.</summary>
		private static void BuildArenaRanking(GameObject go)
		{
			ArenaRanking ranking = go.GetComponent<ArenaRanking>();
			Set(ranking, "menu_base_", Screen(go));
			ArenaRankingDataList list = Get<ArenaRankingDataList>(ranking, "data_list_");
			UIScrollView view = Obj<UIScrollView>("scroll_view_", list.gameObject);
			ScrollList scroll = Obj<ScrollList>("scroll_list_", view.gameObject);
			Set(list, "scroll_list_", scroll);
			Set(list, "scroll_list_tr_", scroll.transform);
			MenuDragScrollView drag = Obj<MenuDragScrollView>("drag_view_", view.gameObject);
			drag.scrollView = view;
			Set(list, "drag_view_", drag);
			Set(list, "scroll_col_", drag.gameObject.AddComponent<BoxCollider>());
			ArenaRankingPlate plate = PrefabOf<ArenaRankingPlate>("ArenaRankingPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			Set(list, "prefab_", plate.transform);
			Set(list, "spawn_connect_prefab_", PrefabOf<ArenaGetRankingListConnect>("ArenaGetRankingListConnect").transform);
			ButtonObj("search_button_", go, "PushSearch", go);
		}

		/// <summary>The ranking search: one button per place to jump to (the player's own first).</summary>
		private static void BuildArenaRankingPopup(GameObject go)
		{
			ArenaRankingPopup popup = go.GetComponent<ArenaRankingPopup>();
			Set(popup, "menu_base_", Screen(go));
			for (int i = 1; i <= 12; i++)
			{
				string sort = "PushSort" + i.ToString("D2");
				ButtonObj("sort_button_" + i.ToString("D2"), go, sort, go, ButtonState.Popup);
			}
			ButtonObj("close_button_", go, "PushBack", go, ButtonState.Popup);
		}

		/// <summary>The rewards: the player's score and place, and the reward of each band of places.</summary>
		private static void BuildArenaReward(GameObject go)
		{
			ArenaReward reward = go.GetComponent<ArenaReward>();
			Set(reward, "menu_base_", Screen(go));
			ArenaRewardList list = Obj<ArenaRewardList>("reward_list", go);
			Set(list, "scroll_list_", Obj<ScrollList>("scroll_list_", list.gameObject));
			ArenaRewardPlate plate = PrefabOf<ArenaRewardPlate>("ArenaRewardPlate");
			Set(plate, "common_icon_prefab_", ArenaIcon());
			Set(list, "prefab_", plate.transform);
		}

		// ---- ArenaResult, BossArenaResult ----

		/// <summary>
		/// ArenaResult (ArenaReslutMain, ArenaResultStateCtrl): the fight's result is sent (arenaResultAPI, or
		/// defenseArenaResultAPI for a revenge), then the result window (ArenaResultCtrl: won or lost, "NextButton")
		/// with the experience, the stones and medals, and the two players' scores (ArenaResultPvpInfoPlate); then the
		/// arena after a win, the lose screen otherwise.
		/// </summary>
		private static void BuildArenaResult()
		{
			GameObject root = Obj("ArenaResultMain");
			ArenaReslutMain main = Add<ArenaReslutMain>(root);
			ArenaResultStateCtrl state = Add<ArenaResultStateCtrl>(root);
			Set(state, "arena_result_main_", main);
			Transform[] anchors = MenuUI(main);
			GameObject center = anchors[(int)Anchor.Centor].gameObject;
			ArenaResultCtrl ctrl = Obj<ArenaResultCtrl>("ArenaResultCtrl", center);
			ResultWindow(ctrl, ctrl.gameObject);
			Set(main, "arena_result_ctrl_", ctrl);
			BackGroundSprite(main.bg_plate);
			Set(main, "pvp_info_plate_parent_", Obj("PvpInfo", center).transform);
			Set(main, "exp_info_plate_parent_", Obj("ExpInfo", center).transform);
			Set(main, "point_info_plate_parent_", Obj("PointInfo", center).transform);
			Set(main, "prefab_pvp_info_plate_", PvpInfoPlateTemplate());
			Set(main, "prefab_exp_info_plate_", ExpInfoPlateTemplate());
			Set(main, "prefab_point_info_plate_", PointInfoPlateTemplate());
			Activate(root);
		}

		/// <summary>BossArenaResult (BossArenaReslutMain, BossArenaResultStateCtrl): as ArenaResult for a boss fight
		/// (arenaBossBattleResultAPI; the gems a win brings too), without the players' plate.</summary>
		private static void BuildBossArenaResult()
		{
			GameObject root = Obj("BossArenaResultMain");
			BossArenaReslutMain main = Add<BossArenaReslutMain>(root);
			BossArenaResultStateCtrl state = Add<BossArenaResultStateCtrl>(root);
			Set(state, "boss_arena_result_main_", main);
			Transform[] anchors = MenuUI(main);
			GameObject center = anchors[(int)Anchor.Centor].gameObject;
			BossArenaResultCtrl ctrl = Obj<BossArenaResultCtrl>("BossArenaResultCtrl", center);
			ResultWindow(ctrl, ctrl.gameObject);
			Set(main, "boss_arena_result_ctrl_", ctrl);
			Set(main, "exp_info_plate_parent_", Obj("ExpInfo", center).transform);
			Set(main, "point_info_plate_parent_", Obj("PointInfo", center).transform);
			Set(main, "prefab_exp_info_plate_", ExpInfoPlateTemplate());
			Set(main, "prefab_point_info_plate_", PointInfoPlateTemplate());
			Activate(root);
		}

		/// <summary>A result window's parts: its body (the won / lost titles and "NextButton", which pushes it on).</summary>
		private static void ResultWindow(Component ctrl, GameObject go)
		{
			GameObject body = Obj("body_", go);
			Set(ctrl, "body_", body);
			Set(ctrl, "title_win_obj_", Obj("title_win_obj_", body));
			Set(ctrl, "title_lose_obj_", Obj("title_lose_obj_", body));
			Button(Obj("NextButton", body), ButtonState.All, "push", go);
		}

		/// <summary>The two players' plate (ArenaResultPvpInfoPlate, ArenaResultPvpInfoCtrl): names, levels, scores and
		/// their change, won or lost, sliding in (TransAnimation).</summary>
		private static ArenaResultPvpInfoPlate PvpInfoPlateTemplate()
		{
			GameObject go = Prefab<ArenaResultPvpInfoPlate>("ArenaResultPvpInfoPlate", typeof(ArenaResultPvpInfoCtrl), typeof(TransAnimation));
			ArenaResultPvpInfoCtrl ctrl = go.GetComponent<ArenaResultPvpInfoCtrl>();
			Set(ctrl, "trans_anime_", go.GetComponent<TransAnimation>());
			return go.GetComponent<ArenaResultPvpInfoPlate>();
		}

		/// <summary>The experience plate (ResultExpInfoPlate, ExpResultCtrl): rank, experience and the next rank's, the
		/// gauge, the rank-up effect.</summary>
		private static ResultExpInfoPlate ExpInfoPlateTemplate()
		{
			GameObject go = Prefab<ResultExpInfoPlate>("ResultExpInfoPlate", typeof(ExpResultCtrl), typeof(TransAnimation));
			ExpResultCtrl ctrl = go.GetComponent<ExpResultCtrl>();
			Set(ctrl, "trans_anime_", go.GetComponent<TransAnimation>());
			Set(ctrl, "rank_up_effect_prefab_", Prefab<ParticleCtrl>("ArenaRankUpEffect"));
			return go.GetComponent<ResultExpInfoPlate>();
		}

		/// <summary>The points plate (ResultPointInfoPlate, PointResultCtrl): one row (ResultPointItemPlate) per item
		/// won, in a grid.</summary>
		private static ResultPointInfoPlate PointInfoPlateTemplate()
		{
			GameObject go = Prefab<ResultPointInfoPlate>("ResultPointInfoPlate", typeof(PointResultCtrl), typeof(TransAnimation));
			PointResultCtrl ctrl = go.GetComponent<PointResultCtrl>();
			Set(ctrl, "trans_anime_", go.GetComponent<TransAnimation>());
			UIGrid grid = Get<UIGrid>(ctrl, "point_grid_");
			Set(ctrl, "point_parent_tr_", grid.transform);
			Set(ctrl, "point_prefab_", PrefabOf<ResultPointItemPlate>("ResultPointItemPlate").transform);
			return go.GetComponent<ResultPointInfoPlate>();
		}

		// ---- ArenaLoad ----

		/// <summary>ArenaLoad: the loading of the fight (the party's battle dialogue texts), then the Quest scene.</summary>
		private static void BuildArenaLoad()
		{
			GameObject root = Obj("ArenaLoadMain");
			ArenaLoadMain main = Add<ArenaLoadMain>(root);
			ArenaLoadStateCtrl state_ctrl = Add<ArenaLoadStateCtrl>(root);
			Set(main, "state_ctrl_", state_ctrl);
			Set(state_ctrl, "arena_load_main_", main);
			Activate(root);
		}
	}
}
