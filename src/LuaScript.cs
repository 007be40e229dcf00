using UniLua;
using UnityEngine;

/// <summary>
/// One Lua state running one game script. The usual order: Init (new state with the standard and
/// the game's common libraries), LoadLua (compile the text), CallLua (run the chunk, which defines
/// the script's functions), OpenLibs (the caller's own libraries), StoreMethod (keep a script
/// function), InitLua (run the script's optional init function), then CallMethod once a frame: a
/// step function returns true when it has finished.
/// </summary>
public class LuaScript
{
	/// <summary>Name of the optional function InitLua runs once.</summary>
	public const string INIT_FUNCTION = "init";

	/// <summary>Value StoreMethod returns when the script has no such function.</summary>
	public const int NO_METHOD = -1;

	ILuaState lua_ = null;
	bool is_load_ = false;
	bool is_init_ = false;
	string error_ = string.Empty;

	/// <summary>The Lua state (null before Init).</summary>
	public ILuaState lua { get { return lua_; } }

	/// <summary>True once a text has been compiled without error.</summary>
	public bool is_load { get { return is_load_; } }

	/// <summary>True once InitLua has run.</summary>
	public bool is_init { get { return is_init_; } }

	/// <summary>The last Lua error message, empty when none.</summary>
	public string error { get { return error_; } }

	/// <summary>
	/// Creates the Lua state and opens the standard libraries and the game's common ones (Message).
	/// Calling it again drops the previous state.
	/// </summary>
	public void Init()
	{
		lua_ = LuaAPI.NewState();
		lua_.L_OpenLibs();
		is_load_ = false;
		is_init_ = false;
		error_ = string.Empty;
		OpenLibs(Modules.LuaScript.LuaMessenger.LIBRARY_NAME, Modules.LuaScript.LuaMessenger.OpenLib);
	}

	/// <summary>
	/// Compiles the script text and leaves the chunk for CallLua. Returns false (and logs) on a
	/// syntax error or an empty text. in_name names the script in error messages.
	/// </summary>
	public bool LoadLua(string in_text, string in_name = null)
	{
		if (lua_ == null)
		{
			Init();
		}
		is_load_ = false;
		if (string.IsNullOrEmpty(in_text))
		{
			SetError("LuaScript.LoadLua: empty script");
			return false;
		}
		ThreadStatus status = lua_.L_LoadBuffer(in_text, "=" + (string.IsNullOrEmpty(in_name) ? "script" : in_name));
		if (status != ThreadStatus.LUA_OK)
		{
			SetError("LuaScript.LoadLua: " + PopError());
			return false;
		}
		is_load_ = true;
		return true;
	}

	/// <summary>
	/// Runs the chunk LoadLua compiled. Returns false (and logs) when nothing was loaded or the chunk
	/// raised an error.
	/// </summary>
	public bool CallLua()
	{
		if (lua_ == null || !is_load_ || !lua_.IsFunction(-1))
		{
			return false;
		}
		ThreadStatus status = lua_.PCall(0, 0, 0);
		if (status != ThreadStatus.LUA_OK)
		{
			SetError("LuaScript.CallLua: " + PopError());
			return false;
		}
		return true;
	}

	/// <summary>
	/// Opens a library as the global table in_name: open_func makes the table (L_NewLib) and
	/// returns 1.
	/// </summary>
	public void OpenLibs(string in_name, CSharpFunctionDelegate open_func)
	{
		if (lua_ == null)
		{
			Init();
		}
		lua_.L_RequireF(in_name, open_func, true);
		lua_.Pop(1);
	}

	/// <summary>
	/// Keeps a reference to the global function of that name; returns the reference for CallMethod,
	/// or NO_METHOD when the script defines no such function.
	/// </summary>
	public int StoreMethod(string in_name)
	{
		if (lua_ == null)
		{
			return NO_METHOD;
		}
		lua_.GetGlobal(in_name);
		if (!lua_.IsFunction(-1))
		{
			lua_.Pop(1);
			Debug.LogWarning("LuaScript.StoreMethod: no function " + in_name);
			return NO_METHOD;
		}
		return lua_.L_Ref(LuaConstants.LUA_REGISTRYINDEX);
	}

