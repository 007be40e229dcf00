/*
 * Clears the local download cache behind a progress popup. The popup starts at 0%, both cache
 * directories are deleted, and then a counter runs to 100%. After that the popup closes, is
 * despawned and the menu moves to its next state. A running flag stops a second clear from
 * starting while one is in progress.
 */
using UnityEngine;
using System.Collections;

public class OptionCacheClearer : MenuPrefabBase
{
	[SerializeField]
	private GameObject clear_progress_popup;
	[SerializeField]
	private string popup_header_text_key_ = "clear_cache";
	[SerializeField]
	private string popup_body_text_key_ = "clear_cache_progress";
	private bool routine_already_running_;
	private bool is_start_;

	public void Start()
	{
		is_start_ = true;
		StartProgress();
	}

	void OnEnable()
	{
		// Before Start has run, enabling does nothing, so the first activation starts the clear
		// only once, from Start.
		if (!is_start_)
		{
			return;
		}
		StartProgress();
	}

	void StartProgress()
	{
		if (routine_already_running_ == false)
		{
			routine_already_running_ = true;
			// The coroutine runs on the GameSystem instance, so it continues even if this
			// component's object is deactivated.
			GameSystem.instance.StartCoroutine(ClearProgress());
		}
	}

	IEnumerator ClearProgress()
	{
		Transform instance = GameSystem.instance.pool_system.Spawn("Menu", clear_progress_popup.transform, Vector3.zero, Quaternion.identity, transform);

		// Spawned with zero y scale; Open is expected to animate it in.
		instance.localScale = new Vector3(1f, 0f, 1f);
		instance.localPosition = Vector3.zero;

		MenuCommonPopup popup = instance.GetComponent<MenuCommonPopup>();
		popup.SetHeader(popup_header_text_key_);
		int progress = 0;
		popup.SetMessage(popup_body_text_key_, progress);
		popup.Open();
		yield return GameSystem.instance.StartCoroutine(ClearCoroutine());

		// The shown percentage goes 0, 3, …, 96; then 99 is raised to 100 and shown, and the next
		// step of 3 ends the loop. That is 34 frames, one per value.
		for (int i = 0; i < 101; i += 3)
		{
			if (i >= 97)
				i = 100;

			popup.SetMessage(popup_body_text_key_, i);
			yield return null;
		}

		yield return null;

		bool popup_closed_completely = false;
		popup.Close(() =>
		{
			popup_closed_completely = true;
		});

		while(!popup_closed_completely)
		{
			yield return null;
		}

		GameSystem.instance.pool_system.Despawn("Menu", popup.transform);
		routine_already_running_ = false;
		NextState();
	}

	IEnumerator ClearCoroutine()
	{
		// The platform subfolder is deleted first, then the whole local path.
		UtilityIO.Delete.Directory(UtilityIO.getLocalPath() + UtilityIO.getLocalPlatform(), true);
		UtilityIO.Delete.Directory(UtilityIO.getLocalPath(), true);
		yield return null;
	}
}
