/*
 * Mission type selection menu with one plate per type. On Start it waits for a new-icon request,
 * then fills each plate's explanation key, banner texture and status marker from
 * main_.mission_type_status. It locks the fourth plate when the speedrun content flag is 0 and
 * then fades in. Each plate button turns input off, sets main_.mission_type and moves to the
 * matching state. Event and advent fetch their data once per instance first, and speedrun first
 * computes its difficulty cap or shows a not-open popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class SelectMissionType : MenuPrefabBase
{
	const string SIMPLE_EXPLAIN_TEXT_KEY = "mission_simple_explain_";

	MissionMain main_;
	CoroutineManager coroutine_manager_;

	[System.Serializable]
	public class MissionTypePlate
	{
		public LocalizeUILabel simple_explain;
		public UILabel boost_label;
		public MenuAlphaAnimationLabel alpha_animation;
		public PlateType type;
		public GameObject close_sprite;

		public List<GameObject> status = new List<GameObject>();
	}

	public enum PlateType
	{
		None = 0,
		Main,
		Special,
		Advent,
		Speedrun,
	};

	[SerializeField]
	AssetBundleSprite[] asset = new AssetBundleSprite[4];
	[SerializeField]
	List<MissionTypePlate>	plate_list_ = new List<MissionTypePlate>();
	[SerializeField]
	List<BoxCollider>		plate_collider_ = new List<BoxCollider>();

	bool[]			label_kind_ = new bool[4];
	bool			first_push_event_ = true;
	getEventMissionAPI event_api = new getEventMissionAPI();
	bool			first_push_advent_ = true;
	getAdventAPI advent_api = new getAdventAPI();

	PopupParam		popup_param_ = new PopupParam();

	void Awake()
	{
		main_ = GameObject.Find("/MissionMain").GetComponent<MissionMain>();
	}

	void Start ()
	{
		game_system.coroutine_manager.Run( WaitAPI() );
	}

	void OnSpawned(){

		if(coroutine_manager_ == null) {
			coroutine_manager_ = game_system.coroutine_manager;
		}

		// プレートのアニメーションを待つ
		coroutine_manager_.Run( WaitPlateAniamtion() );

		// Colliders are re-enabled on each spawn because DisableBoxCollider turns them off when a
		// plate is pressed.
		foreach(var col in plate_collider_) col.enabled = true;
	}

	IEnumerator WaitAPI() {
		getMissionTopNewIconAPI API = new getMissionTopNewIconAPI();
		API.Request();

		while ( true )
		{
			if ( API.is_end )
				break;
			yield return null;
		}

		for(int i=0; i<plate_list_.Count; ++i) SetPlateData(plate_list_[i]);
        // The fourth plate's lock sprite follows content_open_status[1], the same flag
        // PushSpeedrunMission checks.
        if (plate_list_.Count >= 4)
        {
            if (GameSystem.instance.data_system.user_param.content_open_status[1] == 0)
            {
                plate_list_[3].close_sprite.SetActive(true);
            }
            else
            {
                plate_list_[3].close_sprite.SetActive(false);
            }
        }

        
		game_system.coroutine_manager.Run( main_.FadeIn() );
	}

	void SetPlateData(MissionTypePlate plate)
	{
		// Hides every status object and clears the shared label_kind_ flags so nothing carries
		// over from the previous plate.
		for(int i=0; i<plate.status.Count; ++i) plate.status[i].SetActive(false);
		for(int i=0; i<label_kind_.Length; ++i) label_kind_[i] = false;

		plate.simple_explain.Key = SIMPLE_EXPLAIN_TEXT_KEY + (int)plate.type;

		// Types run from Main to Speedrun (1 to 4) and index at type - 1; e.g. Special (2) gives
		// key mission_simple_explain_2, banner banner_mission_010002 and mission_type_status[1].
		int type = (int)plate.type;
		asset[type - 1].LoadTexture( "AssetBundle/Banner/","missiontop", "banner_mission_0100" + string.Format( "{0:D2}",type ), true);

		SetStatusFlag(main_.mission_type_status[type - 1]);

		SetStatusObjectActive (plate);
	}

	void SetStatusFlag (int status) {

		// Status 1 sets the first flag and any other value sets the second; SetStatusObjectActive
		// then shows status[0] only for 1, leaving every object hidden otherwise.
		if (status == 1) {
			label_kind_[0] = true;
		}
		else {
			label_kind_[1] = true;
		}
	}

	void SetStatusObjectActive(MissionTypePlate plate)
	{
		if ( label_kind_[0] == true )
		{
			plate.status[0].SetActive ( true );
		}
		else if ( label_kind_[1] == false )
		{
			if ( label_kind_[2] == true )
			{
				plate.status[1].SetActive ( true );
			}
			else if ( label_kind_[3] == true )
			{
				plate.status[2].SetActive ( true );
			}
		}
	}

	IEnumerator WaitEventAPI()
	{
		// The event request is sent only on the first press; later presses go straight to the
		// Event state.
		if ( first_push_event_ == true )
		{
			event_api.Request();

			while ( true )
			{
				if ( event_api.is_end )
					break;
				yield return null;
			}

			first_push_event_ = false;
		}

		main_.mission_type = MissionType.SpecialMission;
		NextState( "Event" );
	}

	IEnumerator WaitAdventAPI()
	{
		// Same once-only request as the event path, for advent data.
		if( first_push_advent_ == true)
		{
			advent_api.Request();

			while (true)
			{
				if (advent_api.is_end)
					break;
				yield return null;
			}

			first_push_advent_ = false;
		}

		main_.mission_type = MissionType.AdventMission;
		NextState("Advent");
	}

	void SetSpeedrunDifficultyMax()
	{
		// Built by concatenation: "133", 5 padded to "0005" and "01" give 133000501, and 6 gives
		// 133000601.
		int sora1 = int.Parse( string.Format( "{0}{1:0000}{2}", "133", 5, "01" ) );
		int sora2 = int.Parse( string.Format( "{0}{1:0000}{2}", "133", 6, "01" ) );

		// Starts at 1 and rises to 5 or 6 when the matching id is among the released statuses,
		// keeping the larger if both appear.
		int difficulty = 1;

		foreach ( WebClient.Struct.ReleaseStatus status in main_.mission_system.mission_status )
		{
			if ( status.released_id == sora1)
			{
				difficulty = Mathf.Max( difficulty, 5 );
			}
			else if ( status.released_id == sora2)
			{
				difficulty = Mathf.Max( difficulty, 6 );
			}
		}

		// Resets the quest mission id before the speedrun state is entered.
		game_system.data_system.quest_data_system.mission_id = 0;
		game_system.data_system.speedrun_system.difficulty_max = difficulty;
	}

	System.Collections.IEnumerator WaitPlateAniamtion()
	{
		game_system.button_system.state = ButtonState.Off;
		yield return null;	// 一瞬ならないから
		
		// アニメーションが終わるまで待つ
		while ( true )
		{
			// Waits on the animation registered under this object's name, then one more frame,
			// before buttons are turned back on.
			if ( main_.animation_manager_.IsEndAnimation( name ) == true ) break;

			yield return null;
		}
		
		yield return null;
		
		game_system.button_system.state = ButtonState.Normal;
	}


	///  -----------  ボタンハンドラ  -------------

	public void PushMainMission()	// メインミッション
	{
		DisableBoxCollider();

		main_.mission_type = MissionType.StoryMission;
		NextState("Mission");
	}

	public void PushEventMission()	// イベント(特別)ミッション
	{
		DisableBoxCollider();

		game_system.coroutine_manager.Run( WaitEventAPI() );
	}

	public void PushAdventMission()
	{
		DisableBoxCollider();
		
		game_system.coroutine_manager.Run( WaitAdventAPI() );
	}
	public void PushSpeedrunMission()
    {
        // With the speedrun flag at 0, a not-open popup is shown with buttons off; its OK closes
        // the popup and ChangeButtonState turns buttons back on.
        if (GameSystem.instance.data_system.user_param.content_open_status[1] == 0)
        {
            GameSystem.instance.button_system.state = ButtonState.Off;
            PopupSystem popup_system = GameSystem.instance.popup_system;

            popup_param_ = new PopupParam();
            popup_param_.popup_mode_ = PopupMode.Normal;
            popup_param_.header_text_key_ = "not_open_window_title";
            popup_param_.popup_text_key_ = "no_open_speedrun_condition_text";
            popup_param_.ok_call_back_ = () => { EndNotOpenWindow(); };
            popup_system.param_ = popup_param_;
            popup_system.OpenWindow();
        }
        else
        {
            DisableBoxCollider();
            main_.mission_type = MissionType.SpeedrunMission;
            SetSpeedrunDifficultyMax();
            NextState("Speedrun");
        }
	}

	void DisableBoxCollider()
	{
		// Turns off global button input and every plate collider so no second plate can be pressed
		// while the chosen transition runs.
		game_system.button_system.state = ButtonState.Off;
		foreach(var col in plate_collider_) col.enabled = false;
	}

	void EndNotOpenWindow()
	{
		GameSystem.instance.popup_system.Close(ChangeButtonState);
	}

	void ChangeButtonState()
	{
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	public void PushBackKey()
	{
		NextState("BackButton");
	}
}
