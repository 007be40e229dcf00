/*
 * Fills the purchase confirmation plate for the selected shop entry, reading the product-list row
 * at the shop item_id minus one. The first item id of that row picks the name text, the flavor
 * text and the icon, and the remaining-count label is shown only when the row's buy_limit_flg is
 * nonzero.
 */
using UnityEngine;

/// <summary>
/// 戦略ショップの確認プレート
/// </summary>
public class MenuStrategyCheckPlate : MonoBehaviour
{
    [SerializeField]
    private MenuCommonIcon item_icon_;
    [SerializeField]
    private UILabel item_name_;
    [SerializeField]
    private UILabel item_effect_;
    [SerializeField]
    private UILabel limit_label_;

    /// <summary>
    /// 情報を設定
    /// </summary>
    /// <param name="data">買うアイテムのデータ</param>
    public void SetPlateData(StrategyShopData data)
    {
        string limit_text = GameSystem.instance.text_manager.GetTextData("rest_number").text;

        // Shop ids are 1-based here: shop item_id 1 reads list index 0. Only the first element of
        // item_id is used.
        int item_id = GameSystem.instance.data_system.
                        speedrun_system.menuGetProductListAPI.Response.shop_item_list[data.shop_data.item_id - 1].item_id[0];

        item_name_.text = GameSystem.instance.text_manager.GetTextData("menu_speedrun", "Item_" + item_id).text;
        item_effect_.text = Utility.GetFlavor(item_id);
        item_icon_.SetIcon(item_id, false);

        var item_data = GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI.Response.shop_item_list[data.shop_data.item_id - 1];
        // The "rest_number" text is the format string and limit_max_pay_count fills it; with
        // buy_limit_flg 0 the label is blank.
        limit_label_.text = (item_data.buy_limit_flg == 0) ? string.Empty : string.Format(limit_text, item_data.limit_max_pay_count);
    }
}
