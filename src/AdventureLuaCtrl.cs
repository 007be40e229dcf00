using System.Collections;
using UnityEngine;

/// <summary>
/// アドベンチャーLuaスクリプトコントローラ. Plays a story scene written in Lua: the script calls the
/// "Adventure" library (AdventureLuaCommandData) to queue the scene's commands, which the
/// AdventureCtrl plays, and may ask for a scene change through "Scene" (SceneLuaCommandData).
/// On play the chunk runs, then its optional functions: init() once, adventure_play() once, and,
/// after the queued commands have played, adventure_loop() once a frame until it returns true.
/// </summary>
public class AdventureLuaCtrl : LuaScriptCtrl
{
	public const string PLAY_FUNCTION = "adventure_play";
	public const string LOOP_FUNCTION = "adventure_loop";

	AdventureCtrl adventure_ctrl_;
	MessageCtrl message_ctrl_;

	LuaScript lua_script_ = null;
	readonly SceneLuaCommandData scene_command_data_ = new SceneLuaCommandData();
	int adventure_no_ = 0;
	bool is_load_ = false;
	bool is_play_ = false;
	bool is_end_ = false;

	public AdventureCtrl adventure_ctrl { get { return adventure_ctrl_; } set { adventure_ctrl_ = value; } }
	public MessageCtrl message_ctrl { get { return message_ctrl_; } set { message_ctrl_ = value; } }

	/// <summary>The script's Lua state.</summary>
	public LuaScript lua_script { get { return lua_script_; } }
	/// <summary>Scene changes the script asks for.</summary>
	public SceneLuaCommandData scene_command_data { get { return scene_command_data_; } }

	/// <summary>True once the script is read and compiled (also when it could not be: nothing then plays).</summary>
	public bool is_load { get { return is_load_; } }
	/// <summary>True while the scene plays.</summary>
	public bool is_play { get { return is_play_; } }
	/// <summary>True once the scene has played to its end.</summary>
	public bool is_end { get { return is_end_; } }

	/// <summary>Reads the Lua script in_path + in_file as scene number in_no.</summary>
	public void load(int in_no, string in_path, string in_file)
	{
		adventure_no_ = in_no;
		is_load_ = false;
		is_end_ = false;
		StartCoroutine(LoadCoroutine(in_path, in_file));
	}

	IEnumerator LoadCoroutine(string in_path, string in_file)
	{
		lua_script_ = new LuaScript();
		lua_script_.Init();
		lua_script_.OpenLibs(AdventureLuaCommandData.LIBRARY_NAME, adventure_ctrl_.command_data.OpenLib);
		lua_script_.OpenLibs(SceneLuaCommandData.LIBRARY_NAME, scene_command_data_.OpenLib);

		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = in_path,
			name = in_file,
			is_platform = false,
			callback = d => lua_script_.LoadLua(d.text, d.name),
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
		if (!lua_script_.is_load)
		{
			Debug.LogWarning("AdventureLuaCtrl: no script " + in_path + in_file);
		}
		is_load_ = true;
	}

	/// <summary>Runs the script and plays the scene it queues.</summary>
	public void play(int in_no)
	{
		adventure_no_ = in_no;
		is_end_ = false;
		is_play_ = true;
		StopAllLuaCoroutines();
		StartCoroutine(PlayCoroutine());
	}

	IEnumerator PlayCoroutine()
	{
		int ref_loop = LuaScript.NO_METHOD;
		if (lua_script_ != null && lua_script_.is_load)
		{
			lua_script_.CallLua();
			lua_script_.InitLua();
			lua_script_.CallFunction(PLAY_FUNCTION);
			if (lua_script_.HasFunction(LOOP_FUNCTION))
			{
				ref_loop = lua_script_.StoreMethod(LOOP_FUNCTION);
			}
		}

		yield return adventure_ctrl_.playWait(adventure_no_);

		if (ref_loop != LuaScript.NO_METHOD)
		{
			while (!lua_script_.CallMethod(ref_loop))
			{
				// Commands the loop queues are played before the next step.
				if (adventure_ctrl_.command_data.count > 0)
				{
					yield return adventure_ctrl_.playWait(adventure_no_);
				}
				else
				{
					yield return null;
				}
			}
			lua_script_.ReleaseMethod(ref_loop);
			// The last step may have queued commands too.
			if (adventure_ctrl_.command_data.count > 0)
			{
				yield return adventure_ctrl_.playWait(adventure_no_);
			}
		}

		is_play_ = false;
		is_end_ = true;

		string scene = scene_command_data_.Take();
		if (scene.Length > 0)
		{
			GameSystem.instance.scene_ctrl.setScene(scene);
		}
	}
}
