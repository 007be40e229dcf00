using System;
using UnityEngine;

/// <summary>
/// A menu shortcut button: a tap hands its state name (next_state_, else the object's name) to
/// call_back_.
/// </summary>
public class MenuCoordinationButton : Common.UI.ButtonObj
{
	public Action<string> call_back_;

	[SerializeField]
	private string next_state_ = string.Empty;

	[SerializeField]
	private UISprite button_sprite_;

	public string next_state { get { return string.IsNullOrEmpty(next_state_) ? gameObject.name : next_state_; } }

	public void SetButtonSprite(string sprite_name)
	{
		UISprite s = button_sprite_ != null ? button_sprite_ : GetComponent<UISprite>();
		if (s != null) s.spriteName = sprite_name;
	}

	protected override void Send()
	{
		if (call_back_ == null) return;
		ButtonManager button_manager = GameSystem.instance.button_manager;
		if (button_manager.send_button_) return;
		button_manager.send_button_ = true;
		if (!string.IsNullOrEmpty(sound_on_push_)) GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_);
		call_back_(next_state);
	}
}
