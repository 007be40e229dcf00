/*
 * Button for one gacha draw option. SetButton stores a MenuGachaButtonParam and a callback, then
 * sets the rare or friend frame, the price text with its unit suffix, the price colour and the
 * currency icon. Send, the override of the ButtonObj hook, passes the stored param's index_ to the
 * callback, so SetButton must run before the button can report anything.
 */
using UnityEngine;
using Common.UI;

public class MenuGachaNewButton : ButtonObj
{
	/// <summary>
	/// Set by SetButton; Send does nothing while it is null.
	/// </summary>
	public MenuGachaNewButtonCallBack	call_back_;

	[SerializeField]
	private GameObject			button_rare_obj_;
	[SerializeField]
	private GameObject			button_friend_obj_;
	[SerializeField]
	private UILabel				button_text_;
	[SerializeField]
	private UILabel				price_;
	[SerializeField]
	private UISprite			icon_common_;
	[SerializeField]
	private UISprite			icon_menucommon_;

	/// <summary>
	/// Kept from SetButton so that Send can report its index_. It is read only when call_back_ is
	/// set.
	/// </summary>
	private MenuGachaButtonParam param_;

	/// <summary>
	/// Sets the button.
	/// </summary>
	/// <param name="param">Button Data.</param>
	/// <param name="call_back">Call back.</param>
	public void SetButton(MenuGachaButtonParam param, MenuGachaNewButtonCallBack call_back, GachaCategory gacha_category)
	{
		call_back_ = call_back;
		param_ = param;

		// Free_ gachas show the friend frame and a "pt" price. Every other category shows the rare
		// frame and a 個 suffix; for example, price_cost_ 300 becomes "300個".
		if(gacha_category == GachaCategory.Free_) {
			button_rare_obj_.SetActive(false);
			button_friend_obj_.SetActive(true);
			price_.text = param.price_cost_.ToString() + "pt";
		} else {
			button_rare_obj_.SetActive(true);
			button_friend_obj_.SetActive(false);
			price_.text = param.price_cost_.ToString() + "個";
		}

		button_text_.text = param.button_text_;

		// Discounted prices are tinted yellow (1,1,0); all others are white.
		if (param.price_down_) {
			price_.color = new Color(1.0f, 1.0f, 0.0f);
		} else {
			price_.color = new Color(1.0f, 1.0f, 1.0f);
		}

		SetIcon (param.price_type_);

	}

	/// <summary>
	/// Send this instance.
	/// </summary>	
	protected override void Send()
	{
		Debug.Log ("Send Pushed");
		// Guards against a press that comes before SetButton or with a null callback.
		if (call_back_ != null) {
			Debug.Log("param_.index_ " + param_.index_);
			Debug.Log ("param_.price_id_ " + param_.price_id_);
			Debug.Log ("param_.get_item_num_ " + param_.get_item_num_);
			call_back_(param_.index_);
		}
	}

	/// <summary>
	/// in_icon is compared with PriceType values cast to int. Gem and kizuna use icon_common_, and
	/// ticket uses icon_menucommon_; only the visible sprite is renamed. An unknown value hides
	/// both icons and logs a warning.
	/// </summary>
	public void SetIcon(int in_icon)
	{
		string sprite_name = string.Empty;
		switch (in_icon) {
		case (int)PriceType.Gem_:
			icon_common_.gameObject.SetActive (true);
			icon_menucommon_.gameObject.SetActive (false);
			sprite_name = "common_item_icon_jem";
			icon_common_.spriteName = sprite_name;
			break;
		case (int)PriceType.Kizuna_:
			icon_common_.gameObject.SetActive (true);
			icon_menucommon_.gameObject.SetActive (false);
			sprite_name = "common_item_icon_kizuna";
			icon_common_.spriteName = sprite_name;
			break;
		case (int)PriceType.Ticket_:
			icon_common_.gameObject.SetActive (false);
			icon_menucommon_.gameObject.SetActive (true);
			sprite_name = "common_icon_ticket_01";
			icon_menucommon_.spriteName = sprite_name;
			break;
		default:
			icon_common_.gameObject.SetActive (false);
			icon_menucommon_.gameObject.SetActive (false);
			Debug.LogWarning ("Button Invalied Icon " + in_icon);
			break;
		}
	}
}
