/*
 * Shop sale list built on SaleListBase. GetSaleData starts the base data request and polls every
 * frame until end_get_data_ is set. SetSaleData then builds the base window and spawns list rows
 * from sale_prefab_ into list_parent_. The purchase overrides defer to the base class, and BuyItem
 * also plays a sound effect first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FragmentSaleList : SaleListBase
{
    [SerializeField]
    private Transform sale_prefab_ = null;

    [SerializeField]
    private SaleKind sale_kind_state_ = SaleKind.Shop;

    public override void GetSaleData( ShopKind shop_, SaleKind sale_ )
    {
        // Once end_get_data_ is true, calls do nothing, so data that has already arrived is not
        // requested again.
        if( !end_get_data_ )
        {
            base.GetSaleData( shop_, sale_ );
            StartCoroutine( WaitGetData() );
        }
    }

    /// <summary>
    /// Checks the flag once per frame and calls SetSaleData on the first frame it is true, so the
    /// list is built only after the data exists.
    /// </summary>
    private IEnumerator WaitGetData()
    {
        while( true )
        {
            if( end_get_data_ == true ) break;

            yield return null;
        }

        SetSaleData();
    }

    public override void SetSaleData()
    {
        base.SetSaleData();

        // Spawns the rows after the base window setup has run.
        test();
    }

    public override void BuyItem( WebClient.Struct.ShopItemData data )
    {
        // The sound plays before the base class opens the check or package window.
        GameSystem.instance.sound_ctrl.PlaySE( "se_co_0001", false );
        base.BuyItem( data );
    }

    public override void EndBuyWindow()
    {
        base.EndBuyWindow();
    }

    public override IEnumerator CloseWindowBuyEnd()
    {
        yield return StartCoroutine( base.CloseWindowBuyEnd() );
    }

    protected override void EndGetData()
    {
        base.EndGetData();
    }

    public override IEnumerator BuyFailureWindow( SaleKind kind_ )
    {
        yield return StartCoroutine( base.BuyFailureWindow( kind_ ) );
    }

    private void test()
    {
        PoolSystem            pool_system     = GameSystem.instance.pool_system;
        Transform            item_trans     = null;

        // A Gem sale spawns ten rows and every other sale kind spawns one; each row is reset to
        // zero local position and unit scale under list_parent_.
        if( sale_kind_state_ == SaleKind.Gem )
        {
            for( int i = 0; i < 10; i++ )
            {

                item_trans = pool_system.Spawn( "Menu", sale_prefab_,
                                                Vector3.zero, Quaternion.identity, list_parent_ );
                item_trans.localPosition = Vector3.zero;
                item_trans.localScale    = Vector3.one;
                // Points each row's button messages at this object.
                item_trans.GetComponent< Common.UI.MenuScrollButtonMessage >().target_ = this.gameObject;
            }
        }
        else
        {
            item_trans = pool_system.Spawn( "Menu", sale_prefab_,
                                            Vector3.zero, Quaternion.identity, list_parent_ );
            item_trans.localPosition = Vector3.zero;
            item_trans.localScale    = Vector3.one;
            item_trans.GetComponent< Common.UI.MenuScrollButtonMessage >().target_ = this.gameObject;
        }

        // Called once after all rows are parented, so the grid lays them out together.
        grid_.Reposition();
    }

    protected override void BuyCancel()
    {
        base.BuyCancel();
    }
}
