using UnityEngine;

/// <summary>
/// Base of the menu scene mains. Awake makes it the current scene main and opens the "Menu"
/// pool; Start hands the end of the scene (EndCallBack) to the state controller, puts the back
/// key handler in place; the menu state machine starts on the next frame.
/// </summary>
public class MenuMainBase : MonoBehaviour
{
	private static MenuMainBase current_scene_main_;

	/// <summary>
	/// The main of the menu scene that runs now.
	/// </summary>
	public static MenuMainBase current_scene_main { get { return current_scene_main_; } }

	[SerializeField]
	public MenuPrefabManager prefab_manager_;

	[SerializeField]
	public MenuStateCtrlManager state_manager_;

	[SerializeField]
	public MenuAnimationManager animation_manager_;

	private bool is_end_ = false;

	protected virtual void Awake()
	{
		current_scene_main_ = this;
		// The pool of the menu prefabs (MenuPrefabManager and the menus spawn under "Menu").
		GameSystem.instance.pool_system.CreateTag("Menu");
		if (prefab_manager_ == null) prefab_manager_ = GetComponentInChildren<MenuPrefabManager>();
		if (state_manager_ == null) state_manager_ = GetComponentInChildren<MenuStateCtrlManager>();
		if (animation_manager_ == null) animation_manager_ = GetComponentInChildren<MenuAnimationManager>();
		// Started here, not in Start: some mains (PartyMain, the arena result mains) override Start
		// without calling it, and their menus run all the same.
		if (state_manager_ != null) StartCoroutine(PlayAfterStarts());
	}

	protected virtual void Start()
	{
		if (state_manager_ != null)
		{
			MenuStateController controller = state_manager_.main_state_controller;
			if (controller.prefab_manager == null) controller.prefab_manager = prefab_manager_;
			state_manager_.SetEndSceneCallBack(EndCallBack);
		}

		AndroidBackKey back_key = GameSystem.instance.button_system.back_key;
		if (back_key != null)
		{
			InitializeBackKey();
			back_key.enabled = true;
		}
	}

	/// <summary>
	/// Starts the menu state machine one frame later, once every part of the scene (the prefab
	/// manager with its pool above all) has run its own Start.
	/// </summary>
	private System.Collections.IEnumerator PlayAfterStarts()
	{
		yield return null;
		state_manager_.main_state_controller.Play();
	}

	/// <summary>
	/// Puts the scene's back key handler in place: by default the back key is the back button.
	/// </summary>
	protected virtual void InitializeBackKey()
	{
		GameSystem.instance.button_system.back_key.Push(() =>
		{
			if (state_manager_ == null) return;
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
			state_manager_.main_state_controller.NextCallback("BackButton");
		});
	}

	/// <summary>
	/// The scene ends.
	/// </summary>
	protected virtual void EndCallBack()
	{
		is_end_ = true;
	}

	public bool is_end { get { return is_end_; } }

	protected virtual void OnDestroy()
	{
		if (current_scene_main_ == this) current_scene_main_ = null;
	}
}
