using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quest's event scripts, one per wave that names one (QuestData.Param.event_name_ under
/// event_path_, "data/event/" when empty). The steps each set their flag when done:
/// lua_load and make/download (is_load), end (is_end), load of a wave (is_load), init of a wave
/// (is_init), play of a wave (is_play once the script's loop has finished and the story lines
/// it queued were read on the quest's message window), reset (is_reset).
/// A script step function answers true when it has finished.
/// </summary>
public class QuestEventCtrl : MonoBehaviour
{
	public const string kDefaultEventPath = "data/event/";

	public const string kMakeFunction = "quest_event_make";
	public const string kDownloadFunction = "quest_event_download";
	public const string kLoadFunction = "quest_event_load";
	public const string kInitFunction = "quest_event_init";
	public const string kLoopFunction = "quest_event_loop";

	private Dictionary<int, QuestEventLua> events_ = new Dictionary<int, QuestEventLua>();
	private bool is_load_ = false;
	private bool is_end_ = false;
	private bool is_init_ = false;
	private bool is_play_ = false;
	private bool is_reset_ = false;

	/// <summary>The quest's story player (QuestMain's): it shows the lines an event's loop queues
	/// ("Adventure" library) on the quest's message window.</summary>
	public AdventureCtrl adventure_ctrl { get; set; }

	public bool is_load { get { return is_load_; } }
	public bool is_end { get { return is_end_; } }
	public bool is_init { get { return is_init_; } }
	public bool is_play { get { return is_play_; } }
	public bool is_reset { get { return is_reset_; } }

	/// <summary>
	/// The event of wave index (null when it has none).
	/// </summary>
	public QuestEventLua GetEvent(int index)
	{
		QuestEventLua ev;
		return events_.TryGetValue(index, out ev) ? ev : null;
	}

	private QuestData.Param GetParam(int index)
	{
		QuestData quest_data = GameSystem.instance.data_system.quest_data_system.quest_data;
		if (quest_data == null || index < 0 || index >= quest_data.param.Count) return null;
		return quest_data.param[index];
	}

	/// <summary>
	/// Reads and starts the event script of wave index.
	/// </summary>
	public void lua_load(int index)
	{
		is_load_ = false;
		StartCoroutine(LuaLoadCoroutine(index));
	}

	private IEnumerator LuaLoadCoroutine(int index)
	{
		QuestData.Param param = GetParam(index);
		if (param == null || string.IsNullOrEmpty(param.event_name_))
		{
			is_load_ = true;
			yield break;
		}

		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
		{
			path = string.IsNullOrEmpty(param.event_path_) ? kDefaultEventPath : param.event_path_,
			name = param.event_name_,
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));

		QuestEventLua ev = new QuestEventLua();
		ev.id = index;
		ev.name = param.event_name_;
		ev.scene_no = index % 2;
		if (data.is_load && !string.IsNullOrEmpty(data.text))
		{
			LuaScript script = new LuaScript();
			script.Init();
			script.OpenLibs(SceneLuaCommandData.LIBRARY_NAME, ev.scene_command_data.OpenLib);
			script.OpenLibs(AdventureLuaCommandData.LIBRARY_NAME, ev.adv_command_data.OpenLib);
			if (script.LoadLua(data.text, param.event_name_))
			{
				script.CallLua();
				script.InitLua();
				ev.lua_script = script;
				ev.ref_quest_event_make = Store(script, kMakeFunction);
				ev.ref_quest_event_download = Store(script, kDownloadFunction);
				ev.ref_quest_event_load = Store(script, kLoadFunction);
				ev.ref_quest_event_init = Store(script, kInitFunction);
				ev.ref_quest_event_loop = Store(script, kLoopFunction);
			}
		}
		else
		{
			Debug.LogWarning("QuestEventCtrl: no event script " + data.path + data.name);
		}
		ev.is_load = true;
		events_[index] = ev;
		is_load_ = true;
	}

	private static int Store(LuaScript script, string name)
	{
		return script.HasFunction(name) ? script.StoreMethod(name) : LuaScript.NO_METHOD;
	}

	/// <summary>
	/// Calls a step of event index every frame until it answers true, then sets done; the story
	/// lines a call queues ("Adventure" library) are read on the quest's message window first.
	/// </summary>
	private IEnumerator StepCoroutine(int index, System.Func<QuestEventLua, int> step, System.Action done)
	{
		QuestEventLua ev = GetEvent(index);
		if (ev != null && ev.lua_script != null)
		{
			int reference = step(ev);
			if (reference != LuaScript.NO_METHOD)
			{
				bool is_done = false;
				while (!is_done)
				{
					is_done = ev.lua_script.CallMethod(reference, index);
					// The story commands a call queued are played (and read) before the next call.
					if (ev.adv_command_data.count > 0 && adventure_ctrl != null)
					{
						AdventureLuaCommandData.Command command;
						while ((command = ev.adv_command_data.Dequeue()) != null)
						{
							adventure_ctrl.command_data.Add(command);
						}
						adventure_ctrl.initUI();
						adventure_ctrl.play(index);
						yield return null;
						while (!adventure_ctrl.is_end)
						{
							yield return null;
						}
					}
					else if (!is_done)
					{
						yield return null;
					}
				}
			}
		}
		done();
	}

	public void make(int index)
	{
		is_load_ = false;
		StartCoroutine(StepCoroutine(index, ev => ev.ref_quest_event_make, () => is_load_ = true));
	}

	public void download(int index)
	{
		is_load_ = false;
		StartCoroutine(StepCoroutine(index, ev => ev.ref_quest_event_download, () => is_load_ = true));
	}

	/// <summary>
	/// Ends the first-time preparation of event index.
	/// </summary>
	public void end(int index)
	{
		is_end_ = false;
		StartCoroutine(EndCoroutine());
	}

	private IEnumerator EndCoroutine()
	{
		yield return null;
		is_end_ = true;
	}

	/// <summary>
	/// Loads what wave index's event needs.
	/// </summary>
	public void load(int index)
	{
		is_load_ = false;
		StartCoroutine(StepCoroutine(index, ev => ev.ref_quest_event_load, () => is_load_ = true));
	}

	/// <summary>
	/// Sets wave index's event up for play.
	/// </summary>
	public void init(int index)
	{
		is_init_ = false;
		StartCoroutine(StepCoroutine(index, ev =>
		{
			ev.is_init = true;
			return ev.ref_quest_event_init;
		}, () => is_init_ = true));
	}

	/// <summary>
	/// Plays wave index's event; is_play turns true when it has finished.
	/// </summary>
	public void play(int index)
	{
		is_play_ = false;
		StartCoroutine(StepCoroutine(index, ev => ev.ref_quest_event_loop, () => is_play_ = true));
	}

	/// <summary>
	/// Forgets wave index's event.
	/// </summary>
	public void reset(int index)
	{
		is_reset_ = false;
		QuestEventLua ev = GetEvent(index);
		if (ev != null)
		{
			ev.is_init = false;
			ev.scene_command_data.Clear();
		}
		is_reset_ = true;
	}

	/// <summary>
	/// Forgets every event.
	/// </summary>
	public void clear()
	{
		StopAllCoroutines();
		events_.Clear();
		is_load_ = false;
		is_end_ = false;
		is_init_ = false;
		is_play_ = false;
		is_reset_ = false;
	}
}
