/*
 * Drives the battle speed toggle and the auto-play button, saving both choices in the user
 * parameters of the data system. Awake fetches the data system and applies the saved auto state.
 * Start maps the saved speed to a toggle index and to Time.timeScale. OnDestroy puts the time
 * scale back to 1.
 */
using UnityEngine;

public class BattleSpeedControl : BattleUIBase 
{
	[SerializeField]
	private Common.UI.ButtonObj auto_play_button_;
	[SerializeField]
	private UISprite auto_play_sprite_;
	[SerializeField]
	private Common.UI.ToggleButtonObj time_toggle;
	[SerializeField]
	public UILabel speed_button_text; 
	private DataSystem data_system;
 	private string push_on_ = "common_button_01_normal";
	private string push_off_ = "common_button_01_orange";
	
	private float time_scale
	{ 
		get { return data_system.user_param.play_time; } 
		// The cast truncates toward zero, so 2.5 would be stored as 2.
		set { data_system.user_param.play_time = (int)value; } 
	}

	public bool play_auto
	{
		get { return data_system.user_param.play_auto; }
		set { data_system.user_param.play_auto = value; }
	}

	public GameObject GetAutoPlayButtonObject()
	{
		return auto_play_button_.gameObject;
	}

	public GameObject GetTimeToggleButtonObject()
	{
		return time_toggle.gameObject;
	}

	private void Awake()
	{
		data_system = GameSystem.instance.data_system;
		setAutoPlay ();
	}

	protected override void Start()
	{
		// A stored 0 or 1 runs at 1x, exactly 2 at 2x, and anything above 2 at 3x, each with its
		// matching toggle index.
		if ( time_scale < 2 )
		{
			time_toggle.toggleIndex = 0;
			Time.timeScale = 1f;
		}
		else if ( time_scale == 2 )
		{
			time_toggle.toggleIndex = 1;
			Time.timeScale = 2f;
		}
		else if ( time_scale > 2 )
		{
			time_toggle.toggleIndex = 2;
			Time.timeScale = 3f;
		}
		SetTimeScaleButtonLabel ( time_scale );
		base.Start();

		// During the newbie tutorial both buttons are switched off and made non-functional after
		// the normal setup above.
		if (GameSystem.instance.tutorial_system.is_newbie_tutorial)
		{
			auto_play_button_.state = ButtonState.Off;
			auto_play_button_.function_state = false;

			time_toggle.state = ButtonState.Off;
			time_toggle.function_state = false;
		}
	}

	// オート
	public void ChangeAutoPlay()
	{
		// Flips the stored flag, then redraws the button and the SleepEnable state from the new
		// value.
		play_auto = ( play_auto == true ) ? false : true ;
		setAutoPlay ();
	}
    
	// オートの状態を適応
	public void setAutoPlay()
	{
		if ( play_auto )
		{
			GameSystem.instance.SleepEnable(false);
			// オート
			auto_play_sprite_.spriteName = push_off_;
		}
		else
		{
			GameSystem.instance.SleepEnable(true);
			auto_play_sprite_.spriteName = push_on_;
		}
	}

	public void TimeScaleChange()
	{
		// Each index moves one step along the 1x, 2x, 3x cycle. Index 0, set for 1x, gives 2x; 1
		// gives 3x; 2 wraps to 1x.
		switch( time_toggle.toggleIndex )
		{
		case 0:
			time_scale = 2f;
			Time.timeScale = 2f;
			break;
		case 1:
			time_scale = 3f;
			Time.timeScale = 3f;
			break;
		case 2:
			time_scale = 1f;
			Time.timeScale = 1f;
			break;
		}
		SetTimeScaleButtonLabel ( time_scale );
	}

	public void SetTimeScaleButtonLabel( float time_scale_number )
	{
		// A speed of 2 shows as "x 2".
		speed_button_text.text = "x " + time_scale_number.ToString();
	}

	void OnDestroy()
	{
		// Resets the global time scale so later scenes do not keep the battle speed.
		Time.timeScale = 1.0f;
	}
}
