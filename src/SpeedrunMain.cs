/*
 * Sets up the speedrun top menu scene. Awake clears the run state (floor, heat gauge, points,
 * battle type, party number, dead flags), creates the "SpeedrunTop" pool tag, turns buttons off
 * and requests the area list. end_get_api turns true when the area API finishes. Start marks the
 * run as active and clears the result, kizuna points and item data. GoFirstAdventure loads a voice
 * and then queues the opening story scene before returning to this menu. GoFirstEpisodeScene and
 * EndCallBack clear the three pool tags this menu uses.
 */
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.speedrun;
using WebClient.Struct;

public class SpeedrunMain : MenuMainBase
{
	[SerializeField]
	private GameObject				adele_parent_;					// アデレ開幕ボイスのメインオブジェクト
	[SerializeField]
	private GameObject				caro_parent_;					// キャロ開幕ボイスのメインオブジェクト
	
	private SpeedrunSystem			system_;
	private bool					end_get_api_ = false;
	public bool 					load_end_first_event = false;
	
	public GameObject				adele_parent					{ get{ return adele_parent_; } }
	public GameObject				caro_parent						{ get{ return caro_parent_; } }
	public SpeedrunSystem			system							{ get{ return system_; } }
	public bool						end_get_api						{ get{ return end_get_api_; } }
	
	/// <summary>
	/// The reset and the pool tag come before base.Awake, and buttons stay off until something sets
	/// them back on, such as GoFirstEpisodeScene.
	/// </summary>
	protected override void Awake()
	{
		GameSystem game_system = GameSystem.instance;
		system_ = game_system.data_system.speedrun_system;
		ResetSpeedrunStatus();
		game_system.pool_system.CreateTag("SpeedrunTop");
		game_system.button_system.state = ButtonState.Off;
		
		getAreaAPI api = new getAreaAPI();
		api.Request();
		// The handler only sets a flag. Other code has to poll end_get_api to know the area data
		// is ready.
		api.on_end += () => { EndAPI(); };
		
		base.Awake();
	}
	
	public void EndAPI()
	{
		end_get_api_ = true;
	}
	
	/// <summary>
	/// Despawns everything under the "Menu", "SpeedrunTop" and "Adventure" pool tags when the menu
	/// ends.
	/// </summary>
	protected override void EndCallBack()
	{
		base.EndCallBack();
		
		GameSystem.instance.pool_system.DespawnAll( "Menu" );
		GameSystem.instance.pool_system.DespawnAll( "SpeedrunTop" );
		GameSystem.instance.pool_system.DespawnAll( "Adventure" );
	}
	
	/// <summary>
	/// Sets the per-run values to their defaults before base.Start runs.
	/// </summary>
	protected override void Start()
	{
		GameSystem.instance.data_system.speedrun_system.is_speedrun = true;
		
		SpeedrunSystem speedrun_system = GameSystem.instance.data_system.speedrun_system;
		speedrun_system.result_type_ = SpeedrunResultType.None;
		
		for( int i = 0; i < speedrun_system.is_party_kizuna_point.Length; i++ )
		{
			speedrun_system.is_party_kizuna_point[i] = 0;
		}
		
		speedrun_system.get_item_data.Clear();
		
		speedrun_system.result_data = new SpeedrunSystem.SpeedrunResult();
		
		base.Start();
	}
	
	// チェイン闘技場リセット
	private void ResetSpeedrunStatus()
	{
		GameSystem game_system = GameSystem.instance;
		game_system.data_system.quest_data_system.quest_floor = 0;
		game_system.data_system.battle_data_system.ResetHeatGauge( 0 );
		game_system.data_system.user_param.total_run_point = 0;
		game_system.data_system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.NORMAL;
		game_system.data_system.speedrun_system.party_number = 0;
		
		// All parties start alive, so CreateTeamWindow can select any of them.
		for( int i = 0; i < game_system.data_system.speedrun_system.is_dead_party_.Length; i++ )
		{
			game_system.data_system.speedrun_system.is_dead_party_[i] = false;
		}
	}
	
	// ストーリーをはじめからへ移行する
	public void GoFirstAdventure()
	{
		GameSystem game_system = GameSystem.instance;
		string adele_voice = "vo_speedrun_0100";
		// SetEnd runs only after the voice data has loaded.
		game_system.sound_ctrl.SoundDataLoadList( "voice/speedrun/", adele_voice, SetEnd );
	}
	
	private void SetEnd()
	{
		GameSystem game_system = GameSystem.instance;
		game_system.data_system.adventure_data_system.adventure_path = "data/story/speedrun/";
		game_system.data_system.adventure_data_system.adventure_file = "story_speedrun_01_00.event";
		game_system.data_system.adventure_data_system.voice_id = -1;

		game_system.data_system.quest_data_system.scene_count = 0;
		game_system.data_system.quest_data_system.scene_list.Clear();
		// The scene list plays the story first and then returns to the speedrun top menu.
		// scene_count 0 points at its first entry.
		game_system.data_system.quest_data_system.scene_list.Add("Adventure");
		game_system.data_system.quest_data_system.scene_list.Add("Menu_Speedrun_Top");

		// Only raises a flag. The scene change itself is left to whatever reads
		// load_end_first_event.
		load_end_first_event = true;
	}
	
	// エピソードタブへ移行する
	public void GoFirstEpisodeScene()
	{
		// Turns buttons back on and clears the pooled menu objects before moving to the Quest
		// scene.
		GameSystem.instance.pool_system.DespawnAll( "Menu" );
		GameSystem.instance.pool_system.DespawnAll( "SpeedrunTop" );
		GameSystem.instance.pool_system.DespawnAll( "Adventure" );
		GameSystem.instance.button_system.state = ButtonState.All;
		GameSystem.instance.scene_ctrl.setScene("Quest");
	}
}
