// The host's stand-in (the player that Unity's runtime would be): helpers for the menu scenes (MenuMainBase, MenuStateController's data, anchors).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The anchors' object names, in the order of the Anchor enum (MenuPrefabManager.GetAnchor indexes them).</summary>
		public static readonly string[] AnchorNames =
		{
			"UIControl", "UIBottomLeft", "UIBottom", "UIBottomRight", "UICenterLeft", "UICenter", "UICenterRight",
			"UITopLeft", "UITop", "UITopRight",
		};

		/// <summary>The NGUI root of a menu: "UI Root" with the camera "UICamera" and the anchors under it (the game
		/// finds "UICenter" by name); the menu main's MenuPrefabManager gets the anchors, which are returned (index
		/// them with (int)Anchor.X).</summary>
		public static Transform[] MenuUI(MenuMainBase main)
		{
			GameObject root = Obj("UI Root", main.gameObject);
			Add<UIRoot>(root);
			GameObject camera = Obj("UICamera", root);
			Add<Camera>(camera);
			Add<UICamera>(camera);
			Transform[] anchors = new Transform[AnchorNames.Length];
			for (int i = 0; i < AnchorNames.Length; i++)
			{
				anchors[i] = Obj(AnchorNames[i], camera).transform;
			}
			if (main.prefab_manager_ != null) Set(main.prefab_manager_, "anchors_", anchors);
			return anchors;
		}

		/// <summary>A state of a menu scene's MenuStateController: the menu prefabs it spawns (Resources paths; each
		/// spawned prefab is named after the path's last segment, the name its NextState() sends).</summary>
		public static MenuStateController.StateData MenuState(string name, params string[] prefab_paths)
		{
			MenuStateController.StateData state = new MenuStateController.StateData { name_ = name };
			foreach (string path in prefab_paths)
			{
				int slash = path.LastIndexOf('/');
				state.prefabs_.Add(new MenuStateController.PrefabData { path_ = path, name_ = path.Substring(slash + 1) });
			}
			return state;
		}

		/// <summary>A state that leaves for another scene.</summary>
		public static MenuStateController.StateData MenuSceneState(string name, string scene)
		{
			return new MenuStateController.StateData { name_ = name, scene_ = scene };
		}

		/// <summary>A transition: in state (any state when null), message goes to next_state, or to next_scene.</summary>
		public static MenuStateController.Transition On(string state, string message, string next_state, string next_scene = null, bool cancel = false)
		{
			return new MenuStateController.Transition
			{
				state_ = state ?? string.Empty, message_ = message, next_state_ = next_state ?? string.Empty,
				next_scene_ = next_scene ?? string.Empty, cancel_ = cancel,
			};
		}

		/// <summary>Gives a MenuStateController its scene data (first state, states, transitions, back scene).</summary>
		public static void MenuData(MenuStateController controller, string first_state, IEnumerable<MenuStateController.StateData> states,
			IEnumerable<MenuStateController.Transition> transitions, string back_scene = null)
		{
			Set(controller, "first_state_", first_state);
			Set(controller, "states_", new List<MenuStateController.StateData>(states));
			Set(controller, "transitions_", new List<MenuStateController.Transition>(transitions));
			if (back_scene != null) Set(controller, "back_scene_", back_scene);
		}

		/// <summary>A new instance of a [Serializable] class nested in owner (private ones included), with fields set
		/// from the pairs (name, value, name, value...).</summary>
		public static object Serializable(Type owner, string class_name, params object[] pairs)
		{
			Type t = owner.GetNestedType(class_name, BindingFlags.Public | BindingFlags.NonPublic);
			if (t == null) throw new ArgumentException(owner.Name + " has no nested class " + class_name);
			object o = Activator.CreateInstance(t, true);
			for (int i = 0; i + 1 < pairs.Length; i += 2) Set(o, (string)pairs[i], pairs[i + 1]);
			return o;
		}

		/// <summary>A list of n such instances, as the field's own list type (for fields typed List&lt;private class&gt;).</summary>
		public static System.Collections.IList SerializableList(object target, string field, int n, params object[] pairs)
		{
			FieldInfo f = FindField(target.GetType(), field);
			Type element = f.FieldType.GetGenericArguments()[0];
			System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
			for (int i = 0; i < n; i++)
			{
				object o = Activator.CreateInstance(element, true);
				for (int k = 0; k + 1 < pairs.Length; k += 2) Set(o, (string)pairs[k], pairs[k + 1]);
				list.Add(o);
			}
			f.SetValue(target, list);
			return list;
		}
	}
}
