/*
 * Runs a shop purchase every time the object is enabled, one frame later. It checks points and
 * stock, then either moves to LackPoint or BuyOver, or deducts the price and moves to Success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuStrategyShopCheck : MenuPrefabBase
{
    void OnEnable()
    {
        StartCoroutine (Wait());
    }    
    
    void StrategyShopCheck()
    {
        GameObject strategy_main = GameObject.Find("StrategyMain");
        StrategyMain main = strategy_main.GetComponent<StrategyMain>();
        DataSystem data_system = GameSystem.instance.data_system;        
        
        // Points are checked before stock, so a player short on points sees LackPoint even when
        // the limit is already zero.
        if(data_system.user_param.run_point < main.select_item_.shop_data.price)
        {
            NextState("LackPoint");
            return;
        }
        else if(main.select_item_.shop_data.limit <= 0)
        {
            NextState("BuyOver");
            return;
        }

        // item_id is one-based: it indexes both shop_plate_list and the product list response at
        // item_id - 1.
        main.shop_plate_list[main.select_item_.shop_data.item_id - 1].BuyItem
        (
            main.select_item_.shop_data.num
        );

        data_system.user_param.run_point -= main.select_item_.shop_data.price;

        GameSystem.instance.button_system.state = ButtonState.All;
        // Only when menuGetProductListAPI converts to true is the first item_id of the matching
        // response entry stored as the selected item.
        if(data_system.speedrun_system.menuGetProductListAPI)
        {
            data_system.speedrun_system.select_item_id
            = data_system.speedrun_system.menuGetProductListAPI.Response.shop_item_list[main.select_item_.shop_data.item_id - 1].item_id[0];                
        }
        NextState("Success");    
    }
    
    private IEnumerator Wait()
    {
        // The one-frame wait lets OnEnable return before the purchase and its state change run.
        yield return null;        
        StrategyShopCheck();
    }
}
