using System;

/// <summary>
/// Runs the monthly login bonus presentation in the home scene: it holds the home main, the
/// flag that the fade-out has started, and hands the end of the characters' login to its
/// listeners.
/// </summary>
public class MonthlyLoginBonusWindowController : MenuPrefabBase
{
	public HomeMain home_main_;

	/// <summary>
	/// Set when the presentation starts fading out.
	/// </summary>
	public bool fade_start = false;

	/// <summary>
	/// Raised when the home characters have finished their login.
	/// </summary>
	public event Action login_end_callback_
	{
		add { home_main.home_character_manager.login_end_callback_ += value; }
		remove { home_main.home_character_manager.login_end_callback_ -= value; }
	}

	public HomeMain home_main
	{
		get
		{
			if (home_main_ == null) home_main_ = MenuMainBase.current_scene_main as HomeMain;
			return home_main_;
		}
	}

	void Awake()
	{
		fade_start = false;
		if (home_main_ == null) home_main_ = MenuMainBase.current_scene_main as HomeMain;
	}
}
