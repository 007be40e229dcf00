using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the menu scene's main state controller and hands it the end-of-scene work.
/// </summary>
public class MenuStateCtrlManager : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private MenuStateController main_state_controller_;

	public MenuStateController main_state_controller
	{
		get
		{
			if (main_state_controller_ == null) main_state_controller_ = GetComponentInChildren<MenuStateController>();
			if (main_state_controller_ == null) main_state_controller_ = gameObject.AddComponent<MenuStateController>();
			return main_state_controller_;
		}
	}

	/// <summary>
	/// Runs callback when the scene ends.
	/// </summary>
	public void SetEndSceneCallBack(Action callback)
	{
		main_state_controller.end_scene_call_back_ = callback;
	}

	/// <summary>
	/// Runs coroutine to its end before the scene ends.
	/// </summary>
	public void SetEndSceneCoroutine(Func<IEnumerator> coroutine)
	{
		main_state_controller.end_scene_coroutine_ = coroutine;
	}
}
