using UniLua;

/// <summary>
/// A scene change a Lua script asks for, for its C# owner to carry out. A script asks through the
/// "Scene" library this data opens (OpenLib): Scene.Change(name) and Scene.Current() (the scene
/// shown).
/// </summary>
public class SceneLuaCommandData
{
	public const string LIBRARY_NAME = "Scene";

	string scene_name_ = string.Empty;
	bool is_request_ = false;

	/// <summary>The scene asked for.</summary>
	public string scene_name { get { return scene_name_; } }

	/// <summary>True while a change is asked for and not taken.</summary>
	public bool is_request { get { return is_request_; } }

	public void Request(string in_name)
	{
		scene_name_ = in_name ?? string.Empty;
		is_request_ = scene_name_.Length > 0;
	}

	/// <summary>Takes the change asked for (empty when none) and clears the request.</summary>
	public string Take()
	{
		string name = is_request_ ? scene_name_ : string.Empty;
		Clear();
		return name;
	}

	public void Clear()
	{
		scene_name_ = string.Empty;
		is_request_ = false;
	}

	/// <summary>Opens the "Scene" library on a Lua state, asking through this data.</summary>
	public int OpenLib(ILuaState lua)
	{
		NameFuncPair[] funcs = {
			new NameFuncPair("Change", LuaChange),
			new NameFuncPair("Current", LuaCurrent),
		};
		lua.L_NewLib(funcs);
		return 1;
	}

	int LuaChange(ILuaState lua)
	{
		Request(lua.L_CheckString(1));
		return 0;
	}

	int LuaCurrent(ILuaState lua)
	{
		GameSystem game_system = GameSystem.instance;
		lua.PushString(game_system != null ? game_system.scene_ctrl.current_scene.name_ : string.Empty);
		return 1;
	}
}
