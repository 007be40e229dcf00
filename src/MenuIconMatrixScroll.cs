/*
 * Scrolling grid of MenuIconBase items whose setup can be called repeatedly. The first Initialize
 * runs the base setup, and later calls only resize the range. Both paths then install the item
 * callback and jump back to the top.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MenuIconMatrixScroll : MatrixScroll<MonoBehaviour, MenuIconBase>
{
    private bool already_initialized = false;

    public void Initialize( int list_count, Action<MenuIconBase,int> on_initialize_item )
    {
        if( already_initialized )
        {
            SetRange( list_count );
        }
        else
        {
            base.Initialize( list_count );
            already_initialized = true;
        }
        // The item callback is replaced on every call.
        OnInitializeItem_ = on_initialize_item;
        WarpTo( 0 );
    }

    public void Reset( List<int> icon_id_list )
    {
        // Only the list's count is used; the ids themselves are not read here.
        SetRange( icon_id_list.Count );
        // Items are refreshed before the view warps back to index 0.
        ForceUpdateItem();
        WarpTo( 0 );
    }
    public void WarpTo( int num )
    {
        endless_scroll_.WarpTo(num);
    }
}
