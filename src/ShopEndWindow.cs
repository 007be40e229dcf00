/*
 * An end-of-purchase message popup. It spawns its framed background, shows either localized text
 * by key or raw text, and can show an extension result with only the after value. Closing with the
 * back key re-enables all buttons, invokes call_back_ and despawns the popup from the "Shop" pool.
 */
using UnityEngine;
using System;

public class ShopEndWindow : PopupBase
{
	public System.Action call_back_;

	[SerializeField]
	private Transform menu_window_base_;

	[SerializeField]
	private LocalizeUILabel localize_;

	[SerializeField]
	private ExternalizedUILabel label_;

	[SerializeField]
	private GameObject extention_object_;

	[SerializeField]
	private ExternalizedUILabel extention_after_;

	[SerializeField]
	private LocalizeUILabel extention_label_;

	/// <summary>
	/// Zero by default, so the background gets a size of 0×0 unless the field is set in the
	/// inspector.
	/// </summary>
	[SerializeField]
	private Vector3 menu_window_size_ = Vector3.zero;

	private void Start()
	{
		Transform trans = null;
		trans = GameSystem.instance.pool_system.Spawn("Shop", menu_window_base_, Vector3.zero, Quaternion.identity, base.transform);
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.GetComponent<MenuWindowBase>().SetSize((int)menu_window_size_.x, (int)menu_window_size_.y);
	}

	/// <summary>
	/// The key is cleared before the raw text is written, so a key left by an earlier SetKey does
	/// not stay attached to this popup.
	/// </summary>
	public void SetText(string text)
	{
		localize_.Key = null;
		label_.text = text;
	}

	public void SetKey(string key)
	{
		localize_.Key = key;
	}

	/// <summary>
	/// Unlike the check window, only the value after extension is shown. When inactive, the labels
	/// are left as they were.
	/// </summary>
	public void SetExtention(bool active, int after = 0, string key = "")
	{
		if (active)
		{
			extention_object_.SetActive(active);
			extention_after_.text = after.ToString();
			extention_label_.Key = key;
		}
		else
		{
			extention_object_.SetActive(active);
		}
	}

	protected override void OnSpawned()
	{
		Open();
	}

	protected override void OnBackKey()
	{
		base.OnBackKey();
		Close(CloseWindow);
	}

	/// <summary>
	/// Runs after Close finishes. call_back_ is invoked without a null check, so it must be
	/// assigned.
	/// </summary>
	private void CloseWindow()
	{
		GameSystem.instance.button_system.state = ButtonState.All;
		call_back_();
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
	}
}
