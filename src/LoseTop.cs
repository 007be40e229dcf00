/*
 * Result screen shown after a lost battle. The previous scene's name picks one of three layouts:
 * mission, arena or speedrun. OpenCoroutine fills the title, the stamina or arena points, the
 * banner and the button labels for that layout, then plays the open animation. Each button handler
 * ignores input while opening or closing, plays a select sound and calls Close with a target
 * state. Close plays the animation in reverse and then hands that state to menu_base_. The
 * back-key handler is pushed on spawn and popped on despawn, where background music is also
 * stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient;

public class LoseTop : MonoBehaviour
{
    /// <summary>
    /// Which result scene led here; it decides the title, the counter, the visible button set, the
    /// labels and where each button goes.
    /// </summary>
    enum ButtonType
    {
        None = 0,
        Mission,
        Arena,
        Speedrun
    }

	/// <summary>
	/// True from the start of OpenCoroutine until the open animation ends; IsCanPush refuses input
	/// while it is set.
	/// </summary>
	private bool				is_open_	= false;
	private bool				is_close_	= false;

	[SerializeField]
	private GameObject			body_				;
	[SerializeField]
	private TransAnimation		trans_anime_		;
	[SerializeField]
	private MenuPrefabBase		menu_base_			;

	/// <summary>
	/// Target state set by Close and passed to menu_base_.NextState when the close animation ends.
	/// </summary>
	private string				next_state_ = System.String.Empty;
	private string				banner_jump_scene_ = System.String.Empty;
    private ButtonType          button_type_        = ButtonType.None;

	[SerializeField]
	private AssetBundleSprite	lose_jump_asset_	;

	[SerializeField]
	private UILabel				title_text_				;
	[SerializeField]
	private UILabel				button_banner_text_		;
	[SerializeField]
	private UILabel				button_center_text_		;
	[SerializeField]
	private UILabel				button_left_text_		;
	[SerializeField]
	private UILabel				button_right_text_		;

    [SerializeField]
    private GameObject          button_set2_obj_    ;
    [SerializeField]
    private GameObject          button_set3_obj_    ;

    [SerializeField]
    private UISprite            stamina_icon_       ;
    [SerializeField]
    private UILabel				stamina_now_text_	;
    [SerializeField]
    private UILabel				stamina_max_text_	;

	private void Awake()
	{
		Debug.Log( "LoseTop.Awake()" );
	}

	// Use this for initialization
	private void Start()
	{
		Debug.Log( "LoseTop.Start()" );
	}
	
	private void OnSpawned()
	{
		Debug.Log( " LoseTop OnSpawned" );

		StartCoroutine( OpenCoroutine() );

		GameSystem.instance.button_system.back_key.enabled = true;
		// Pushed here and popped in OnDespawned, so each spawn must be matched by a despawn to
		// keep the back-key stack balanced.
		GameSystem.instance.button_system.back_key.Push( PushBackKey );
	}

	private void OnDespawned()
	{
		Debug.Log( " LoseTop OnDespawned" );

		GameSystem.instance.button_system.back_key.Pop();
        GameSystem.instance.sound_ctrl.StopBGM();
	}

	// コルーチン
	IEnumerator OpenCoroutine()
	{
		// 遷移中無効にする
		is_open_ = true;
		is_close_ = false;
		// 画面表示状態にする
		body_.SetActive( true );

        // SetButtonType must run first, since the title, counter, button set and text calls below
        // all switch on button_type_.
        SetButtonType();
        SetTitle();
        SetStamina();
		SetBanner();
        SetButtonActive();
        SetButtonText();

		trans_anime_.play();
		// Polls once per frame until the transition reports its end, and only then accepts input.
		while ( true )
		{
			if ( trans_anime_.isEnd() == true )
			{
				break;
			}
			yield return null;
		}
		is_open_ = false;
	}

	IEnumerator CloseCoroutine()
	{
		// is_close_ is cleared only when the screen opens again, so once closing starts no further push is accepted.
		is_close_ = true;
		trans_anime_.reverse();
		while ( true )
		{
			if ( trans_anime_.isEnd() == true )
			{
				break;
			}
			yield return null;
		}
		menu_base_.NextState( next_state_ );
	}

    void SetButtonType()
    {
        string	prev_scene_name		= GameSystem.instance.scene_ctrl.previous_scene.name_;
        
        Debug.Log("PrevScene " + prev_scene_name);

        // Speedrun is the fallback, so an unrecognized previous scene still gets the speedrun
        // layout after the warning below.
        button_type_                = ButtonType.Speedrun;

        if( prev_scene_name == "QuestResult" )
        {
            button_type_            = ButtonType.Mission;
        }
        else if( prev_scene_name == "ArenaResult" ||
                 prev_scene_name == "BossArenaResult" )
        {
            button_type_           = ButtonType.Arena;
        }
        // スピードラン
        else if( prev_scene_name == "SpeedrunResult" )
        {
            button_type_            = ButtonType.Speedrun;
        }
        // ERROR
        else
        {
            Debug.LogWarning("Invalid PrevScene");
        }
    }

    void SetTitle()
    {
        string title_text   = string.Empty;

        switch( button_type_ )
        {
        case ButtonType.Mission:
        case ButtonType.Speedrun:
            title_text      = GameSystem.instance.text_manager.GetTextData( "lose_title_failed" ).text;
            break;

        case ButtonType.Arena:
            title_text      = GameSystem.instance.text_manager.GetTextData( "lose_title_lose" ).text;
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;
        }

        // Concatenating with String.Empty turns a null title into an empty string rather than
        // null.
        title_text_.text    = System.String.Empty + title_text;    
    }

    void SetStamina()
    {
        int stamina         = 0;
        int max_stamina     = 0;

        switch( button_type_ )
        {
        // Mission and speedrun show stamina with the stamina icon; arena shows arena points with
        // the arena icon.
        case ButtonType.Mission:
        case ButtonType.Speedrun:
            // スタミナアイコン
            stamina_icon_.spriteName    = "common_icon_stamina";
            // スタミナ取得
            stamina     = GameSystem.instance.data_system.user_param.stamina;
            max_stamina = GameSystem.instance.data_system.user_param.max_stamina;
            break;

        case ButtonType.Arena:
            // アリーナ・ポイント アイコン
            stamina_icon_.spriteName    = "common_item_icon_arena";
            // スタミナ取得
            stamina     = GameSystem.instance.data_system.user_param.arena_point;
            max_stamina = GameSystem.instance.data_system.user_param.max_arena_point;
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;
        }

        stamina_now_text_.text      = System.String.Empty + stamina.ToString();
        stamina_max_text_.text      = System.String.Empty + max_stamina.ToString();
    }

    void SetButtonActive()
    {
        // Both sets are hidden first, so only the one chosen below is visible: the three-button
        // set for mission, the two-button set for arena and speedrun.
        button_set2_obj_.SetActive( false );
        button_set3_obj_.SetActive( false );

        switch( button_type_ )
        {
        case ButtonType.Mission:
            button_set3_obj_.SetActive( true );
            break;

        case ButtonType.Arena:
            button_set2_obj_.SetActive( true );
            break;

        case ButtonType.Speedrun:
            button_set2_obj_.SetActive( true );
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;

        }        
    }

    void SetButtonText()
    {
        string button_text      = string.Empty;
        string center_text      = string.Empty;
        string side_text        = string.Empty;

        // Mission fills the left (retry) and right (mission) labels and leaves the centre empty;
        // arena and speedrun fill only the centre.
        switch( button_type_ )
        {
        case ButtonType.Mission:
            button_text         = GameSystem.instance.text_manager.GetTextData( "lose_button_retry" ).text;
            side_text           = GameSystem.instance.text_manager.GetTextData( "lose_button_mission" ).text;
            break;

        case ButtonType.Arena:
            center_text         = GameSystem.instance.text_manager.GetTextData( "lose_button_rival" ).text;
            break;

        case ButtonType.Speedrun:
            var text                   = GameSystem.instance.text_manager.GetTextData("lose_button_speedrun");
            // Only the speedrun text falls back to a built-in label when its text entry is
            // missing; the other keys read .text directly.
            center_text         = text != null ? text.text : "回廊へ";
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;
        }
        
        button_center_text_.text    = center_text;
        button_left_text_.text      = button_text;
        button_right_text_.text     = side_text;
    }
    
	void SetBanner()
    {
		// The banner is fixed: it always loads the same home banner and jumps to the gacha scene.
		SetJumpBanner( "banner_home_010002" );
		banner_jump_scene_	= "Gacha";
		button_banner_text_.text	= GameSystem.instance.text_manager.GetTextData( "lose_hint_gacha" ).text;
	}
	
	void SetJumpBanner( string in_filename )
	{
		lose_jump_asset_.LoadTexture( "AssetBundle/Banner/", "hometop", in_filename, false, null );
	}

	/// <summary>
	/// Resets the battle type to NORMAL and the mission id to 0; only the banner and home paths
	/// call this, while retry, mission and arena keep both values.
	/// </summary>
	void ClearMissionID()
    {
        GameSystem.instance.data_system.battle_data_system.battle_type      = BattleDataSystem.BATTLE_TYPE.NORMAL;

        GameSystem.instance.data_system.quest_data_system.mission_id        = 0;
    }

	void PushBackKey()
	{
		Debug.Log( " LoseTop PushBackKey" );
		if ( IsCanPush() == false )
		{
			return;
		}
	}

	void PushBannerSide()
	{
		Debug.Log( " LoseTop PushBannerSide" );
		if ( IsCanPush() == false )
		{
			return;
		}
		PlaySESelect();

		if ( banner_jump_scene_ != string.Empty )
		{
			Debug.Log( " Jump To " + banner_jump_scene_ );
            ClearMissionID();
			Close( banner_jump_scene_ );
		}
	}
    
	void PushCenter()
    { 
		Debug.Log( " LoseTop PushCenter" );
		if ( IsCanPush() == false )
		{
			return;
		}
		PlaySESelect();

        // Arena goes to "Pvp" and speedrun goes to "Speedrun".
        switch( button_type_ )
        {
        case ButtonType.Arena:
            Close( "Pvp");
            break;

        // スピードラン
        case ButtonType.Speedrun:
            Close( "Speedrun" );
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;

        }
    }
    
	void PushLeft()
    { 
		Debug.Log( " LoseTop PushLeft" );
		if ( IsCanPush() == false )
		{
			return;
		}
		PlaySESelect();

        switch( button_type_ )
        {
        case ButtonType.Mission:
            // The left button retries the mission; the right button goes to the mission state.
            Close( "Retry");
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;
        }
    }

	void PushRight()
    { 
		Debug.Log( " LoseTop PushRight" );
		if ( IsCanPush() == false )
		{
			return;
		}
		PlaySESelect();

        switch( button_type_ )
        {
        case ButtonType.Mission:
            Close( "Mission" );
            break;

        default:
            Debug.LogWarning("Invalid ButtonType");
            break;
        }
    }
	
	void PushHome()
	{		
		Debug.Log( " LoseTop PushHome" );
		if ( IsCanPush() == false )
		{
			return;
        }
		PlaySESelect();

        ClearMissionID();
		Close( "Home" );
	}
	
	private void Close( string next_state )
	{
		StartCoroutine( CloseCoroutine() );
		next_state_ = next_state;
	}
	
	bool IsCanPush()
    {
		// Input is accepted only when neither flag is set.
		bool	ret_flag = true;
		if ( is_open_ == true )
		{
			ret_flag = false;
		}
		if ( is_close_ == true )
		{
			ret_flag = false;
		}

		return ( ret_flag );
	}
	
	void PlaySESelect()
	{
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0001", false );
	}
}
