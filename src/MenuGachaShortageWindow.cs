/*
 * Popup shown when the player cannot afford a gacha draw. On each spawn it reads the selected
 * gacha and button from the gacha system, then picks the message, currency icon and held count by
 * the button's price type. It shows either a single OK button or a yes/no pair, and pushes the
 * matching close action onto the back key while also keeping it in back_action_. Each button plays
 * a sound, closes the window and sends a state name to menu_base_.
 */
using UnityEngine;

public class MenuGachaShortageWindow : PopupBase
{
	[Header("Gacha")]
	private bool	is_start;

	[SerializeField]
	private MenuPrefabBase			menu_base_;
	[SerializeField]
	private UILabel					title_text_;
	[SerializeField]
	private UILabel					window_text_;
	[SerializeField]
	private UISprite				myitem_icon_;
	[SerializeField]
	private UILabel					myitem_text_;
	[SerializeField]
	private GameObject				single_button_set_obj_;
	[SerializeField]
	private GameObject				double_button_set_obj_;

	private GachaSystem				gacha_system_;
	private System.Action			back_action_;

	//---------------------------
	// Unityイベント関数
	//---------------------------
	public override void Awake()
	{
		// Cached on wake so that OnSpawned can read the selected gacha.
		gacha_system_ = game_system.data_system.gacha_system;
		base.Awake();
	}

	public void Start()
	{
		// Starts with a y scale of 0 before Open is called.
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		Open();
		is_start = true;
	}

	//---------------------------
	// PoolEvent関数
	//---------------------------
	protected override void OnSpawned()
	{
		base.OnSpawned();

		UserParam p_param = GameSystem.instance.data_system.user_param;
		TextManager t_manager = GameSystem.instance.text_manager;
		int b_id = gacha_system_.select_button_id;
		// Price type of the pressed button. select_button_id must be a valid index into
		// button_param_.
		int p_type = gacha_system_.select_data.button_param_[b_id].price_type_;
		// The generic shortage text is formatted with an item name for ticket and kizuna. The gem
		// case replaces it, and the default case leaves it unformatted.
		string w_text = t_manager.GetTextData("gacha_item_shortage").text;
		string myitem_icon = string.Empty;
		int myitem_num = 0;
		
		title_text_.text = gacha_system_.select_data.title_;

		// Only the gem case shows the yes/no pair, with the back key acting as No. Every other
		// type shows a single OK, and the back key acts as OK.
		switch(p_type) {
		case (int)PriceType.Gem_:
			single_button_set_obj_.gameObject.SetActive (false);
			double_button_set_obj_.gameObject.SetActive (true);
			w_text = t_manager.GetTextData ("gacha_gem_shortage").text;
			myitem_icon = "common_item_icon_jem";
			myitem_icon_.spriteName = myitem_icon;
			myitem_num = p_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count;
			// Concatenating with string.Empty turns the count into text; for example, 25 becomes
			// "25".
			myitem_text_.text = string.Empty + myitem_num;
			w_text = string.Format (w_text, t_manager.GetTextData("item_name_70100001").text);
			GameSystem.instance.button_system.back_key.enabled = true;
			GameSystem.instance.button_system.back_key.Push(PushNoButton);
			back_action_ = PushNoButton;
			break;

		case (int)PriceType.Ticket_:
			single_button_set_obj_.gameObject.SetActive (true);
			double_button_set_obj_.gameObject.SetActive (false);
			w_text = string.Format (w_text, t_manager.GetTextData("item_name_70501001").text);
			myitem_icon = "common_icon_ticket_01";
			myitem_icon_.spriteName = myitem_icon;
			// The ticket count is always shown as 0.
			myitem_num = 0;
			myitem_text_.text = string.Empty + myitem_num;
			GameSystem.instance.button_system.back_key.enabled = true;
			GameSystem.instance.button_system.back_key.Push(PushOKButton);
			back_action_ = PushOKButton;
			break;

		case (int)PriceType.Kizuna_:
			single_button_set_obj_.gameObject.SetActive (true);
			double_button_set_obj_.gameObject.SetActive (false);
			w_text = string.Format (w_text, t_manager.GetTextData("item_name_70600001").text);
			myitem_icon = "common_item_icon_kizuna";
			myitem_icon_.spriteName = myitem_icon;
			// Find returns null if the player holds no such item, and the count is then shown as
			// 0.
			var kizuna_item = p_param.item_list.Find(s_ => s_.id == GachaSystem.ITEM_ID_FRIEND);
			myitem_num = kizuna_item != null ? kizuna_item.item_count : 0;
			myitem_text_.text = string.Empty + myitem_num;
			GameSystem.instance.button_system.back_key.enabled = true;
			GameSystem.instance.button_system.back_key.Push(PushOKButton);
			back_action_ = PushOKButton;
			break;

		default:
			single_button_set_obj_.gameObject.SetActive (true);
			double_button_set_obj_.gameObject.SetActive (false);
			GameSystem.instance.button_system.back_key.enabled = true;
			GameSystem.instance.button_system.back_key.Push(PushOKButton);
			back_action_ = PushOKButton;
			break;
		}

		window_text_.text = w_text;

		if (is_start) {
			GameSystem.instance.sound_ctrl.PlaySE ("se_co_0006");
			Open ();
		}
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();
		// Removes the back-key entry pushed in OnSpawned.
		GameSystem.instance.button_system.back_key.Pop();
	}

    protected override void OnBackKey()
    {
		PushBackButton();
    }

	//---------------------------
	// オリジナル関数
	//---------------------------
	/// <summary>
	/// バックキーボタンを押した時のイベント関数です
	/// </summary> 
	public void PushBackButton()
	{
		// Runs whichever close action OnSpawned chose for the price type.
		back_action_();
	}
	/// <summary>
	/// OKボタンを押した時のイベント関数です
	/// </summary> 
	public void PushOKButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE ("se_co_0001");
		Close(OKButtonCallBack);
	}
	/// <summary>
	/// ジェムを購入するか
	/// </summary> 
	public void PushYesButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE ("se_co_0001");
		// Before closing, records the gacha menu as the return scene and the gem shop as the shop
		// kind.
		GameSystem.instance.data_system.menu_system.back_scene_ = "Menu_Gacha";
		GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Gem;
		Close(YesButtonCallBack);
	}
	/// <summary>
	/// ジェムを購入しないボタンを押した時のイベント関数です
	/// </summary> 
	public void PushNoButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE ("se_co_0003");
		Close(NoButtonCallBack);
	}

	/// <summary>
	/// OKボタンのコールバック
	/// </summary>
	private void OKButtonCallBack()
	{
		menu_base_.NextState ("OK");
	}

	private void YesButtonCallBack()
	{
		menu_base_.NextState("OK");
	}

	/// <summary>
	/// Only No sends Back; OK and Yes both send OK.
	/// </summary>
	private void NoButtonCallBack()
	{
		menu_base_.NextState ("Back");
	}
}