	/// <summary>True when the script defines a global function of that name.</summary>
	public bool HasFunction(string in_name)
	{
		if (lua_ == null)
		{
			return false;
		}
		lua_.GetGlobal(in_name);
		bool ret = lua_.IsFunction(-1);
		lua_.Pop(1);
		return ret;
	}

	/// <summary>Drops a reference StoreMethod gave.</summary>
	public void ReleaseMethod(int in_ref)
	{
		if (lua_ != null && in_ref >= 0)
		{
			lua_.L_Unref(LuaConstants.LUA_REGISTRYINDEX, in_ref);
		}
	}

	/// <summary>Runs the script's init function, if it has one, once.</summary>
	public void InitLua()
	{
		if (lua_ == null || is_init_)
		{
			return;
		}
		is_init_ = true;
		lua_.GetGlobal(INIT_FUNCTION);
		if (!lua_.IsFunction(-1))
		{
			lua_.Pop(1);
			return;
		}
		if (lua_.PCall(0, 0, 0) != ThreadStatus.LUA_OK)
		{
			SetError("LuaScript.InitLua: " + PopError());
		}
	}

	/// <summary>
	/// Calls a stored function without arguments and returns its first result as a boolean: true
	/// when the step has finished. A missing function or a Lua error counts as finished, so a broken
	/// script never keeps its caller waiting.
	/// </summary>
	public bool CallMethod(int in_ref)
	{
		return CallMethod(in_ref, null);
	}

	/// <summary>As CallMethod(int), passing the given arguments (numbers, strings, booleans).</summary>
	public bool CallMethod(int in_ref, params object[] in_args)
	{
		if (lua_ == null || in_ref < 0)
		{
			return true;
		}
		lua_.RawGetI(LuaConstants.LUA_REGISTRYINDEX, in_ref);
		if (lua_.PCall(PushArgs(in_args), 1, 0) != ThreadStatus.LUA_OK)
		{
			SetError("LuaScript.CallMethod: " + PopError());
			return true;
		}
		bool ret = lua_.ToBoolean(-1);
		lua_.Pop(1);
		return ret;
	}

	/// <summary>Calls a global function by name (no result kept); false when it is missing or fails.</summary>
	public bool CallFunction(string in_name, params object[] in_args)
	{
		if (lua_ == null)
		{
			return false;
		}
		lua_.GetGlobal(in_name);
		if (!lua_.IsFunction(-1))
		{
			lua_.Pop(1);
			return false;
		}
		if (lua_.PCall(PushArgs(in_args), 0, 0) != ThreadStatus.LUA_OK)
		{
			SetError("LuaScript.CallFunction: " + PopError());
			return false;
		}
		return true;
	}

	/// <summary>Pushes the arguments (none when null); returns how many.</summary>
	int PushArgs(object[] in_args)
	{
		if (in_args == null)
		{
			return 0;
		}
		foreach (object arg in in_args)
		{
			Push(arg);
		}
		return in_args.Length;
	}

	void Push(object in_value)
	{
		if (in_value == null) { lua_.PushNil(); }
		else if (in_value is bool) { lua_.PushBoolean((bool)in_value); }
		else if (in_value is int) { lua_.PushInteger((int)in_value); }
		else if (in_value is float) { lua_.PushNumber((float)in_value); }
		else if (in_value is double) { lua_.PushNumber((double)in_value); }
		else { lua_.PushString(in_value.ToString()); }
	}

	string PopError()
	{
		string message = lua_.ToString(-1);
		lua_.Pop(1);
		return message ?? "(error object is not a string)";
	}

	void SetError(string in_message)
	{
		error_ = in_message;
		Debug.LogError(in_message);
	}
}
