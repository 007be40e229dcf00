using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a character's home event (a Lua event script through the HomeEventLuaControl beside
/// it). The steps are started one after another and each sets its flag when done: reset,
/// lua_load (reads data/adv/home/FILE), make, download, end, load. play(number) plays event
/// number; is_play turns true once it has finished.
/// </summary>
public class HomeEventCtrl : MonoBehaviour
{
	public const string kScriptPath = "data/adv/home/";

	[HideInInspector] public HomeAdvMain adventure_main;

	private HomeEventLuaControl lua_control_;
	private bool is_reset_ = false;
	private bool is_lua_load_ = false;
	private bool is_make_ = false;
	private bool is_download_ = false;
	private bool is_end_ = false;
	private bool is_play_ = false;
	private string file_name_ = string.Empty;

	public bool is_reset { get { return is_reset_; } }
	public bool is_lua_load { get { return is_lua_load_; } }
	public bool is_make { get { return is_make_; } }
	public bool is_download { get { return is_download_; } }
	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// True once the event is read and made ready.
	/// </summary>
	public bool is_load { get { return is_make_ && lua_control != null && lua_control.is_load; } }

	/// <summary>
	/// True once the event started by play has finished.
	/// </summary>
	public bool is_play { get { return is_play_; } }

	public string file_name { get { return file_name_; } }

	public HomeEventLuaControl lua_control
	{
		get
		{
			if (lua_control_ == null) lua_control_ = GetComponent<HomeEventLuaControl>();
			if (lua_control_ == null) lua_control_ = gameObject.AddComponent<HomeEventLuaControl>();
			if (lua_control_.adventure_main == null) lua_control_.adventure_main = adventure_main;
			return lua_control_;
		}
	}

	/// <summary>
	/// Forgets the previous event.
	/// </summary>
	public void reset()
	{
		StopAllCoroutines();
		is_lua_load_ = false;
		is_make_ = false;
		is_download_ = false;
		is_end_ = false;
		is_play_ = false;
		file_name_ = string.Empty;
		is_reset_ = true;
	}

	/// <summary>
	/// Reads the event script file_name.
	/// </summary>
	public void lua_load(string file_name)
	{
		is_reset_ = false;
		is_lua_load_ = false;
		file_name_ = file_name;
		StartCoroutine(LuaLoadCoroutine(file_name));
	}

	private IEnumerator LuaLoadCoroutine(string file_name)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
		{
			path = kScriptPath,
			name = file_name,
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
		if (data.is_load && !string.IsNullOrEmpty(data.text))
		{
			lua_control.LoadLua(data.text);
		}
		else
		{
			Debug.LogWarning("HomeEventCtrl: no event script " + kScriptPath + file_name);
		}
		is_lua_load_ = true;
	}

	/// <summary>
	/// Makes the event's objects (the script's event_make).
	/// </summary>
	public void make()
	{
		is_make_ = false;
		StartCoroutine(StepCoroutine("event_make", () => is_make_ = true));
	}

	/// <summary>
	/// Fetches what the event needs (the script's event_download).
	/// </summary>
	public void download()
	{
		is_download_ = false;
		StartCoroutine(StepCoroutine("event_download", () => is_download_ = true));
	}

	/// <summary>
	/// Ends the preparation (the script's event_end).
	/// </summary>
	public void end()
	{
		is_end_ = false;
		StartCoroutine(StepCoroutine("event_end", () => is_end_ = true));
	}

	/// <summary>
	/// Loads the event's resources (the script's event_load).
	/// </summary>
	public void load()
	{
		is_end_ = false;
		StartCoroutine(StepCoroutine("event_load", () => is_end_ = true));
	}

	private IEnumerator StepCoroutine(string step, System.Action done)
	{
		// A step function answers true when it has finished.
		while (!lua_control.CallStep(step))
		{
			yield return null;
		}
		done();
	}

	/// <summary>
	/// Plays event number (while the login bonus's greeting is up, with the day's item).
	/// </summary>
	public void play(int number)
	{
		is_play_ = false;
		// The greeting at a login bonus shows the day's item as it plays.
		HomeLoginBonus3DADV login_bonus = FindObjectOfType<HomeLoginBonus3DADV>();
		if (login_bonus != null) login_bonus.SetItemData();
		StartCoroutine(PlayCoroutine(number));
	}

	private IEnumerator PlayCoroutine(int number)
	{
		lua_control.Play(number);
		yield return null;
		while (!lua_control.is_play_end) yield return null;
		is_play_ = true;
	}

	/// <summary>
	/// Downloads the event script file_name ahead of time: it is kept in the local cache as a text
	/// (downloadAsset would keep a bundle's reference there, which lua_load cannot read).
	/// </summary>
	public IEnumerator lua_downLoadCoroutine(string file_name)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
		{
			path = kScriptPath,
			name = file_name,
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
	}
}
