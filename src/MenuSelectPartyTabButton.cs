/*
 * Tab button that reports its id through a callback when pushed and swaps its sprite between the
 * on and off names.
 */
using UnityEngine;

public class MenuSelectPartyTabButton : MonoBehaviour
{
	[SerializeField]
	private string on_sprite_name_ = string.Empty;

	[SerializeField]
	private string off_sprite_name_ = string.Empty;

	[SerializeField]
	private UISprite sprite_;

	private int id_;

	private System.Action<int> call_back_;

	public void Init(System.Action<int> call_back, int id)
	{
		id_ = id;
		call_back_ = call_back;
	}

	public void PushButton()
	{
		// Before Init sets a callback, a push does nothing and plays no sound either.
		if (call_back_ != null)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0004", false);
			call_back_(id_);
		}
	}

	public void SetTabActive(bool active)
	{
		if (active)
		{
			sprite_.spriteName = on_sprite_name_;
		}
		else
		{
			sprite_.spriteName = off_sprite_name_;
		}
	}

	public void SetTabActive(int in_id)
	{
		// Lets one id be sent to every tab: only the tab with the matching id turns on.
		if (in_id == id_)
		{
			sprite_.spriteName = on_sprite_name_;
		}
		else
		{
			sprite_.spriteName = off_sprite_name_;
		}
	}
}
