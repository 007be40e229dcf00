using System.Collections;
using UnityEngine;

/// <summary>
/// The Lua side of the home events (a character's greeting and reactions), beside HomeEventCtrl on
/// the event object. LoadLua reads an event script, which may define the steps event_make,
/// event_download, event_load and event_end (each called once a frame through CallStep until it
/// returns true) and event_play(number), which queues the reaction of that number through the
/// "Adventure" library; Play runs it on the home's AdventureCtrl.
/// </summary>
public class HomeEventLuaControl : LuaScriptCtrl
{
	public const string PLAY_FUNCTION = "event_play";

	/// <summary>The home's adventure objects (set by HomeAdvMain).</summary>
	[HideInInspector] public HomeAdvMain adventure_main;

	LuaScript lua_script_ = null;
	bool is_play_ = false;
	bool is_play_end_ = true;

	/// <summary>The event script's Lua state (null before LoadLua).</summary>
	public LuaScript lua_script { get { return lua_script_; } }
	/// <summary>True once a script is loaded.</summary>
	public bool is_load { get { return lua_script_ != null && lua_script_.is_load; } }
	/// <summary>True while a reaction plays.</summary>
	public bool is_play { get { return is_play_; } }
	/// <summary>True once the reaction started by Play has finished.</summary>
	public bool is_play_end { get { return is_play_end_; } }

	AdventureCtrl adv_ctrl { get { return adventure_main != null ? adventure_main.adv_ctrl : null; } }

	/// <summary>Reads and runs the event script text; false when it cannot be compiled or run.</summary>
	public bool LoadLua(string in_text)
	{
		lua_script_ = new LuaScript();
		lua_script_.Init();
		if (adv_ctrl != null)
		{
			lua_script_.OpenLibs(AdventureLuaCommandData.LIBRARY_NAME, adv_ctrl.command_data.OpenLib);
		}
		if (!lua_script_.LoadLua(in_text))
		{
			return false;
		}
		bool ret = lua_script_.CallLua();
		lua_script_.InitLua();
		return ret;
	}

	/// <summary>
	/// Calls the step function of that name once; true when it has finished (or the script has no
	/// such function).
	/// </summary>
	public bool CallStep(string in_name)
	{
		if (lua_script_ == null || !lua_script_.HasFunction(in_name))
		{
			return true;
		}
		int reference = lua_script_.StoreMethod(in_name);
		bool ret = lua_script_.CallMethod(reference);
		lua_script_.ReleaseMethod(reference);
		return ret;
	}

	/// <summary>Plays the reaction of that number: event_play(number) queues it, the AdventureCtrl plays it.</summary>
	public void Play(int in_number)
	{
		is_play_ = true;
		is_play_end_ = false;
		StartCoroutine(PlayCoroutine(in_number));
	}

	IEnumerator PlayCoroutine(int in_number)
	{
		if (lua_script_ != null)
		{
			lua_script_.CallFunction(PLAY_FUNCTION, in_number);
		}
		AdventureCtrl ctrl = adv_ctrl;
		if (ctrl != null && ctrl.command_data.count > 0)
		{
			yield return ctrl.playWait(in_number);
		}
		is_play_ = false;
		is_play_end_ = true;
	}
}
