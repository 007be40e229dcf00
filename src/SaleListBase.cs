/*
 * Base class for shop sale lists, built on ShopStateCtrl's states. GetSaleData stores the shop and
 * sale kinds and enters ShopStartState, and SetSaleData opens a sized, animated window for Simple
 * and Lua shops. BuyItem opens a check or package window, whose confirm callback BuyConnect stores
 * the item and enters ShopBuyStartState. The BuySuccess and BuyFailure overrides hand off to
 * whichever window is open. From there the flow goes on to result, failure or close windows, whose
 * callbacks end in call_back_, failure_call_back_ or cancel_call_back_.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.UI;

public class SaleListBase : ShopStateCtrl
{
	
	//----------------------------------------------------------//
	// public.
	
	public Action< int > call_back_;
    public Action cancel_call_back_;
    public Action fade_call_back_;

	public Action< SaleKind > failure_call_back_;
	
	public Transform shop_failure_window_;
    
    [SerializeField]
    private Vector3 window_size_ = new Vector3( 950, 725, 0 );

    protected const float icon_scale_ = 0.7f;

    [SerializeField]
    protected UIGrid grid_;

	[SerializeField]
	protected UIScrollView scroll_view_;
    
    [SerializeField]
	protected Transform list_parent_;

	[SerializeField]
	private Transform menu_window_base_;
	
	[SerializeField]
	private Transform shop_check_window_;
	
	[SerializeField]
	private Transform package_window_;
	
	[SerializeField]
	private Transform shop_end_window_;

    [SerializeField]
	private ScaleAnimation scale_animation_;

    [SerializeField]
    private GameObject cancel_button_;

    /// <summary>
    /// BuyItem keeps only one of shop_check_ and pack_check_ set. BuySuccess and BuyFailureWindow
    /// act on whichever one is non-null.
    /// </summary>
    private ShopCheckWindow shop_check_;
	
	private ShopPackageWindow pack_check_;
	
	public virtual void GetSaleData( ShopKind shop_, SaleKind sale_ )
	{
		shop_kind_ = shop_;
		sale_kind_ = sale_;
		
		this.SetState< ShopStartState >();
	}

	public virtual void SetSaleData()
	{
		GameSystem 			game_system		= GameSystem.instance;
		
		MenuWindowBase		menu_window_	= null;
		
		Transform 			trans_			= null;

        // The cancel button stays hidden unless the shop is Simple or Lua, the only kinds that
        // also get the framed window.
        cancel_button_.SetActive( false );

        if( shop_kind_ == ShopKind.Simple || shop_kind_ == ShopKind.Lua )
        {
            // Buttons are turned off while the window opens; OpenWindow sets them to Window mode
            // once the scale animation ends.
            game_system.button_system.state = ButtonState.Off;
            trans_ = game_system.pool_system.Spawn( "Shop", menu_window_base_,
		                                       Vector3.zero, Quaternion.identity, this.transform );
            trans_.localPosition = new Vector3( -10.0f, -45.0f, 0.0f );
            trans_.localScale    = new Vector3(   1.0f,   1.0f, 1.0f );
            
            menu_window_ = trans_.GetComponent< MenuWindowBase >();
            menu_window_.SetSize( ( int )window_size_.x, ( int )window_size_.y );
            cancel_button_.SetActive( true );
            StartCoroutine( OpenWindow() );
        }
    }

    public virtual void BuyItem( WebClient.Struct.ShopItemData data )
	{
		Transform trans_ = null;

		// The kind is taken from the first entry of item_id, and only GameDefine.TYPE.PACKAGE
		// opens the package window.
		int sale_kind = Utility.GetDictionaryKind( data.item_id[0] );
		// After a failed shop initialisation, Gem and Package sales go to ShopInitFailedState and
		// no window opens; other sale kinds carry on.
		if( failed_init_ )
		{
			if( sale_kind_ == SaleKind.Gem || sale_kind_ == SaleKind.Package )
			{
				this.SetState< ShopInitFailedState >();
				return;
			}
		}

		if( sale_kind != ( int )GameDefine.TYPE.PACKAGE )
		{
			trans_ = GameSystem.instance.pool_system.Spawn(
				"Shop", shop_check_window_, 
				Vector3.zero, Quaternion.identity, this.transform );
			if( shop_kind == ShopKind.Simple )
            {
                trans_.localPosition = new Vector3( -125.0f, 5.0f, 0.0f );
            }
            else
            {
                trans_.localPosition = Vector3.zero;
            }
			// The Y scale starts at 0, so the window begins collapsed vertically.
			trans_.localScale = new Vector3( 1.0f, 0.0f, 1.0f );
			
			// Clearing the other reference keeps later success and failure handling aimed at this
			// window.
			pack_check_ = null;
			shop_check_ = trans_.GetComponent< ShopCheckWindow >();
			shop_check_.call_back_      = BuyConnect;
			shop_check_.cancel_call_back_ 	= BackSale;
			shop_check_.SetProductData( data );
			shop_check_.SetShopKind( sale_kind_ );
		}
		else
		{
			trans_ = GameSystem.instance.pool_system.Spawn(
				"Shop",  package_window_, 
				Vector3.zero, Quaternion.identity, this.transform );
			if( shop_kind == ShopKind.Simple )
            {
                trans_.localPosition = new Vector3( -125.0f, 5.0f, 0.0f );
            }
            else
            {
                trans_.localPosition = Vector3.zero;
            }
			trans_.localScale = new Vector3( 1.0f, 0.0f, 1.0f );
			
			shop_check_ = null;
			pack_check_ = trans_.GetComponent< ShopPackageWindow >();
			pack_check_.buy_call_back_      = BuyConnect;
			pack_check_.cancel_call_back_   = BackSale;
			pack_check_.SetPackageData( data );
        }
    }

    public void BuyConnect( WebClient.Struct.ShopItemData data )
    {
        select_item_ = data;
		
        this.SetState< ShopBuyStartState >();
    }

    protected override void BuySuccess()
	{
		base.BuySuccess();
		// Hands the success to whichever window is open, which is the window BuyItem opened.
		if( shop_check_ != null )
		{
            // Rebinds the window's callback from BuyConnect to BuyResultWindow before telling the
            // window the purchase succeeded.
            shop_check_.call_back_      = BuyResultWindow;
            shop_check_.BuySuccess();
		}
		else
		{
			pack_check_.buy_call_back_  = BuyResultWindow;
			pack_check_.BuySuccess();
		}
	}
    
    protected override void BuyFailure( SaleKind kind )
    {
		base.BuyFailure( kind );
        // The failure popup is spawned only after the open window's own failure coroutine has
        // finished.
        StartCoroutine( FailueAnimation( kind ) );
    }

    private IEnumerator FailueAnimation( SaleKind kind )
	{
		yield return StartCoroutine( BuyFailureWindow( kind ) );
		Transform				trans_				= null;
		ShopNotEnoughPopUp		Failure_			= null;
		trans_ = GameSystem.instance.pool_system.Spawn( "Shop", shop_failure_window_, Vector3.zero, Quaternion.identity, this.transform );
		if( shop_kind == ShopKind.Simple )
        {
            trans_.localPosition = new Vector3( -125.0f, 80.0f, 0.0f );
        }
        else
        {
            trans_.localPosition = Vector3.zero;
        }
		trans_.localScale    = new Vector3( 1.0f,   0.0f, 1.0f );
		
		Failure_ = trans_.GetComponent< ShopNotEnoughPopUp >();
		Failure_.SetWindow( kind );
		Failure_.call_back_ = FailureEnd;
    }

    public void FailureEnd( SaleKind kind_ )
    {
    	if( failure_call_back_ != null )
    	{
    		failure_call_back_( kind_ );
    	}
    }
    
    public void BuyResultWindow( WebClient.Struct.ShopItemData data )
	{
		GameSystem    game_data 		= GameSystem.instance;
		Transform				trans_				= null;

		trans_ = game_data.pool_system.Spawn(
			"Shop", shop_end_window_, 
			Vector3.zero, Quaternion.identity, this.transform );
		if( shop_kind == ShopKind.Simple )
        {
            trans_.localPosition = new Vector3( -125.0f, 5.0f, 0.0f );
        }
        else
        {
            trans_.localPosition = Vector3.zero;
        }
		trans_.localScale = new Vector3( 1.0f, 0.0f, 1.0f );
		ShopEndWindow end_window = trans_.GetComponent< ShopEndWindow >();
		// A buy_success_ of 0 shows the standard end-message key and 1 shows fixed text. Any other
		// value leaves the end window's callback unset.
		if( buy_success_ == 0 )
		{
			end_window.call_back_ = EndBuyWindow;
			end_window.SetKey( "buy_end" );
		}
		else if( buy_success_ == 1 )
		{
			end_window.call_back_ = EndBuyWindow;
			end_window.SetText( "前回の購入処理を完了しました" );
			
		}
		// Two specific item ids turn on the extension display, with the user's current max weapon
		// or max costume value. Every other item turns it off.
		if( data.item_id[0] == 71603001 )
		{
			end_window.SetExtention( true,
									 game_data.data_system.user_param.max_weapon,
									 "weapon_warehouse " );
		}
		else if( data.item_id[0] == 71604001 )
		{
			end_window.SetExtention( true,
									game_data.data_system.user_param.max_costume,
									"costume_warehouse " );
		}
		else
		{
			end_window.SetExtention( false , 0, string.Empty );
		}
    }

    public virtual IEnumerator BuyFailureWindow( SaleKind kind_ )
    {
        if( shop_check_ != null )
        {
            yield return StartCoroutine( shop_check_.BuyFailure() );
        }
        else
        {
            yield return StartCoroutine( pack_check_.BuyFailure() );
        }
    }

    public virtual void EndBuyWindow()
    {
        // Simple and Lua shops first animate their own window closed. Other kinds restore all
        // buttons and report buy_success_ at once, or do nothing if call_back_ is null.
        if( shop_kind_ == ShopKind.Simple || shop_kind_ == ShopKind.Lua )
        {
            StartCoroutine( CloseWindowBuyEnd() );
        }
        else
        {
            if( call_back_ != null )
            {
                GameSystem.instance.button_system.state = ButtonState.All;
                call_back_( buy_success_ );
            }
        }
    }

    public virtual IEnumerator OpenWindow()
    {
    	scale_animation_.play();
        while( true )
        {
            if( scale_animation_.isEnd() == true ) break;
            yield return null;
        }

        GameSystem.instance.button_system.state = ButtonState.Window;
    }

    public virtual IEnumerator CloseWindow()
    {
        scale_animation_.reverse();
        while( true )
        {
            if( scale_animation_.isEnd() == true ) break;
            yield return null;
        }
    }

    public virtual IEnumerator CloseWindowBuyEnd()
    {
        scale_animation_.reverse();
        while( true )
        {
            if( scale_animation_.isEnd() == true ) break;
            yield return null;
        }

        // Only Simple and Restriction shops are put back into Window button mode here; Lua leaves
        // the button state unchanged.
        if( shop_kind_ == ShopKind.Simple ||
			shop_kind_ == ShopKind.Restriction )
        {
            GameSystem.instance.button_system.state = ButtonState.Window;
        }
        if( call_back_ != null )
        {
            call_back_( buy_success_ );
        }
        // The list despawns itself to the Shop pool only after the callback, so call_back_ runs
        // while this object is still active.
        GameSystem.instance.pool_system.Despawn( "Shop", this.transform );
    }

    protected override void EndGetData()
    {
        base.EndGetData();
        if( fade_call_back_ != null )
        {
            fade_call_back_();
        }
    }

    public void BackSale()
	{
		// Restores the button mode according to shop kind: Home gives Normal, Simple and
		// Restriction give All, and any other kind gives Window.
		if( shop_kind_ == ShopKind.Home )
		{
			GameSystem.instance.button_system.state = ButtonState.Normal;
		}
		else if( shop_kind_ == ShopKind.Simple ||
				 shop_kind_ == ShopKind.Restriction )
		{
			GameSystem.instance.button_system.state = ButtonState.All;
		}
		else
		{
			GameSystem.instance.button_system.state = ButtonState.Window;
		}
    }

    protected virtual void BuyCancel()
    {
        // With no cancel callback set, nothing happens, not even the close animation.
        if( cancel_call_back_ != null )
        {
            StartCoroutine( BuyCancelAnimation() );
        }
    }

    private IEnumerator BuyCancelAnimation()
    {
        yield return StartCoroutine( CloseWindow() );
        cancel_call_back_();
    }
}
