// The host's stand-in (the player that Unity's runtime would be): the scene table's social scenes (mailbox and presents,
// profile, follow, album and episodes, challenges) and their Resources prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		private const string MailboxPrefabs = "Prefabs/Menu/Mailbox/";

		[SceneGroup(117)]
		private static void RegisterSocial()
		{
			ResourcePrefabAddition(HomePrefabs + "HomeMain", "social", prefab => RoomCharacterColliders(prefab.GetComponent<HomeMain>()));
			ResourcePrefabAddition(HomePrefabs + "HomeUIManager", "social", BuildHomeProfileEntry);
			Scene("Menu_Present", BuildMailbox);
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

		// ---- the room's parts that leaving Home needs (HomeMain's EndCallBack despawns them) ----

		/// <summary>The room's background (Resources "Prefabs/Home/bg_classroom_00"): ClassRoomChairManager with its desks
		/// ("desk_ROW_NN", five rows; the first of each row by name is the teacher's and is dropped). Order 19, so a Home
		/// group of its own replaces it.</summary>
		[SceneGroup(19)]
		private static void RegisterHomeRoom()
		{
			ResourcePrefab("Prefabs/Home/bg_classroom_00", prefab =>
			{
				ClassRoomChairManager chairs = null;
				EngineHost.Build(() => chairs = prefab.GetComponent<ClassRoomChairManager>() ?? prefab.AddComponent<ClassRoomChairManager>());
				Transform desks = Get<Transform>(chairs, "chars_object_");
				for (int row = 0; row < 5; row++)
				{
					for (int n = 0; n < 7; n++) Add<Animator>(Obj("desk_" + row + "_" + n.ToString("D2"), desks.gameObject));
				}
			});
		}

		/// <summary>Home's room characters are made from the ModelCollider template; leaving Home destroys its two touch
		/// colliders (the body, and the one under the chin). Gives the template them when it has none.</summary>
		private static void RoomCharacterColliders(HomeMain main)
		{
			GameObject model = Get<GameObject>(main.character_arrangement, "model_collider_");
			HomeCharacterControl control = model == null ? null : model.GetComponent<HomeCharacterControl>();
			if (control == null || (control.colliders_ != null && control.colliders_.Length >= 2)) return;
			HomeCharacterCollider[] colliders = new HomeCharacterCollider[2];
			for (int i = 0; i < colliders.Length; i++)
			{
				GameObject part = Obj(i == 0 ? "BodyCollider" : "ChinCollider", model);
				HomeCharacterCollider collider = Add<HomeCharacterCollider>(part);
				Set(collider, "collider_", part.AddComponent<BoxCollider>());
				Set(collider, "ctrl_", control);
				Set(collider, "body_", i == 0);
				colliders[i] = collider;
			}
			control.colliders_ = colliders;
		}

		// ---- shared parts ----

		/// <summary>A menu button prefab (MenuPrefabButton): a tap sends the object's name to the menu's state controller.</summary>
		private static void MenuButtonPrefab(GameObject prefab)
		{
			if (prefab.GetComponent<MenuPrefabButton>() == null) prefab.AddComponent<MenuPrefabButton>();
			Button(prefab, ButtonState.Normal, "Push");
		}

		/// <summary>A status counter prefab named after what it counts ("Stamina", "Jem", "BattlePoint"): a MenuStatusBar
		/// keeping that counter's labels and gauge.</summary>
		private static void StatusBarPrefab(GameObject prefab)
		{
			MenuStatusBar bar = null;
			EngineHost.Build(() => bar = prefab.AddComponent<MenuStatusBar>());
			string[] keep = prefab.name == "Stamina" ? new[] { "stamina_text_", "stamina_time_text_", "stamina_gauge_" }
				: prefab.name == "BattlePoint" ? new[] { "arena_text_", "arena_time_text_", "arena_gauge_" }
				: new[] { "jem_text_" };
			foreach (string field in new[] { "rank_text_", "player_name_", "jem_text_", "money_text_", "friend_point_text_",
				"medal_text_", "exp_text_", "stamina_text_", "stamina_time_text_", "arena_text_", "arena_time_text_",
				"stamina_gauge_", "exp_gauge_", "arena_gauge_" })
			{
				if (Array.IndexOf(keep, field) < 0) Set(bar, field, null);
			}
		}

		/// <summary>A popup's button: a tap while popups take input sends function to the popup.</summary>
		private static void PopupButton(Component popup, string name, string function)
		{
			Button(Obj(name, popup.gameObject), ButtonState.Popup, function, popup.gameObject);
		}

		/// <summary>The root of a menu scene: the named object holding the given components (the first a MenuMainBase),
		/// its UI root and anchors and its state controller, which gets the states and transitions.</summary>
		private static GameObject MenuScene(string root_name, Type[] components, string first_state,
			IEnumerable<MenuStateController.StateData> states, IEnumerable<MenuStateController.Transition> transitions, string back_scene = null)
		{
			GameObject root = RootScene(root_name, components);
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

		/// <summary>The profile window (PlayerDetailWindow, with its panel): the labels, the close and rename buttons, the
		/// introduction label that opens the keyboard when tapped, and the rename popup's template.</summary>
		private static PlayerDetailWindow PlayerDetailTemplate()
		{
			PlayerDetailWindow window = PrefabOf<PlayerDetailWindow>("PlayerDetailWindow", typeof(UIPanel));
			foreach (string button in new[] { "close_button_", "rename_button_" })
			{
				Get<Common.UI.ButtonObj>(window, button).gameObject.AddComponent<BoxCollider>();
			}
			UILabel intro = Get<UILabel>(window, "intro_label_");
			intro.gameObject.AddComponent<BoxCollider>();
			Set(window, "intro_button_", intro.gameObject.AddComponent<Common.UI.ButtonObj>());
			Set(window, "name_popup_", NamePopupTemplate());
			return window;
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
			MenuScene("MailboxMain", new[] { typeof(MailboxMain), typeof(MailListHolder) }, "Request",
				new[]
				{
					MenuState("Request", Concat(screens, MailboxPrefabs + "MailListRequestor")),
					MenuState("List", screens),
					MenuState("OpenMail", Concat(screens, MailboxPrefabs + "OpenMailFlow")),
					MenuState("OpenLump", Concat(screens, MailboxPrefabs + "OpenLumpFlow")),
					MenuState("DeleteLump", Concat(screens, MailboxPrefabs + "DeleteLumpRequestor")),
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
			Set(window, "gift_prefab_", MailPlate<GiftMail>("GiftMail"));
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

		private static string[] Concat(string[] list, params string[] more)
		{
			string[] all = new string[list.Length + more.Length];
			list.CopyTo(all, 0);
			more.CopyTo(all, list.Length);
			return all;
		}
	}
}
