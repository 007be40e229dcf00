using UnityEngine;
using WebClient.Struct;

public partial class ShopSaleList {
    /// <summary>
    /// Rebuilds one plate a sale item, in sort_value order, under list_parent_; a tap on a plate
    /// buys its item. The empty-list label shows when there is nothing to sell.
    /// </summary>
    private void SetSalePlate() {
        PoolSystem pool_system = GameSystem.instance.pool_system;

        foreach (Transform plate in sale_plate_list_) {
            pool_system.Despawn("Menu", plate);
        }
        sale_plate_list_.Clear();
        sale_list_.Clear();

        data_list_.Sort(CompareSortValue);

        foreach (ShopItemData data in data_list_) {
            Transform item_trans = pool_system.Spawn("Menu", sale_prefab_, Vector3.zero, Quaternion.identity, list_parent_);
            item_trans.localPosition = Vector3.zero;
            item_trans.localScale = Vector3.one;

            ShopSalePlate plate = item_trans.GetComponent<ShopSalePlate>();
            plate.SetData(data, recieved_time_);
            plate.push_call_back = BuyItem;

            sale_plate_list_.Add(item_trans);
            sale_list_.Add(plate);
        }

        no_buy_label_object_.SetActive(data_list_.Count == 0);
        grid_.Reposition();
    }
}
