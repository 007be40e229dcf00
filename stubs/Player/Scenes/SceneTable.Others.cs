// The host's stand-in (the player that Unity's runtime would be): the other scenes (root components only).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>
		/// Every other scene the game loads, with the root components its classes show (the scene's *Main,
		/// *SceneCtrl, *StateCtrl), pointed at each other. The scene's inner objects are the engine's
		/// blank fill. Another file may register a scene again (a [SceneGroup] of a higher
		/// order replaces these) with the wiring it needs, as SceneTable.Home.cs does for Home.
		/// </summary>
		[SceneGroup(50)]
		private static void RegisterOthers()
		{
			// ClearCache: no class of src/ belongs to it (the title's and the option menu's cache clear load it
			// after their fade); left empty.
			Scene("ClearCache", () => { });
			Scene("Quest", () => RootScene("QuestMain", typeof(QuestSceneCtrl), typeof(QuestMain), typeof(QuestStateCtrl)));
			Scene("Battle", () => RootScene("BattleMain", typeof(BattleMain)));
			Scene("Adventure", () => RootScene("AdventureMain", typeof(BgCtrl), typeof(MessageCtrl), typeof(AdventureCtrl), typeof(AdventureLuaCtrl)));
			Scene("QuestResult", () => RootScene("QuestResultMain", typeof(QuestResultMain), typeof(QuestResultStateCtrl)));
			Scene("SpeedrunResult", () => RootScene("SpeedrunResultMain", typeof(SpeedrunResultMain), typeof(SpeedrunResultStateCtrl)));
			Scene("ArenaResult", () => RootScene("ArenaResultMain", typeof(ArenaReslutMain), typeof(ArenaResultStateCtrl)));
			Scene("BossArenaResult", () => RootScene("BossArenaResultMain", typeof(BossArenaReslutMain), typeof(BossArenaResultStateCtrl)));
			Scene("Menu_Party", () => RootScene("PartyMain", typeof(PartyMain)));
			Scene("Menu_ViewCharacter", () => RootScene("CharacterViewMain", typeof(CharacterViewMain)));
			Scene("Menu_Shop", () => RootScene("ShopMain", typeof(ShopMain), typeof(ShopStateCtrl)));
			Scene("Menu_Gacha", () => RootScene("MenuGachaMain", typeof(MenuGachaMain)));
			Scene("Menu_Present", () => RootScene("MailboxMain", typeof(MailboxMain)));
			Scene("Menu_Profile", () => RootScene("ProfileMain", typeof(ProfileMain)));
			Scene("Menu_Member", () => RootScene("MemberMain", typeof(MemberMain)));
			Scene("Menu_Episode", () => RootScene("EpisodeMain", typeof(EpisodeMain)));
			Scene("Menu_Option", () => RootScene("OptionMain", typeof(OptionMain)));
			Scene("Menu_Mission", () => RootScene("MissionMain", typeof(MissionMain)));
			Scene("Menu_Arena", () => RootScene("ArenaMain", typeof(ArenaMain)));
			Scene("Menu_Speedrun_Top", () => RootScene("SpeedrunMain", typeof(SpeedrunMain)));
			Scene("Menu_Speedrun_Strategy", () => RootScene("StrategyMain", typeof(StrategyMain)));
			Scene("Menu_Lose", () => RootScene("LoseMain", typeof(LoseMain)));
		}

		/// <summary>
		/// A scene of one root object (named so: the game finds "ArenaMain", "/MissionMain"... by name) holding
		/// the given components in order; each serialized field typed as one of the others points at it (the
		/// blank the fill had made goes away). A menu main (MenuMainBase) gets its UI root with the anchors and
		/// its state controller. Returns the root, activated.
		/// </summary>
		public static GameObject RootScene(string root_name, params Type[] components)
		{
			GameObject root = RootObject(root_name, components);
			Activate(root);
			return root;
		}

		/// <summary>RootScene's root, not yet activated (for more wiring before its Awake).</summary>
		public static GameObject RootObject(string root_name, params Type[] components)
		{
			GameObject root = Obj(root_name);
			List<Component> added = new List<Component>();
			foreach (Type type in components) added.Add(root.GetComponent(type) ?? root.AddComponent(type));
			foreach (Component component in added)
			{
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						Component other = added.Find(c => c != component && f.FieldType.IsAssignableFrom(c.GetType()));
						if (other != null) Set(component, f.Name, other);
					}
				}
				MenuMainBase menu = component as MenuMainBase;
				if (menu != null)
				{
					MenuUI(menu);
					if (menu.state_manager_ != null)
					{
						MenuStateController controller = menu.state_manager_.main_state_controller;
						controller.prefab_manager = menu.prefab_manager_;
					}
				}
			}
			return root;
		}
	}
}
