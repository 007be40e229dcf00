// The host's stand-in (the player that Unity's runtime would be): the GameSystem prefab's parts that its prefab file would set.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[SceneGroup(0)]
		private static void RegisterGameSystem()
		{
			ResourcePrefab("Prefabs/GameSystem", BuildGameSystem);
		}

		/// <summary>GameSystem (Resources "Prefabs/GameSystem", which GameSystem.Initialize instantiates): the popup
		/// prefabs of the popup system (one per PopupMode, in the enum's order), and the overlays whose widgets sit
		/// under a hidden body that play() shows.</summary>
		private static void BuildGameSystem(GameObject prefab)
		{
			PopupSystem popup_system = prefab.GetComponentInChildren<PopupSystem>(true);
			if (popup_system != null)
			{
				List<Transform> popups = new List<Transform>();
				foreach (string mode in new[] { "PopupNormal", "PopupSelect", "PopupError", "PopupErrorSelect" })
				{
					popups.Add(CommonPopup(mode).transform);
				}
				Set(popup_system, "prefab_list_", popups);
			}

			foreach (LoadingGauge gauge in prefab.GetComponentsInChildren<LoadingGauge>(true))
			{
				HideUnderBody(gauge, "gauge_sprite_", "title_", "message_", "percent_");
			}
			foreach (LoadingTipsCtrl tips in prefab.GetComponentsInChildren<LoadingTipsCtrl>(true))
			{
				HideUnderBody(tips, "panel_", "background_", "title_label_", "message_label_");
			}
			foreach (LoadingMemberCtrl member in prefab.GetComponentsInChildren<LoadingMemberCtrl>(true))
			{
				HideUnderBody(member, "name_label_");
			}
			// The default save data's character view slots (the view mode's save window shows one plate each).
			foreach (DataSystem data in prefab.GetComponentsInChildren<DataSystem>(true))
			{
				SaveData defaults = Get<SaveDataObj>(data, "save_data_obj_").param;
				for (int i = 0; i < 10; i++) defaults.view_mode_avatar_save_data.Add(new AvatarSaveList());
			}
			GameSystemTitleHomeParts(prefab);
			SpeedrunGameSystem(prefab);
			BuildGameSystemBattle(prefab);
		}

		/// <summary>The common popup (MenuCommonPopup): header, message, the ok button with its label and the
		/// no button with its label (the popup wires the buttons itself).</summary>
		public static MenuCommonPopup CommonPopup(string name)
		{
			MenuCommonPopup popup = PrefabOf<MenuCommonPopup>(name);
			MoveUnder(Child(popup, "ok_button_"), popup, "button_label_");
			MoveUnder(Child(popup, "no_button_"), popup, "back_button_label_");
			return popup;
		}

		/// <summary>Puts the named widgets of an overlay under its body_ and hides the body until the overlay plays.</summary>
		private static void HideUnderBody(Component overlay, params string[] names)
		{
			GameObject body = Child(overlay, "body_");
			if (body == null) return;
			MoveUnder(body, overlay, names);
			body.SetActive(false);
		}
	}
}
