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
			ResourcePrefab(SpeedrunPrefabs + "BackButton", BuildMenuButton);
			ResourcePrefab(SpeedrunPrefabs + "AlbumButton", BuildSpeedrunCharacterButton);
			ResourcePrefab(SpeedrunPrefabs + "CharacterEpisodeButton", BuildSpeedrunCharacterButton);
			ResourcePrefab(SpeedrunPrefabs + "SpeedrunAlbumWindow", BuildSpeedrunWindow);
			ResourcePrefab(SpeedrunPrefabs + "SpeedrunEpisodeWindow", BuildSpeedrunWindow);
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
				MenuState("Album", SpeedrunPrefabs + "SpeedrunAlbumWindow", SpeedrunPrefabs + "BackButton"),
				MenuState("CharacterEpisode", SpeedrunPrefabs + "SpeedrunEpisodeWindow", SpeedrunPrefabs + "BackButton"),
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
			Set(window, "drop_item_detail_window_prefab_", Prefab<MissionDropWindow>("MissionDropWindow").transform);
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

		/// <summary>A menu button (MenuPrefabButton): a tap sends the state its object is named after.</summary>
		private static void BuildMenuButton(GameObject prefab)
		{
			Add<MenuPrefabButton>(prefab);
			Button(prefab, ButtonState.Normal, "Push");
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
	

		// ---- the GameSystem prefab's speedrun parts ----

		/// <summary>The strategy shop's goods (DictionaryDataStrategyShop's assets, ids 1..4 in the shop's order; the
		/// server's product list gives their prices and limits) and the battle data's kizuna gauges (one per side,
		/// PLAYER_PARTY_NUM), as the GameSystem prefab holds them.</summary>
		private static void SpeedrunGameSystem(GameObject prefab)
		{
			DictionaryDataSystem dictionary = prefab.GetComponentInChildren<DictionaryDataSystem>(true);
			if (dictionary != null)
			{
				DictionaryDataStrategyShop shop = Get<DictionaryDataStrategyShop>(dictionary, "strategy_shop_");
				string[] names = { "回廊の秘薬", "回廊の護符", "回廊の宝珠", "回廊の羅針盤" };
				List<DictionaryDataStrategyShopObj> rows = new List<DictionaryDataStrategyShopObj>();
				for (int i = 0; i < names.Length; i++)
				{
					DictionaryDataStrategyShopObj row = ScriptableObject.CreateInstance<DictionaryDataStrategyShopObj>();
					row.param_ = new DictionaryStrategyShop { id = i + 1, item_id = i + 1, item_name = names[i], num = 1 };
					rows.Add(row);
				}
				if (shop != null) Set(shop, "list_", rows);
			}
			BattleDataSystem battle = prefab.GetComponentInChildren<BattleDataSystem>(true);
			if (battle != null && (battle.kizuna_gauge == null || battle.kizuna_gauge.Length == 0))
			{
				battle.kizuna_gauge = new[] { new BattleDataSystem.KizunaGaugeParam(), new BattleDataSystem.KizunaGaugeParam() };
			}
		}
	}
}
