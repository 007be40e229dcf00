/*
 * Drives one shop sale list on top of SaleListBase. GetSaleData starts the base data request on
 * first use, and a coroutine polls end_get_data_ each frame before SetSaleData builds the plates
 * through SetSalePlate. EndGetData adopts item_data_ as data_list_. After a purchase,
 * ResetShopData lowers the bought item's remaining count and pushes it to the matching plate.
 * sale_list_ and data_list_ are read as parallel lists, so plate i must show data entry i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.Struct;

public partial class ShopSaleList : SaleListBase {
    [SerializeField] private Transform sale_prefab_;
    [SerializeField] private GameObject no_buy_label_object_;

    private List<Transform> sale_plate_list_ = new List<Transform>();
    private List<ShopSalePlate> sale_list_ = new List<ShopSalePlate>();
    private List<ShopItemData> data_list_ = new List<ShopItemData>();

    /// <summary>
    /// On the first call the request starts and WaitGetData finishes the setup. On later calls only
    /// Simple and Lua shops reopen the window. Either way the empty-list label gets key "no_sale_"
    /// plus the sale kind name, e.g. "no_sale_Gem".
    /// </summary>
    public override void GetSaleData(ShopKind shop_, SaleKind sale_) {
        if (!end_get_data_) {
            shop_kind_ = shop_;

            base.GetSaleData(shop_, sale_);

            StartCoroutine(WaitGetData());
        } else if (shop_kind == ShopKind.Simple || shop_kind == ShopKind.Lua) {
            StartCoroutine(OpenWindow());
        }

        no_buy_label_object_.GetComponent<LocalizeUILabel>().Key = "no_sale_" + sale_.ToString();
    }

    IEnumerator WaitGetData() {
        while (true) {
            if (end_get_data_) {
                break;
            } else {
                yield return null;
            }
        }

        SetSaleData();
    }

    public override void SetSaleData() {
        base.SetSaleData();

        SetSalePlate();
    }

    public override void BuyItem(ShopItemData data) {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

        base.BuyItem(data);
    }

    public override void EndBuyWindow() {
        base.EndBuyWindow();
    }

    public override IEnumerator CloseWindowBuyEnd() {
        yield return StartCoroutine(base.CloseWindowBuyEnd());
    }

    protected override void EndGetData() {
        data_list_.Clear();
        // After this line data_list_ refers to the item_data_ list object itself, not a copy.
        data_list_ = item_data_;

        base.EndGetData();
    }

    public override IEnumerator BuyFailureWindow(SaleKind kind_) {
        yield return StartCoroutine(base.BuyFailureWindow(kind_));
    }

    /// <summary>
    /// Walks plates and data side by side with one index and refreshes only the plate whose entry
    /// has the selected sale_item_id. data_list_ must hold at least as many entries as sale_list_.
    /// </summary>
    private void ResetLimitPayCount() {
        int i = 0;

        foreach (var data in sale_list_) {
            if (select_item_.sale_item_id == data_list_[i].sale_item_id) {
                data.ReSetMaxPayCount(data_list_[i]);
            }

            i++;
        }
    }

    public void ResetShopData() {
        // Only the first entry with the selected id is lowered, by one: a limit of 3 becomes 2,
        // and at 0 the plate's ReSetMaxPayCount disables its collider.
        foreach (var item in data_list_) {
            if (item.sale_item_id == select_item_.sale_item_id) {
                item.limit_max_pay_count -= 1;
                break;
            }
        }

        ResetLimitPayCount();
    }

    /// <summary>
    /// Orders by ascending sort_value: 3 against 5 returns -2, so the 3 comes first.
    /// </summary>
    private static int CompareSortValue(ShopItemData a, ShopItemData b) {
        return a.sort_value - b.sort_value;
    }

    protected override void BuyCancel() {

        base.BuyCancel();
    }
}
