// The host's stand-in (the player that Unity's runtime would be): the scene table's social scenes (mailbox and presents,
// profile, follow, album and episodes, challenges) and their Resources prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[SceneGroup(117)]
		private static void RegisterSocial()
		{
			Social.Register();
		}

		/// <summary>The social scenes' builders (a nested class, so their names stay apart from other groups').</summary>
		private static class Social
		{
			private const string MailboxPrefabs = "Prefabs/Menu/Mailbox/";
			private const string FollowPrefabs = "Prefabs/Menu/Follow/";
			private const string ChallengePrefabs = "Prefabs/Menu/Challenge/";
			private const string AlbumPrefabs = "Prefabs/Menu/Album/";
			private const string MemberPrefabs = "Prefabs/Menu/Member/";
			private const string EpisodePrefabs = "Prefabs/Menu/Episode/";

			internal static void Register()
			{
				ResourcePrefabAddition(HomePrefabs + "ComprehensiveMenu", "social", CompleteMenuProfileWindow);
				ResourcePrefabAddition(HomePrefabs + "HomeUIManager", "social", BuildHomeProfileEntry);
				Scene(ChallengeScene, BuildChallenge);
				ResourcePrefab(ChallengePrefabs + ChallengeMain.kObjectName, BuildChallengeMain);
				ResourcePrefab(ChallengePrefabs + "BackButton", MenuButtonPrefab);
				Scene("Menu_Present", BuildMailbox);
				Scene("Menu_Follow", BuildFollow);
				Scene("Menu_Album", BuildAlbum);
				Scene("Menu_Member", BuildMember);
				Scene("Menu_Profile", BuildProfile);
				Scene("Menu_Episode", BuildEpisode);
				ResourcePrefab(MemberPrefabs + "BackButton", MenuButtonPrefab);
				ResourcePrefab(EpisodePrefabs + "BackButton", MenuButtonPrefab);
				ResourcePrefab(EpisodePrefabs + "EpisodeMain", BuildEpisodeMain);
				ResourcePrefab(AlbumPrefabs + "AlbumManager", BuildAlbumManager);
				ResourcePrefab(AlbumPrefabs + "StillManager", BuildAlbumStillController);
				ResourcePrefab(AlbumPrefabs + "BackButton", MenuButtonPrefab);
				ResourcePrefab(FollowPrefabs + "BackButton", MenuButtonPrefab);
				ResourcePrefab(MailboxPrefabs + "MailListWindow", BuildMailListWindow);
				ResourcePrefab(MailboxPrefabs + "OpenMailFlow", BuildOpenMailFlow);
				ResourcePrefab(MailboxPrefabs + "OpenLumpFlow", BuildOpenLumpFlow);
				foreach (string button in new[] { "OpenLumpButton", "DeleteLumpButton", "BackButton" })
				{
					ResourcePrefab(MailboxPrefabs + button, MenuButtonPrefab);
				}
				foreach (string bar in new[] { "Stamina", "Jem", "BattlePoint" })
				{
					ResourcePrefab(MailboxPrefabs + bar, StatusBarPrefab);
				}
			}

			// ---- Home's entries ----

			/// <summary>The challenges (Menu_Challenge, opened by Home's challenge launcher and the total menu's shortcut):
			/// the challenge screen and its back button, which returns to Home.</summary>
			private static void BuildChallenge()
			{
				Activate(MenuScene("ChallengeMenu", new[] { typeof(MenuMainBase) }, "Challenge",
					new[] { MenuState("Challenge", ChallengePrefabs + ChallengeMain.kObjectName, ChallengePrefabs + "BackButton") },
					new MenuStateController.Transition[0]));
			}

			/// <summary>The challenge screen (ChallengeMain, "MenuChallengeMain"): the category tabs (ChallengeTabEvent,
			/// spawned into a grid), and the plates (ChallengePlate: "plate_button_" shows the detail, "get_item_button_"
			/// takes an achieved challenge's reward) in an endless scroll, in ChallengePlateSort's order.</summary>
			private static void BuildChallengeMain(GameObject prefab)
			{
				ChallengeMain main = Built<ChallengeMain>(prefab);
				ChallengeTabManager tabs = Get<ChallengeTabManager>(main, "tab_manager_");
				Set(tabs, "spawn_prefab_", ChallengeTab().transform);
				ChallengePlateManager plates = Get<ChallengePlateManager>(main, "plate_manager_");
				Set(plates, "tab_manager_", tabs);
				Set(plates, "spawn_prefab_", ChallengePlateTemplate().transform);
				Common.UI.EndlessScroll root = Get<Common.UI.EndlessScroll>(plates, "plate_root_");
				GameObject view = Obj("scroll_view_", plates.gameObject);
				view.AddComponent<UIPanel>();
				view.AddComponent<UIScrollView>();
				root.transform.SetParent(view.transform, false);
				root.itemSize = 120;
			}

			/// <summary>A category tab: its title, clear count and new mark; a tap shows the category.</summary>
			private static GameObject ChallengeTab()
			{
				GameObject go = Prefab<ChallengeTabEvent>("ChallengeTab");
				ChallengeTabEvent tab = go.GetComponent<ChallengeTabEvent>();
				go.AddComponent<BoxCollider>();
				tab.state = ButtonState.Normal;
				tab.function_name = "PushTabButton";
				tab.target = go;
				Set(tab, "on_sprite_name_", "challenge_tab_on");
				Set(tab, "off_sprite_name_", "challenge_tab_off");
				ExternalizedUILabel title = Get<ExternalizedUILabel>(tab, "top_text_");
				title.param_objects_ = new List<UIParameter.LabelParamObjectType> { null };
				return go;
			}

			/// <summary>A challenge plate: title, progress, reward, time left, and its two buttons.</summary>
			private static GameObject ChallengePlateTemplate()
			{
				GameObject go = Prefab<ChallengePlate>("ChallengePlate");
				ChallengePlate plate = go.GetComponent<ChallengePlate>();
				Obj<UILabel>("expiration_label_", Child(plate, "count_down_"));
				foreach (string name in new[] { "plate_button_", "get_item_button_" })
				{
					Common.UI.ButtonObj button = Get<Common.UI.ButtonObj>(plate, name);
					button.gameObject.AddComponent<BoxCollider>();
					button.state = ButtonState.Normal;
				}
				return go;
			}

			// ---- shared parts ----

			/// <summary>A status counter prefab named after what it counts ("Stamina", "Jem", "BattlePoint"): a MenuStatusBar
			/// keeping that counter's labels and gauge.</summary>
			private static void StatusBarPrefab(GameObject prefab)
			{
				string[] keep = prefab.name == "Stamina" ? new[] { "stamina_text_", "stamina_time_text_", "stamina_gauge_" }
					: prefab.name == "BattlePoint" ? new[] { "arena_text_", "arena_time_text_", "arena_gauge_" }
					: new[] { "jem_text_" };
				SceneTable.StatusBarPrefab(prefab, Concat(keep, "button_obj_"));
			}

			/// <summary>A popup's button: a tap while popups take input sends function to the popup.</summary>
			private static void PopupButton(Component popup, string name, string function)
			{
				Button(Obj(name, popup.gameObject), ButtonState.Popup, function, popup.gameObject);
			}

			/// <summary>The root of a menu scene: the named object holding the given components (one a MenuMainBase), its
			/// UI root and anchors and its state controller, which gets the states and transitions. The root is returned
			/// inactive: the caller wires the rest, then activates it.</summary>
			private static GameObject MenuScene(string root_name, Type[] components, string first_state,
				IEnumerable<MenuStateController.StateData> states, IEnumerable<MenuStateController.Transition> transitions, string back_scene = null)
			{
				GameObject root = RootObject(root_name, components);
				MenuMainBase main = root.GetComponent<MenuMainBase>();
				MenuData(main.state_manager_.main_state_controller, first_state, states, transitions, back_scene);
				return root;
			}

			// ---- profile (the player's: name, rank, introduction, friend code; rename) ----

			/// <summary>Home's status bar (MenuHomeStatus) opens the player's profile when tapped.</summary>
			private static void BuildHomeProfileEntry(GameObject prefab)
			{
				HomeUIManager ui = prefab.GetComponent<HomeUIManager>();
				MenuHomeStatus bar = Get<Transform>(ui, "status_bar_").GetComponent<MenuHomeStatus>();
				Set(bar, "profile_window_prefab_", PlayerDetailTemplate().transform);
				Button(bar.gameObject, ButtonState.Normal, "PushProfileButton");
			}

			/// <summary>The total menu's profile window (the Home group's template) gets its buttons and rename popup.</summary>
			private static void CompleteMenuProfileWindow(GameObject prefab)
			{
				Transform window = Get<Transform>(prefab.GetComponent<ComprehensiveMenu>(), "profile_window_prefab_");
				if (window != null && window.GetComponent<PlayerDetailWindow>() != null) CompletePlayerDetail(window.GetComponent<PlayerDetailWindow>());
			}

			/// <summary>The profile window (PlayerDetailWindow, with its panel): the labels, the close and rename buttons, the
			/// introduction label that opens the keyboard when tapped, and the rename popup's template.</summary>
			private static PlayerDetailWindow PlayerDetailTemplate()
			{
				PlayerDetailWindow window = PrefabOf<PlayerDetailWindow>("PlayerDetailWindow", typeof(UIPanel));
				CompletePlayerDetail(window);
				return window;
			}

			private static void CompletePlayerDetail(PlayerDetailWindow window)
			{
				foreach (string button in new[] { "close_button_", "rename_button_" })
				{
					GameObject go = Get<Common.UI.ButtonObj>(window, button).gameObject;
					if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
				}
				UILabel intro = Get<UILabel>(window, "intro_label_");
				if (intro.GetComponent<BoxCollider>() == null) intro.gameObject.AddComponent<BoxCollider>();
				Set(window, "intro_button_", intro.gameObject.AddComponent<Common.UI.ButtonObj>());
				Set(window, "name_popup_", NamePopupTemplate());
			}

			/// <summary>The rename popup (EnterNamePopup): the name label is the field that opens the keyboard (its
			/// InputReflector shows the typed name), decide sends the name (it takes no tap while the name is blank or
			/// unchanged), cancel closes. Its buttons are in the Normal group, the state the popup takes input in.</summary>
			private static EnterNamePopup NamePopupTemplate()
			{
				EnterNamePopup popup = PrefabOf<EnterNamePopup>("EnterNamePopup");
				UILabel input = Get<UILabel>(popup, "input_label_");
				InputReflector reflector = Add<InputReflector>(input.gameObject);
				Set(reflector, "target_", input);
				Set(reflector, "keyboard_", Get<NativeKeyboard>(popup, "keyboard_"));
				Button(input.gameObject, ButtonState.Normal, "CallKeyboard", input.gameObject);
				Common.UI.ButtonObj decide = Get<Common.UI.ButtonObj>(popup, "decide_button_");
				decide.gameObject.AddComponent<BoxCollider>();
				decide.gameObject.AddComponent<UIWidget>();
				decide.function_name = "PushDecide";
				decide.target = popup.gameObject;
				Button(Obj("cancel_button_", popup.gameObject), ButtonState.Normal, "PushCancel", popup.gameObject);
				Set(popup, "header_key_popup_result", "rename_result_title");
				Set(popup, "message_key_on_updated", "rename_result_message");
				return popup;
			}

			// ---- mailbox (Menu_Present) ----

			/// <summary>The mailbox: MailboxMain with the mail list (MailListHolder) on the root object, which every screen
			/// finds among its parents. The list is requested, then shown with the sort and order toggles, the open-all and
			/// delete-all buttons and the status counters; a mail's tap ("OPEN_ID:id") opens it (OpenMailFlow gets the id),
			/// and each flow ends by reading the list again. The back button returns to Home.</summary>
			private static void BuildMailbox()
			{
				string[] screens = { MailboxPrefabs + "MailListWindow", MailboxPrefabs + "Stamina", MailboxPrefabs + "Jem",
					MailboxPrefabs + "BattlePoint", MailboxPrefabs + "OpenLumpButton", MailboxPrefabs + "DeleteLumpButton",
					MailboxPrefabs + "BackButton" };
				GameObject root = MenuScene("MailboxMain", new[] { typeof(MailboxMain), typeof(MailListHolder) }, "Request",
					new[]
					{
						Over(MenuState("Request", Concat(screens, MailboxPrefabs + "MailListRequestor"))),
						MenuState("List", screens),
						Over(MenuState("OpenMail", Concat(screens, MailboxPrefabs + "OpenMailFlow"))),
						Over(MenuState("OpenLump", Concat(screens, MailboxPrefabs + "OpenLumpFlow"))),
						Over(MenuState("DeleteLump", Concat(screens, MailboxPrefabs + "DeleteLumpRequestor"))),
					},
					new[]
					{
						On("Request", "MailListRequestor", "List"),
						On("List", MailListWindow.kBack_message_format.Replace("{0}", string.Empty), "OpenMail"),
						On("OpenMail", "OpenMailFlow", "Request"),
						On("List", "OpenLumpButton", "OpenLump"),
						On("OpenLump", "OpenLumpFlow", "Request"),
						On("List", "DeleteLumpButton", "DeleteLump"),
						On("DeleteLump", "DeleteLumpRequestor", "Request"),
					});
				Set(root.GetComponent<MailboxMain>(), "first_getting_production", NewMemoriaPrefab().gameObject);
				Activate(root);
			}

			/// <summary>The mail list: a scroll view whose endless list shows one element per mail (the gift plate or the
			/// plain mail plate, made from the two templates), and the sort key and order toggles.</summary>
			private static void BuildMailListWindow(GameObject prefab)
			{
				MailListWindow window = prefab.GetComponent<MailListWindow>();
				UIScrollView scroll = Get<UIScrollView>(window, "scroll_view_");
				if (scroll.GetComponent<UIPanel>() == null) scroll.gameObject.AddComponent<UIPanel>();
				Common.UI.EndlessScroll items = Get<Common.UI.EndlessScroll>(window, "items_root_");
				items.transform.SetParent(scroll.transform, false);
				items.itemSize = 120;
				Set(window, "element_controller_", items.gameObject.AddComponent<Common.UI.EndlessScrollElementController>());
				GiftMail gift = MailPlate<GiftMail>("GiftMail").GetComponent<GiftMail>();
				MoveUnder(Child(gift, "count_down_"), gift, "expiration_label_");
				Set(window, "gift_prefab_", gift.gameObject);
				Set(window, "mail_prefab_", MailPlate<JustMail>("JustMail"));

				// The sort key toggle (as received, by expiration) and the order toggle (ascending first).
				GameObject sort = Obj("SortToggle", prefab);
				Common.UI.ToggleButtonMessaege sort_toggle = Toggle(sort, "OnToggled");
				MailSortToggleButton sort_button = sort.AddComponent<MailSortToggleButton>();
				Set(sort_button, "toggle_button_", sort_toggle);
				Set(sort_button, "sortkey_of_indexes_", new List<MailListHolder.MailSortKey> { MailListHolder.MailSortKey.DontSort, MailListHolder.MailSortKey.Expiration });
				Set(sort_button, "sound_on_push_", "se_co_0001");
				GameObject order = Obj("OrderToggle", prefab);
				Common.UI.ToggleButtonMessaege order_toggle = Toggle(order, "OnToggled");
				MailOrderToggleButton order_button = order.AddComponent<MailOrderToggleButton>();
				Set(order_button, "toggle_button_", order_toggle);
				Set(order_button, "toggle_index_of_ascend_", 0);
				Set(order_button, "sound_on_push_", "se_co_0001");
			}

			/// <summary>A two-way toggle button (with a collider) that sends function to its own object.</summary>
			private static Common.UI.ToggleButtonMessaege Toggle(GameObject go, string function)
			{
				go.AddComponent<BoxCollider>();
				Common.UI.ToggleButtonMessaege toggle = go.AddComponent<Common.UI.ToggleButtonMessaege>();
				toggle.state_ = ButtonState.Normal;
				toggle.functionName_ = function;
				toggle.target_ = go;
				return toggle;
			}

			/// <summary>A mail plate template (GiftMail or JustMail): its labels, and a tap that opens the mail.</summary>
			private static GameObject MailPlate<T>(string name) where T : Component
			{
				GameObject plate = Prefab<T>(name);
				Button(plate, ButtonState.Normal, "OnClickMail");
				return plate;
			}

			/// <summary>The flow that opens one mail: the result popups (plain mail, gift) made from templates.</summary>
			private static void BuildOpenMailFlow(GameObject prefab)
			{
				OpenMailFlow flow = prefab.GetComponent<OpenMailFlow>();
				MailPopup mail = PrefabOf<MailPopup>("MailPopup");
				PopupButton(mail, "close_button_", "OnPushClose");
				PopupButton(mail, "delete_button_", "OnPushDelete");
				Set(flow, "mail_popup_", mail);
				Set(flow, "gift_popup_", GiftPopupTemplate("GiftPopup"));
				Set(flow, "inventory_is_full_popup", GiftPopupTemplate("InventoryIsFullPopup"));
			}

			private static GiftPopup GiftPopupTemplate(string name)
			{
				GiftPopup gift = PrefabOf<GiftPopup>(name);
				PopupButton(gift, "close_button_", "OnPushClose");
				return gift;
			}

			/// <summary>The open-all flow: its result popup lists the received items (GiftItemIcon elements).</summary>
			private static void BuildOpenLumpFlow(GameObject prefab)
			{
				OpenLumpFlow flow = prefab.GetComponent<OpenLumpFlow>();
				OpenLumpPopup popup = PrefabOf<OpenLumpPopup>("OpenLumpPopup");
				UIScrollView scroll = Get<UIScrollView>(popup, "scroll_view_");
				if (scroll.GetComponent<UIPanel>() == null) scroll.gameObject.AddComponent<UIPanel>();
				Common.UI.EndlessScroll container = Get<Common.UI.EndlessScroll>(popup, "container_");
				container.transform.SetParent(scroll.transform, false);
				container.itemSize = 120;
				Common.UI.EndlessScrollElementController elements = container.gameObject.AddComponent<Common.UI.EndlessScrollElementController>();
				Set(elements, "object_to_spawn_", Prefab<GiftItemIcon>("GiftItemIcon"));
				Set(popup, "element_controller_", elements);
				Set(popup, "text_key_recieved_", "mail_recieved_items");
				Set(popup, "text_key_no_gift_", "mail_no_gift");
				Set(popup, "text_key_full_inventory_", "mail_inventory_full");
				Set(popup, "number_of_list_prefab_", 10);
				PopupButton(popup, "close_button_", "OnPushClose");
				Set(flow, "result_popup_", popup);
			}

			// ---- follow (Menu_Follow) ----

			/// <summary>Follow: FollowMain with its state context (FollowStateCtrl: lists, construct, wait, follow, unfollow,
			/// detail, find). The tab window holds the following and recommended lists and the find-by-code page; the found
			/// window and the profile window are made from templates. The back button (or key) returns to Home.</summary>
			private static void BuildFollow()
			{
				GameObject root = MenuScene("FollowMain", new[] { typeof(Follow.FollowMain), typeof(Follow.FollowStateCtrl) }, "Follow",
					new[] { MenuState("Follow", FollowPrefabs + "BackButton") },
					new MenuStateController.Transition[0]);
				Follow.FollowMain main = root.GetComponent<Follow.FollowMain>();
				Set(main, "follow_main_window_prefab_", FollowTabWindow());
				Set(main, "follow_settings_prefab_", FollowSettingsTemplate());
				Set(main, "found_window_prefab_", FoundWindowTemplate());
				Set(main, "detail_window_prefab_", PlayerDetailTemplate().transform);
				Set(main, "message_no_following_", "フォローしているユーザーはいません。");
				Set(main, "message_no_recommended_", "おすすめのユーザーはいません。");
				Activate(root);
			}

			/// <summary>The follow screen's settings: list size and the text keys of its popups.</summary>
			private static Follow.FollowSettings FollowSettingsTemplate()
			{
				Follow.FollowSettings settings = PrefabOf<Follow.FollowSettings>("FollowSettings");
				settings.api_settings.following_list_unit_ = 50;
				Follow.TextKeys keys = settings.text_keys;
				keys.common.follow_ = "do_follow";
				keys.follow.follow_result_title_ = "follow_result_title";
				keys.follow.follow_succeeded_ = "follow_result_success";
				keys.follow.follow_failed_max_following_ = "follow_max_followable";
				keys.unfollow.agreement_title_ = "cancel_follow";
				keys.unfollow.agreement_body_ = "cancel_follow";
				keys.unfollow.result_title_ = "unfollow_result_title";
				keys.unfollow.succeeded_ = "unfollow_result_success";
				keys.unfollow.failed_ = "unfollow_result_title";
				return settings;
			}

			/// <summary>The tab window (TabManagerForSpawn with the follow counts, FollowStatus): the tabs "FollowingTab",
			/// "RecommendedTab" and "FindTab" and their pages, made from templates when first shown.</summary>
			private static GameObject FollowTabWindow()
			{
				GameObject window = Prefab<Common.UI.TabManagerForSpawn>("FollowWindow", typeof(FollowStatus));
				Common.UI.TabManagerForSpawn tabs = window.GetComponent<Common.UI.TabManagerForSpawn>();
				List<TabController> tab_list = new List<TabController>();
				foreach (string name in new[] { "FollowingTab", "RecommendedTab", "FindTab" })
				{
					GameObject tab = Obj(name, window);
					tab.AddComponent<BoxCollider>();
					TabController controller = tab.AddComponent<TabController>();
					controller.state_ = ButtonState.Normal;
					tab_list.Add(controller);
				}
				Set(tabs, "tabs_", tab_list);
				Set(tabs, "page_prefabs_", new List<GameObject> { FollowListPage("FollowingPage"), FollowListPage("RecommendedPage"), FindPage() });
				return window;
			}

			/// <summary>A list page (FollowListControll): a scroll view whose endless list shows a FollowPlate per user.</summary>
			private static GameObject FollowListPage(string name)
			{
				GameObject page = Prefab<FollowListControll>(name);
				FollowListControll list = page.GetComponent<FollowListControll>();
				Common.UI.EndlessScroll scroll = Get<Common.UI.EndlessScroll>(list, "scroll_");
				GameObject view = Obj("scroll_view_", page);
				view.AddComponent<UIPanel>();
				view.AddComponent<UIScrollView>();
				scroll.transform.SetParent(view.transform, false);
				scroll.itemSize = 120;
				Common.UI.EndlessScrollElementController elements = scroll.gameObject.AddComponent<Common.UI.EndlessScrollElementController>();
				Set(elements, "object_to_spawn_", FollowPlateTemplate("FollowPlate", ButtonState.Normal));
				Set(list, "element_controller_", elements);
				return page;
			}

			/// <summary>A user's plate: name, rank, last login, the weapon and costume icons, and up to three buttons
			/// ("button_1" detail, "button_2" follow or unfollow) in the given button group.</summary>
			private static GameObject FollowPlateTemplate(string name, ButtonState group)
			{
				GameObject go = Prefab<FollowPlate>(name);
				FollowPlate plate = go.GetComponent<FollowPlate>();
				RarityFormats(Get<MenuEquipIcon>(plate, "weapon_icon_original_"));
				RarityFormats(Get<MenuEquipIcon>(plate, "costume_icon_original_"));
				for (int i = 1; i <= 3; i++)
				{
					GameObject button = Get<GameObject>(plate, "button_" + i);
					Button(button, group, "PushButton" + i, go);
				}
				return go;
			}

			/// <summary>The find-by-code page: the code label is the field that opens the keyboard, search sends it.</summary>
			private static GameObject FindPage()
			{
				GameObject page = Prefab<FindFriendWindow>("FindPage");
				FindFriendWindow find = page.GetComponent<FindFriendWindow>();
				UILabel input = Get<UILabel>(find, "input_label_");
				NativeKeyboard keyboard = Add<NativeKeyboard>(Obj("keyboard_", page));
				keyboard.keyboard_type_ = TouchScreenKeyboardType.NumberPad;
				InputReflector reflector = Add<InputReflector>(input.gameObject);
				Set(reflector, "target_", input);
				Set(reflector, "keyboard_", keyboard);
				Set(reflector, "trim_space_", true);
				Button(input.gameObject, ButtonState.Normal, "CallKeyboard", input.gameObject);
				Common.UI.ButtonObj search = Get<Common.UI.ButtonObj>(find, "search_button_");
				search.gameObject.AddComponent<BoxCollider>();
				search.state = ButtonState.Normal;
				return page;
			}

			/// <summary>The window of a user found by code: the user's plate (its detail button), follow and cancel.</summary>
			private static FoundWindow FoundWindowTemplate()
			{
				FoundWindow found = PrefabOf<FoundWindow>("FoundWindow");
				GameObject plate = FollowPlateTemplate("plate_", ButtonState.Popup);
				plate.transform.SetParent(found.transform, false);
				Set(found, "plate_", plate.GetComponent<FollowPlate>());
				Set(found, "plate_button1_text_key_", "follow_detail");
				GameObject follow = Obj("follow_button_", found.gameObject);
				Button(follow, ButtonState.Popup, "TapNext", found.gameObject);
				Set(found, "button_follow_sprite_", follow.AddComponent<UISprite>());
				Set(found, "button_follow_collider_", follow.GetComponent<BoxCollider>());
				PopupButton(found, "cancel_button_", "TapCancel");
				return found;
			}

			// ---- album (Menu_Album) ----

			/// <summary>The album: the scene's menu (a MenuMainBase with its UI and state controller) and AlbumMain on the
			/// root "AlbumMain". The list is read (AlbumGetListConnection), then the tabs and plates show (the AlbumManager
			/// prefab); a plate's tap ("PushThumbnail") shows the still (AlbumStillController, "StillManager", which the
			/// replay's end finds by name), a tap on it closes it ("PushStillArea") and its new mark is cleared on the server
			/// (AlbumResetNewFlagConnection). The speedrun stills' replay player (AlbumAdventureStateCtrl) waits inactive
			/// until a still of that category opens.</summary>
			private static void BuildAlbum()
			{
				string[] screens = { AlbumPrefabs + "AlbumManager", AlbumPrefabs + "BackButton" };
				GameObject root = MenuScene("AlbumMain", new[] { typeof(MenuMainBase), typeof(AlbumMain) }, "Connect",
					new[]
					{
						MenuState("Connect", AlbumPrefabs + "AlbumGetListConnection"),
						MenuState("Album", screens),
						Over(MenuState("Still", Concat(screens, AlbumPrefabs + "StillManager"))),
						Over(MenuState("Reset", Concat(screens, AlbumPrefabs + "AlbumResetNewFlagConnection"))),
					},
					new[]
					{
						On("Connect", "Success", "Album"),
						On("Album", "PushThumbnail", "Still"),
						On("Still", "PushStillArea", "Reset"),
						On("Reset", "Success", "Album"),
						On("Reset", "Failure", "Album"),
					});
				MenuMainBase menu = root.GetComponent<MenuMainBase>();
				AlbumMain album = root.GetComponent<AlbumMain>();
				Set(album, "state_manager_", menu.state_manager_);
				Set(album, "still_parent_", menu.prefab_manager_.GetAnchor(Anchor.Centor));
				Set(album, "adventure_state_", AlbumReplay(root));
				Activate(root);
			}

			/// <summary>The tabs (AlbumTabManager) and the plates (AlbumPlateManager, "AlbumManager", which the reset
			/// connection finds by name) of the album, with the still count.</summary>
			private static void BuildAlbumManager(GameObject prefab)
			{
				AlbumPlateManager plates = null;
				AlbumTabManager tabs = null;
				EngineHost.Build(() =>
				{
					plates = prefab.GetComponent<AlbumPlateManager>() ?? prefab.AddComponent<AlbumPlateManager>();
					tabs = prefab.AddComponent<AlbumTabManager>();
				});
				Set(plates, "prefab_base_", plates);
				Set(plates, "tab_manager_", tabs);
				Set(tabs, "plate_manager_", plates);
				Set(tabs, "spawn_prefab_", AlbumTab().transform);
				Set(plates, "spawn_obj_", AlbumPlateTemplate().transform);
				Common.UI.EndlessScroll root = Get<Common.UI.EndlessScroll>(plates, "plate_root_");
				GameObject view = Obj("scroll_view_", prefab);
				view.AddComponent<UIPanel>();
				view.AddComponent<UIScrollView>();
				root.transform.SetParent(view.transform, false);
				root.itemSize = 200;
			}

			/// <summary>A category tab: its title and new mark; a tap shows the category (the shown one takes no tap).</summary>
			private static GameObject AlbumTab()
			{
				GameObject go = Prefab<AlbumTabEvent>("AlbumTab");
				AlbumTabEvent tab = go.GetComponent<AlbumTabEvent>();
				tab.box_collider_ = go.AddComponent<BoxCollider>();
				tab.state = ButtonState.Normal;
				tab.function_name = "PushTabButton";
				tab.target = go;
				Set(tab, "on_sprite_name_", "album_tab_on");
				Set(tab, "off_sprite_name_", "album_tab_off");
				return go;
			}

			/// <summary>A still's plate: thumbnail, title, opening condition and new mark; a tap (an opened still's) shows it.</summary>
			private static GameObject AlbumPlateTemplate()
			{
				GameObject go = Prefab<AlbumPlate>("AlbumPlate");
				AlbumPlate plate = go.GetComponent<AlbumPlate>();
				Button(go, ButtonState.Normal, "PushThumbnail");
				Set(plate, "collider_", go.GetComponent<BoxCollider>());
				return go;
			}

			/// <summary>The still shown over the album (StillController; a tap on it closes it).</summary>
			private static void BuildAlbumStillController(GameObject prefab)
			{
				AlbumStillController still = Built<AlbumStillController>(prefab);
				GameObject viewer = Prefab<StillController>("StillController");
				viewer.AddComponent<BoxCollider>();
				Set(still, "spawn_prefab_", viewer.transform);
			}

			/// <summary>The speedrun stills' replay player: AlbumAdventureStateCtrl with AlbumAdventureMain (the story
			/// player's parts made from templates), inactive until a still of that category opens.</summary>
			private static AlbumAdventureStateCtrl AlbumReplay(GameObject root)
			{
				GameObject go = Obj("AlbumAdventure", root);
				go.SetActive(false);
				AlbumAdventureStateCtrl state = null;
				AlbumAdventureMain main = null;
				EngineHost.Build(() =>
				{
					state = go.AddComponent<AlbumAdventureStateCtrl>();
					main = go.AddComponent<AlbumAdventureMain>();
				});
				Set(state, "adventure_main_", main);
				Set(main, "state_obj_", go);
				Set(main, "prefab_bg_ctrl_", PrefabOf<BgCtrl>("BgCtrl"));
				Set(main, "prefab_figure_ctrl_", PrefabOf<FigureCtrl>("FigureCtrl"));
				// The story player's message layer; the load state looks its read-on button up by the prefab's path
				// (body/window).
				MessageCtrl message = PrefabOf<MessageCtrl>("MessageCtrl");
				MessageLayer(message);
				MessageObj window = Get<MessageObj>(message, "message_obj_");
				GameObject body = Get<GameObject>(window, "body_");
				body.name = "body";
				Common.UI.ButtonObj read = Get<Common.UI.ButtonObj>(window, "button_obj_");
				read.transform.SetParent(body.transform, false);
				read.gameObject.name = "window";
				Set(main, "prefab_message_ctrl_", message);
				Set(main, "prefab_adventure_ctrl_", PrefabOf<AdventureCtrl>("AdventureCtrl"));
				Set(main, "prefab_adventure_lua_ctrl_", PrefabOf<AdventureLuaCtrl>("AdventureLuaCtrl"));
				Set(main, "prefab_flash_effect_", PrefabOf<FlashEffect>("FlashEffect"));
				GameObject start = Prefab<AdvStartButton>("AdvStartButton");
				AdvStartButton start_button = start.GetComponent<AdvStartButton>();
				start_button.box_collider_ = start.AddComponent<BoxCollider>();
				start_button.SetDefaultMessage(start, "PushStartButton");
				Set(state, "adv_start_button_prefab_", start.transform);
				return state;
			}

			// ---- members (Menu_Member), a character's profile (Menu_Profile), episodes (Menu_Episode) ----

			/// <summary>The member list: MemberMain with its list (MemberListManager: the characters in groups of five on a
			/// centring grid, page pins and numbers) and the atlas its marks use. A member's tap (MemberController.OnPush)
			/// opens the character's profile; "MemberToViewModeButton" leads to the character view; the back button
			/// returns to Home.</summary>
			private static void BuildMember()
			{
				GameObject root = MenuScene("MemberMain", new[] { typeof(MemberMain) }, "Member",
					new[] { MenuState("Member", MemberPrefabs + "BackButton") }, new MenuStateController.Transition[0]);
				MemberMain main = root.GetComponent<MemberMain>();
				main.MemberAtlas = Add<UIAtlas>(Obj("MemberAtlas", root));
				Common.UI.ButtonMessage to_view = Get<Common.UI.ButtonMessage>(main, "memberToViewButton");
				to_view.gameObject.name = "MemberToViewModeButton";
				if (to_view.GetComponent<UISprite>() == null) to_view.gameObject.AddComponent<UISprite>();
				to_view.gameObject.AddComponent<BoxCollider>();
				to_view.state_ = ButtonState.Normal;

				MemberListManager list = main.memberListManager;
				GameObject view = Obj("scroll_view_", list.gameObject);
				view.AddComponent<UIPanel>();
				view.AddComponent<UIScrollView>();
				GameObject grid = Obj("grid_", view);
				Set(list, "uiGrid", grid.AddComponent<UIGrid>());
				Set(list, "centerChild", grid.AddComponent<UICenterOnChild>());
				Set(list, "MemberRoot", grid.transform);
				Set(list, "PrefMemberGroup", Prefab<UIGrid>("MemberGroup"));
				Set(list, "PrefMemberObj", MemberTemplate());
				Set(list, "scroll_pin_prefab_", Prefab<ScrollPin>("ScrollPin").transform);
				Set(list, "name_back_area_prefab_", Prefab<UIWidget>("NameBackArea").transform);
				Set(list, "page_num_text_", new List<UILabel> { Add<UILabel>(Obj("page_num_text_", list.gameObject)) });
				Activate(root);
			}

			/// <summary>A member: the picture and silhouette, the names (localized), the new and episode marks and the
			/// button (MemberButton) whose tap opens the profile.</summary>
			private static GameObject MemberTemplate()
			{
				GameObject go = Prefab<MemberController>("Member");
				MemberController member = go.GetComponent<MemberController>();
				// Each name label is its localizer's.
				foreach (string name in new[] { "memberNameLabel", "EnglishNameLabel" })
				{
					LocalizeUILabel localize = Get<LocalizeUILabel>(member, name + "Localize");
					Set(member, name, localize.GetComponent<UILabel>());
				}
				MemberButton button = ScrollButton<MemberButton>(go, "OnPush", go);
				Set(member, "memberCollider", button.collider_);
				return go;
			}

			/// <summary>Adds a scroll list's button (MenuScrollButtonMessage or a subclass, with its collider and drag
			/// helper): a tap sends function to target.</summary>
			private static T ScrollButton<T>(GameObject go, string function, GameObject target) where T : Common.UI.MenuScrollButtonMessage
			{
				BoxCollider collider = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
				MenuDragScrollView drag = go.GetComponent<MenuDragScrollView>() ?? go.AddComponent<MenuDragScrollView>();
				T button = go.AddComponent<T>();
				button.state_ = ButtonState.Normal;
				button.functionName_ = function;
				button.target_ = target;
				button.collider_ = collider;
				button.scroll_view_ = drag;
				return button;
			}

			/// <summary>A character's profile: ProfileMain with the profile's labels (ProfileViewManager), the model
			/// (ProfileModelManager: the character is loaded under ModelParent, whose object gets the resources manager),
			/// the buttons "AvaterButton" (dress-up), "EpisodeButton" and "PresentButton" (ProfileButton), and the back
			/// button to the member list.</summary>
			private static void BuildProfile()
			{
				GameObject root = RootObject("ProfileMain", typeof(ProfileMain));
				ProfileMain main = root.GetComponent<ProfileMain>();
				ProfileModelManager model = Get<ProfileModelManager>(main, "ModelManager");
				GameObject model_parent = Obj("ModelParent", root);
				Set(main, "ModelParent", model_parent.transform);
				Set(model, "model_object", model_parent);
				Set(model, "resources_manager", null);
				foreach (string name in new[] { "AvaterButton", "EpisodeButton", "PresentButton" })
				{
					GameObject go = Obj(name, root);
					go.AddComponent<ProfileButton>();
					Button(go, ButtonState.Normal, "OnPushButton");
				}
				Button(Obj("BackButton", root), ButtonState.Normal, "OnBackKey", root);
				Activate(root);
			}

			/// <summary>Episodes: the episode list (EpisodeMain) and the back button; back goes through
			/// EpisodeBackStateManager, which names the scene the list was opened from (the profile, missions or speedrun).</summary>
			private static void BuildEpisode()
			{
				GameObject root = MenuScene("EpisodeMenu", new[] { typeof(MenuMainBase) }, "Episode",
					new[]
					{
						MenuState("Episode", EpisodePrefabs + "EpisodeMain", EpisodePrefabs + "BackButton"),
						MenuState("Back", EpisodePrefabs + "EpisodeBackStateManager"),
					},
					new[]
					{
						On("Episode", "BackButton", "Back"),
						On("Back", "Menu_Profile", null, "Menu_Profile"),
						On("Back", "Menu_Mission", null, "Menu_Mission"),
						On("Back", "Menu_Speedrun_Top", null, "Menu_Speedrun_Top"),
					});
				Activate(root);
			}

			/// <summary>The episode list: its plates (EpisodeController, a tap plays an opened one) under a root, and the
			/// button that switches between the character's and the event episodes ("CategoryButton").</summary>
			private static void BuildEpisodeMain(GameObject prefab)
			{
				EpisodeMain main = prefab.GetComponent<EpisodeMain>();
				GameObject plate = Prefab<EpisodeController>("EpisodePlate");
				EpisodeController controller = plate.GetComponent<EpisodeController>();
				Set(controller, "menuScrollbutton", ScrollButton<Common.UI.MenuScrollButtonMessage>(plate, "OnPush", plate));
				Set(main, "plate_prefab_", plate.transform);
				GameObject category = Obj("CategoryButton", prefab);
				EpisodeChangeCategoryButton change = category.AddComponent<EpisodeChangeCategoryButton>();
				Set(change, "body_", category);
				Button(category, ButtonState.Normal, "Push");
			}

			private static string[] Concat(string[] list, params string[] more)
			{
				string[] all = new string[list.Length + more.Length];
				list.CopyTo(all, 0);
				more.CopyTo(all, list.Length);
				return all;
			}
		}
	}
}
