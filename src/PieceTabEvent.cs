/*
 * A category tab. SetTabData stores the category and callback and sets the label text, SetActive
 * swaps the sprite and label colour between the on and off looks, and a press hands this tab and
 * its category to the callback.
 */
using UnityEngine;

public class PieceTabEvent : MonoBehaviour 
{
	[SerializeField]
	private ExternalizedUILabel tab_label_;
	[SerializeField]
	private UISprite tab_sprite;
	[SerializeField]
	private UIParameter.LabelParamObjectType on_color_param;
	[SerializeField]
	private UIParameter.LabelParamObjectType off_color_param;
	[SerializeField]
	private string on_sprite_name = string.Empty;
	[SerializeField]
	private string off_sprite_name = string.Empty;

	private Callback call_back_;
	private int category_;

	public void SetTabData( int category, Callback call_back )
	{
		category_ = category ;
		call_back_ = call_back ;

		string label_key = string.Empty;
		// Category 1 gets the costume label and category 2 the weapon label.
		if( category_ == 1)
		{
			label_key = "common_costume";
		}
		else if( category_ == 2)
		{
			label_key = "common_weapon";
		}

		TextManager.TextData text_data = GameSystem.instance.text_manager.GetTextData( label_key );
		tab_label_.text = text_data.text ;
	}

	public void SetActive(bool active)
	{
		if( active )
		{
			tab_sprite.spriteName = on_sprite_name;
			// The first param object holds the label colour, and ReflectParam below applies the
			// change.
			tab_label_.param_objects_[0] = on_color_param;
		}
		else
		{
			tab_sprite.spriteName = off_sprite_name;
			tab_label_.param_objects_[0] = off_color_param;
		}
		tab_label_.ReflectParam();
	}

	public void PushTabButton()
	{
		if( call_back_ != null )
		{
			call_back_( this, category_ );
		}
	}
}
