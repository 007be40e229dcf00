/*
 * Tab button that gets its label from a text key and its push callback in Init. It swaps sprite
 * and colors between on and off looks, and can be tinted and disabled through its collider.
 */
using UnityEngine;

public class MenuSelectTabButton : MonoBehaviour
{
	[SerializeField]
	private UILabel text_;
	[SerializeField]
	private UISprite sprite_;
	[SerializeField]
	private string on_sprite_name_ = "";
	[SerializeField]
	private string off_sprite_name_ = "";

	[SerializeField]
	private BoxCollider collider_;

	private System.Action call_back_;

	public void Init(System.Action call_back, string text_key)
	{
		TextManager.TextData data = GameSystem.instance.text_manager.GetTextData(text_key);
		text_.text = data.text;
		text_.bitmapFont = data.font_;

		this.call_back_ = call_back;
	}

	public void PushButton()
	{
		// Until Init supplies a callback, pushing does nothing, not even the sound.
		if(call_back_ != null){
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
			call_back_();
		}
	}

	public void SetTabActive(bool active)
	{
		// text_ is null-checked here, so a tab without a label still switches its sprite.
		if(active){
			if(text_ != null){
				text_.color = Color.white;
				text_.effectColor = Color.black;
			}
			sprite_.spriteName = on_sprite_name_;
		}else{
			if(text_ != null){
				text_.color = Color.black;
				text_.effectColor = Color.white;
			}
			sprite_.spriteName = off_sprite_name_;
		}
	}

	public void SetSprite(string sprite_name, string on_sprite_name)
	{
		// The new sprite becomes the off look and is shown at once, so the tab appears inactive
		// until SetTabActive(true).
		sprite_.spriteName = sprite_name;
		this.on_sprite_name_ = on_sprite_name;
		this.off_sprite_name_ = sprite_name;
	}

	public void SetTextActive(bool active)
	{
		text_.enabled = active;
	}

	public void SetColor(Color color, bool active = true)
	{
		sprite_.color = color;
		text_.effectColor = color;
		// active defaults to true, so a plain tint keeps the tab pressable.
		this.collider_.enabled = active;
	}
}
