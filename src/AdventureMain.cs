using System.Collections;
using UnityEngine;

/// <summary>
/// The story scene of a quest ("Adventure" in the quest's scene list: before or after a boss, at
/// the start or the end). Plays the story AdventureDataSystem names (its Lua script, the event
/// file plus ".txt", or its event script when adventure_lua is off) on the scene's message window
/// and background, then goes on to the quest's next scene.
/// </summary>
public class AdventureMain : MonoBehaviour
{
	[SerializeField]
	private AdventureCtrl adventure_ctrl_;
	[SerializeField]
	private AdventureLuaCtrl adventure_lua_ctrl_;
	[SerializeField]
	private MessageCtrl message_ctrl_;
	[SerializeField]
	private BgCtrl bg_ctrl_;

	private SceneState scene_state_;

	public SceneState scene_state
	{
		get { return scene_state_; }
		set { scene_state_ = value; }
	}

	public AdventureCtrl adventure_ctrl { get { return adventure_ctrl_; } }
	public AdventureLuaCtrl adventure_lua_ctrl { get { return adventure_lua_ctrl_; } }
	public MessageCtrl message_ctrl { get { return message_ctrl_; } }

	void Awake()
	{
		GameSystem.instance.pool_system.CreateTag("Adventure");
		adventure_ctrl_.message_ctrl = message_ctrl_;
		adventure_ctrl_.bg_ctrl = bg_ctrl_;
		adventure_lua_ctrl_.adventure_ctrl = adventure_ctrl_;
		adventure_lua_ctrl_.message_ctrl = message_ctrl_;
	}

	IEnumerator Start()
	{
		GameSystem game_system = GameSystem.instance;
		AdventureDataSystem adventure_data_system = game_system.data_system.adventure_data_system;
		game_system.button_system.state = ButtonState.Off;

		// The story is read before the screen shows.
		bool is_lua = adventure_data_system.adventure_lua;
		if (is_lua)
		{
			adventure_lua_ctrl_.load(0, adventure_data_system.adventure_path, adventure_data_system.adventure_file + ".txt");
			while (!adventure_lua_ctrl_.is_load) yield return null;
		}
		else
		{
			adventure_ctrl_.load(0, adventure_data_system.adventure_path, adventure_data_system.adventure_file);
			while (!adventure_ctrl_.is_load) yield return null;
		}

		if (game_system.loading_tips_ctrl.is_play)
		{
			game_system.loading_tips_ctrl.stop();
			while (game_system.loading_tips_ctrl.is_play) yield return null;
		}
		Fade.instance.fade_in(Color.black, 0);
		while (!Fade.instance.is_end) yield return null;

		adventure_ctrl_.initUI();
		game_system.button_system.state = ButtonState.Normal;
		if (is_lua)
		{
			adventure_lua_ctrl_.play(0);
			yield return null;
			while (!adventure_lua_ctrl_.is_end) yield return null;
		}
		else
		{
			yield return adventure_ctrl_.playWait(0);
		}

		// On to the quest's next scene (unless the script asked for a scene of its own).
		game_system.button_system.state = ButtonState.Off;
		if (!game_system.scene_ctrl.isScene()) yield break;
		Fade.instance.fade_out(Color.black, 0);
		while (!Fade.instance.is_end) yield return null;
		game_system.pool_system.DespawnAll("Adventure");
		scene_state_.setScene(string.Empty);
	}
}
