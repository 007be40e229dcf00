using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state machine of a menu scene. Each state makes its screens (prefabs through the
/// MenuPrefabManager, with this controller set on them); a screen reports with NextCallback or
/// CancelCallback and a message (its name, "BackButton", "OPEN_ID:3"...), and the transition
/// table says which state or scene comes next. NextScene hides the screen behind the loading
/// tips, runs the end-of-scene coroutine and callback, frees the menu pool and changes scene.
/// Listeners (scripts) also receive every message.
/// </summary>
public class MenuStateController : MonoBehaviour
{
	/// <summary>
	/// A screen a state makes: Resources path, object name, Anchor as int.
	/// </summary>
	[Serializable]
	public class PrefabData
	{
		public string path_ = string.Empty;
		public string name_ = string.Empty;
		public int anchor_ = (int)Anchor.Centor;
		public int button_group_ = (int)ButtonState.Normal;
	}

	[Serializable]
	public class StateData
	{
		public string name_ = string.Empty;
		public List<PrefabData> prefabs_ = new List<PrefabData>();
		//このステートに入ると移るシーン(空なら移らない)
		public string scene_ = string.Empty;
		/// <summary>
		/// An overlay state: between it and the state it comes from or goes back to, the screens
		/// both list stay as they are (e.g. a menu over the home screen).
		/// </summary>
		public bool overlay_ = false;
	}

	/// <summary>
	/// In state state_ (empty: any state), message message_ leads to state next_state_ or, when
	/// next_scene_ is set, to that scene.
	/// </summary>
	[Serializable]
	public class Transition
	{
		public string state_ = string.Empty;
		public string message_ = string.Empty;
		public bool cancel_ = false;
		public string next_state_ = string.Empty;
		public string next_scene_ = string.Empty;
	}

	[SerializeField, HideInInspector]
	private MenuPrefabManager prefab_manager_;

	[SerializeField]
	private string first_state_ = string.Empty;

	[SerializeField]
	private List<StateData> states_ = new List<StateData>();

	[SerializeField]
	private List<Transition> transitions_ = new List<Transition>();

	//戻るボタンに遷移が無い時に戻るシーン
	[SerializeField]
	private string back_scene_ = "Home";

	/// <summary>
	/// Runs when the scene ends (after the end coroutine).
	/// </summary>
	public Action end_scene_call_back_;

	/// <summary>
	/// Runs to its end before the scene ends (e.g. a last request).
	/// </summary>
	public Func<IEnumerator> end_scene_coroutine_;

	/// <summary>
	/// Hears every message: (message, is cancel).
	/// </summary>
	public event Action<string, bool> on_message;

	private string current_state_ = string.Empty;
	private bool is_scene_end_ = false;
	private List<GameObject> state_objects_ = new List<GameObject>();

	public string current_state { get { return current_state_; } }
	public bool is_scene_end { get { return is_scene_end_; } }

	public MenuPrefabManager prefab_manager
	{
		get
		{
			if (prefab_manager_ == null) prefab_manager_ = GetComponentInChildren<MenuPrefabManager>();
			return prefab_manager_;
		}
		set { prefab_manager_ = value; }
	}

	public void AddState(StateData state)
	{
		states_.Add(state);
	}

	public void AddTransition(Transition transition)
	{
		transitions_.Add(transition);
	}

	/// <summary>
	/// Enters the first state.
	/// </summary>
	public void Play()
	{
		if (!string.IsNullOrEmpty(first_state_)) SetState(first_state_);
	}

	/// <summary>
	/// A screen moves the menu on.
	/// </summary>
	public void NextCallback(string text)
	{
		Receive(text, false);
	}

	/// <summary>
	/// A screen goes back.
	/// </summary>
	public void CancelCallback(string text)
	{
		Receive(text, true);
	}

	private void Receive(string text, bool cancel)
	{
		if (is_scene_end_) return;
		Debug.Log("MenuStateController " + (cancel ? "cancel " : "next ") + text + " in " + current_state_);

		if (on_message != null) on_message(text, cancel);

		Transition transition = FindTransition(text, cancel);
		if (transition != null)
		{
			if (!string.IsNullOrEmpty(transition.next_scene_))
			{
				NextScene(transition.next_scene_);
			}
			else if (!string.IsNullOrEmpty(transition.next_state_))
			{
				SetState(transition.next_state_);
				if (IsArgumentMessage(transition.message_))
				{
					SendArgument(text.Substring(transition.message_.Length));
				}
			}
			return;
		}

		// A message naming a state enters it; the back button leaves the menu.
		if (FindState(text) != null)
		{
			SetState(text);
		}
		else if (text == "BackButton" && on_message == null && !string.IsNullOrEmpty(back_scene_))
		{
			NextScene(back_scene_);
		}
	}

	private Transition FindTransition(string text, bool cancel)
	{
		Transition any = null;
		foreach (Transition t in transitions_)
		{
			if (t.cancel_ != cancel) continue;
			if (t.message_ != text && !(IsArgumentMessage(t.message_) && text.StartsWith(t.message_, StringComparison.Ordinal))) continue;
			if (t.state_ == current_state_) return t;
			if (string.IsNullOrEmpty(t.state_) && any == null) any = t;
		}
		return any;
	}

	/// <summary>
	/// A transition's message ending in ':' ("OPEN_ID:") takes every message that begins so; the rest of
	/// the message ("3") is the argument handed to the next state's screens.
	/// </summary>
	private static bool IsArgumentMessage(string message)
	{
		return message.Length > 1 && message[message.Length - 1] == ':';
	}

	/// <summary>
	/// Hands a message's argument to the current state's screens, as the menu scripts did by
	/// Message.Send: each ILuaMessageReciever on them receives it.
	/// </summary>
	private void SendArgument(string argument)
	{
		foreach (GameObject obj in new List<GameObject>(state_objects_))
		{
			if (obj != null) Modules.LuaScript.LuaMessenger.Send(obj, argument);
		}
	}

	private StateData FindState(string name)
	{
		return states_.Find(s => s.name_ == name);
	}

	/// <summary>
	/// Leaves the current state (its screens go back to the pool) and enters state name.
	/// </summary>
	public void SetState(string name)
	{
		if (is_scene_end_) return;
		MenuPrefabManager manager = prefab_manager;
		StateData state = FindState(name);
		StateData current = FindState(current_state_);
		bool overlay = state != null && string.IsNullOrEmpty(state.scene_)
			&& (state.overlay_ || (current != null && current.overlay_));
		List<GameObject> kept = new List<GameObject>();
		foreach (GameObject obj in state_objects_)
		{
			if (obj == null) continue;
			if (overlay && state.prefabs_.Exists(p => p.name_ == obj.name)) kept.Add(obj);
			else if (manager != null) manager.Despawn("Menu", obj.transform, 0.0f);
		}
		state_objects_.Clear();
		state_objects_.AddRange(kept);

		current_state_ = name;
		if (state == null) return;

		if (!string.IsNullOrEmpty(state.scene_))
		{
			NextScene(state.scene_);
			return;
		}

		if (manager == null) return;
		foreach (PrefabData prefab in state.prefabs_)
		{
			manager.CreatePrefab(prefab.path_, prefab.name_, prefab.anchor_);
			GameObject obj = manager.GetPrefab(prefab.name_);
			if (obj == null) continue;
			if (!state_objects_.Contains(obj)) state_objects_.Add(obj);
			manager.SetStateController(prefab.name_, this);
			manager.SetButtonGroup(prefab.name_, prefab.button_group_);
		}
	}

	/// <summary>
	/// Ends the menu scene and goes to scene_name. loading_type 1 shows the loading tips (at
	/// depth loading_depth), anything else fades out.
	/// </summary>
	public void NextScene(string scene_name, int loading_type = 1, int loading_depth = 201)
	{
		if (is_scene_end_) return;
		is_scene_end_ = true;
		StartCoroutine(NextSceneCoroutine(scene_name, loading_type, loading_depth));
	}

	private IEnumerator NextSceneCoroutine(string scene_name, int loading_type, int loading_depth)
	{
		GameSystem game_system = GameSystem.instance;
		game_system.button_system.state = ButtonState.Off;
		AndroidBackKey back_key = game_system.button_system.back_key;
		if (back_key != null) back_key.enabled = false;

		if (loading_type == 1)
		{
			LoadingTipsCtrl loading_tips_ctrl = game_system.loading_tips_ctrl;
			loading_tips_ctrl.play(Color.black, loading_depth, true);
			while (!loading_tips_ctrl.is_play) yield return null;
		}
		else
		{
			Fade fade = game_system.fade;
			fade.fade_out(loading_depth);
			while (!fade.is_end) yield return null;
		}

		if (end_scene_coroutine_ != null)
		{
			IEnumerator routine = end_scene_coroutine_();
			if (routine != null) yield return StartCoroutine(routine);
		}
		if (end_scene_call_back_ != null) end_scene_call_back_();

		state_objects_.Clear();
		game_system.pool_system.DespawnAll("Menu");
		game_system.scene_ctrl.setScene(scene_name, null, false);
	}
}
