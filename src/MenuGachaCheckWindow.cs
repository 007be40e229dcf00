/*
 * Confirmation popup shown before a draw. OnEnable fills the title, message, cost and held amount
 * from the button param at gacha_system_.select_button_id, and the price type chooses the icons
 * and the message prefix. OK and Back close the popup and move menu_base_ to its OK or Back state.
 */
using UnityEngine;

public class MenuGachaCheckWindow : PopupBase
{
	bool is_start;
	
	[SerializeField]
	MenuPrefabBase menu_base_;
	
	[SerializeField]
	UILabel        title_text_;
	[SerializeField]
	UILabel        window_text_;
	[SerializeField]
	UISprite       myitem_icon_;
	[SerializeField]
	UILabel        myitem_text_;
	[SerializeField]
	UILabel        button_text_;
	
	[SerializeField]
	UISprite       cost_common_icon_;
	[SerializeField]
	UISprite       cost_menucommon_icon_;
	
	[SerializeField]
	UILabel        cost_text_;
	GachaSystem gacha_system_;
	
	
	public override void Awake()
	{
		// Set first, because Unity runs Awake before OnEnable, and OnEnable reads gacha_system_.
		gacha_system_ = game_system.data_system.gacha_system;
		
		base.Awake();
	}
	
	public void Start()
	{
		// The window is collapsed to zero height before Open is called.
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		
		Open();
		// Only later enables see is_start as true. The first OnEnable runs before Start, so it
		// neither plays the sound nor opens the window; Start opens it instead.
		is_start = true;
	}
	
	
	
	// PopupWindow起動から構築されるよ
	void OnEnable()
	{
		UserParam u_param = GameSystem.instance.data_system.user_param;
		TextManager textDataManager = GameSystem.instance.text_manager;

		int index = gacha_system_.select_button_id;
		int price_type = gacha_system_.select_data.button_param_[index].price_type_;
		int price_cost = gacha_system_.select_data.button_param_[index].price_cost_;
		int gacha_num = gacha_system_.select_data.button_param_[index].get_item_num_;
		
		// Used as a format string: the cost and the draw count are passed as format arguments 0
		// and 1 at the Format call below, after an item-name prefix is prepended.
		string text = textDataManager.GetTextData("gacha_check").text;
		
		string costIconName = string.Empty;
		int nowItemNum = 0;
		
		title_text_.text = gacha_system_.select_data.title_;
		
		switch(price_type)
		{
		case (int)GachaSystem.GachaPriceType.JEWEL:
			cost_common_icon_.gameObject.SetActive(true);
			cost_menucommon_icon_.gameObject.SetActive(false);
			
			text = textDataManager.GetTextData("item_name_70100001").text + text;
			costIconName = "common_item_icon_jem";
			cost_common_icon_.spriteName = costIconName;
			myitem_icon_.spriteName = costIconName;
			
			nowItemNum = u_param.get_item_data( GachaSystem.ITEM_ID_GEM ).item_count;
			myitem_text_.text = string.Empty + nowItemNum;
			break;
			
		case (int)GachaSystem.GachaPriceType.TICKET:
			//チケットの場合
			cost_common_icon_.gameObject.SetActive(false);
			cost_menucommon_icon_.gameObject.SetActive(true);
			
			text = textDataManager.GetTextData("item_name_70501001").text + text;
			costIconName = "common_icon_ticket_01";
			cost_menucommon_icon_.spriteName = costIconName;
			myitem_icon_.spriteName = costIconName;
			
			nowItemNum = 0;
			myitem_text_.text = string.Empty + nowItemNum;
			
			break;
			
		case (int)GachaSystem.GachaPriceType.BOND_POINT:
			//絆ポイントの場合
			cost_common_icon_.gameObject.SetActive(true);
			cost_menucommon_icon_.gameObject.SetActive(false);
			
			text = textDataManager.GetTextData("item_name_70600001").text + text;
			costIconName = "common_item_icon_kizuna";
			cost_common_icon_.spriteName = costIconName;
			myitem_icon_.spriteName = costIconName;
			nowItemNum = u_param.item_list.Find( s_ => s_.id == GachaSystem.ITEM_ID_FRIEND ).item_count;
			myitem_text_.text = string.Empty + nowItemNum;
			
			break;
			
		// Unknown price types hide both cost icons and leave the message without a prefix and the
		// held amount unchanged.
		default:
			cost_common_icon_.gameObject.SetActive(false);
			cost_menucommon_icon_.gameObject.SetActive(false);
			break;
		}
		
		window_text_.text = string.Format( text, price_cost, gacha_num );
		cost_text_.text = price_cost.ToString();
		
		// 抽選回数に応じて、ボタンのラベルを変える
		if( gacha_num == 1 )
		{
			button_text_.text = textDataManager.GetTextData( "gacha_gacha_1" ).text;
		}
		else
		{
			// Any count other than 1, for example 5, gets the 10-draw label.
			button_text_.text = textDataManager.GetTextData( "gacha_gacha_10" ).text;
		}
		
		if(is_start)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0006",false);
			Open();
		}
	}
	
	protected override void OnSpawned( )
	{
		base.OnSpawned();
		// The handler pushed here is popped in OnDespawned, which keeps the back key stack
		// balanced for each spawn.
		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push( PushBackButton );
	}
	
	protected override void OnDespawned( )
	{
		base.OnDespawned();		
		GameSystem.instance.button_system.back_key.Pop();
	}
	
	protected override void OnBackKey()
	{
		PushBackButton();
	}
	
	public void PushOKButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002",false);
		// menu_base_ advances only through the callback handed to Close.
		Close( new WindowCallBack(OKButtonCallBack) );
	}
	
	public void PushBackButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003",false);
		Close( new WindowCallBack(BackButtonCallBack) );
	}
	
	void OKButtonCallBack()
	{
		menu_base_.NextState( "OK" );
	}
	
	void BackButtonCallBack()
	{
		menu_base_.NextState( "Back" );
	}
}
