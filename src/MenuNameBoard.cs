/*
 * Header board that shows a localized name and flavor text looked up by text key, and shows or
 * hides its back button and keeps it in this prefab's button group.
 */
using UnityEngine;

public class MenuNameBoard : MenuPrefabBase
{
	[SerializeField]
	Common.UI.ButtonObj back_button_;

	[SerializeField]
	private UILabel name_text_;
	[SerializeField]
	private UILabel flavor_text_;
	
	public void SetNameTextNameOnly(string key)
	{
		// Unlike SetNameText, this leaves the flavor text and the label font unchanged.
		var text_mgr = GameSystem.instance.text_manager;
		var text_data = text_mgr.GetTextData(key);
		name_text_.text = text_data.text;
	}

	public void SetNameText(string key)
	{
		var text_mgr = GameSystem.instance.text_manager;
		var text_data = text_mgr.GetTextData(key);
		name_text_.text = text_data.text;
		// Flavor text uses the name key plus "_text", so a key k reads the entry k_text.
		SetFlavorText(key + "_text");
		// The text entry's font is applied unless the label is an ExternalizedUILabel with at
		// least one parameter object.
		if(!(this.name_text_ is ExternalizedUILabel) || //外部ラベルじゃなかったら
		   (this.name_text_ as ExternalizedUILabel).param_objects_.Count <= 0) //もしくは、パラメータがなかったら
		{
			name_text_.bitmapFont = text_data.font_;
		}
	}

	public void SetName(string text)
	{
		name_text_.text = text;
	}
	public void SetFlavorText(string key)
	{
		var text_mgr = GameSystem.instance.text_manager;
		var text_data = text_mgr.GetTextData(key);
		// A missing entry logs a warning and leaves the previous flavor text in place.
		if(text_data == null){
			Debug.LogWarning("SetFlavorText NULL!!  Key = "+key);
			return;
		}
		flavor_text_.text = text_data.text;
		flavor_text_.MakePixelPerfect();
		// Width is taken from the printed size after MakePixelPerfect, so the label fits its new
		// text.
		flavor_text_.width = (int)flavor_text_.printedSize.x;
		if(!(this.flavor_text_ is ExternalizedUILabel) || //外部ラベルじゃなかったら
		   (this.flavor_text_ as ExternalizedUILabel).param_objects_.Count <= 0) //もしくは、パラメータがなかったら
		{
			flavor_text_.bitmapFont = text_data.font_;
		}
	}

	public void SetNameBoard(string key, bool back_button_enabled)
	{
		back_button_.gameObject.SetActive(back_button_enabled);
		this.SetNameText(key);
	}

	public override void SetButtonGroup(ButtonState group)
	{
		base.SetButtonGroup(group);
		back_button_.state = group;
	}
}
