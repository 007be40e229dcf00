/*
 * Plain holder for one Lua-driven quest event: load and init flags, scene number, id, name, the
 * LuaScript, five integer references for make, download, load, init and loop, and the scene and
 * adventure command data. Every member is a get/set property over a private field, with no logic.
 */
using UnityEngine;

public class QuestEventLua
{
	private bool is_load_ = false;
	private bool is_init_ = false;
	private LuaScript lua_script_ = null;
	/// <summary>
	/// scene_no_ and lua_id_ start at -1 until a setter assigns them.
	/// </summary>
	private int scene_no_ = -1;
	private int lua_id_ = -1;
	private string lua_name_ = string.Empty;

	/// <summary>
	/// The five references start at -1. This class only stores them and never calls into Lua.
	/// </summary>
	private int ref_quest_event_make_ = -1;
	private int ref_quest_event_download_ = -1;		
	private int ref_quest_event_load_ = -1;
	private int ref_quest_event_init_ = -1;
	private int ref_quest_event_loop_ = -1;

	private SceneLuaCommandData scene_command_data_ = new SceneLuaCommandData();
	private AdventureLuaCommandData adv_command_data_ = new AdventureLuaCommandData();

	public bool is_load { get { return this.is_load_; } set { this.is_load_ = value; } }
	public bool is_init { get { return this.is_init_; } set { this.is_init_ = value; } }
	public int scene_no { get { return this.scene_no_; } set { this.scene_no_ = value; } }
	public int id { get { return this.lua_id_; } set { this.lua_id_ = value; } }
	public string name { get { return this.lua_name_; } set { this.lua_name_ = value; } }
	public LuaScript lua_script { get { return this.lua_script_; } set { this.lua_script_ = value; } }

	public int ref_quest_event_make { get { return ref_quest_event_make_; } set { ref_quest_event_make_ = value; } }
	public int ref_quest_event_download { get {return ref_quest_event_download_; } set { ref_quest_event_download_ = value; } }
	public int ref_quest_event_load { get { return ref_quest_event_load_; } set { ref_quest_event_load_ = value; } }
	public int ref_quest_event_init { get { return ref_quest_event_init_; } set { ref_quest_event_init_ = value; } }
	public int ref_quest_event_loop { get { return ref_quest_event_loop_; } set { ref_quest_event_loop_ = value; } }

	public SceneLuaCommandData scene_command_data { get { return scene_command_data_; } set { scene_command_data_ = value; } }
	public AdventureLuaCommandData adv_command_data { get { return adv_command_data_; } set { adv_command_data_ = value; } }
}
