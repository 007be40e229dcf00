/*
 * One row in the strategy shop. SetPlate copies the limit and price from the product-list row
 * (shop item_id minus one) into the shop data and shows the name, icon, price and remaining count.
 * It grays the row out when the limit is used up, or, for one specific item id, when every
 * character in every party is already at full HP. BuyItem consumes purchases from both the shop
 * data and the shared product list and grays the row out at zero. PushPlate passes the stored data
 * to the callback given to SetPlate.
 */
using UnityEngine;

/// <summary>
/// 戦略ショップのアイテムプレートクラス
/// </summary>
public class MenuStrategyShopPlate : MonoBehaviour
{

    [SerializeField]
    private MenuCommonIcon item_icon_;

    [SerializeField]
    private UILabel limit_;
    [SerializeField]
    private UILabel price_;
    [SerializeField]
    private UILabel name_;

    [SerializeField]
    private GameObject gray_out_;
    [SerializeField]
    private BoxCollider collider_;

    private StrategyShopPlateCallBack call_back_;
    private StrategyMain main_;
    private StrategyShopData data_;
    private DictionaryStrategyShop item_;

    /// <summary>
    /// アイテムプレートセットアップ
    /// </summary>
    /// <param name="data">買うアイテムのデータ</param>
    /// <param name="call_back">ステートマネージャ切り替え用デリゲート</param>
    /// <param name="main">ステートマネージャの本体</param>
    public void SetPlate(StrategyShopData data, StrategyShopPlateCallBack call_back, StrategyMain main = null)
    {
        int count = 0;
        int count_gray = 0;

        // Only the first non-null main is kept; later calls cannot replace it.
        if (main != null && main_ == null)
        {
            main_ = main;
        }

        call_back_ = call_back;

        DictionaryDataSystem system = GameSystem.instance.data_system.dictionary_data_system;

        // item_ is used only by PushPlate for its log line.
        item_ = system.GetStrategyShopDictionary(data.shop_data.item_id);

        var item_data = GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI.Response.shop_item_list[data.shop_data.item_id - 1];
        data.shop_data.limit = item_data.limit_max_pay_count;
        data.shop_data.price = item_data.pay_count;
        data_ = data;

        name_.text = GameSystem.instance.text_manager.GetTextData("menu_speedrun", "Item_" + item_data.item_id[0]).text;

        item_icon_.SetIcon(item_data.item_id[0], false);

        price_.text = item_data.pay_count.ToString();

        limit_.text = (item_data.buy_limit_flg == 0)?
            string.Empty : "あと" + item_data.limit_max_pay_count.ToString() + "個購入可能";

        // Counts all characters, then those at max HP. E.g. parties of 3 and 2 all full give 5 ==
        // 5, so the plate grays out; one damaged character gives 4 ≠ 5. With no characters at all,
        // 0 == 0 also grays it out.
        if (item_data.item_id[0] == 71501030 && main_ != null)
        {
            foreach (var party in main_.party_data_)
            {
                count += party.character_data_.Count;
            }

            foreach (var party in main_.party_data_)
            {
                foreach (var character in party.character_data_)
                {
                    if (character.now_hp_ == character.max_hp_)
                    {
                        count_gray++;
                    }
                }
            }

            if (count_gray == count)
            {
                GrayOut();
            }
        }

        // Checked whatever buy_limit_flg says, so a zero limit disables the plate even when no
        // limit text is shown.
        if (item_data.limit_max_pay_count <= 0)
        {
            GrayOut();
        }
    }

    /// <summary>
    /// アイテムを買った際に呼び出す[引数は所持数]
    /// </summary>
    /// <param name="index">買った数[引数で指定した数]</param>
    public void BuyItem(int index)
    {
        // Adds to the bought count and lowers the remaining limit held in the product list and
        // the shop data by the same amount.
        data_.shop_data.buy_num += index;

        var item_data = GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI.Response.shop_item_list[data_.shop_data.item_id - 1];
        // The shared product-list row is decremented, so later plates and windows reading it see
        // the new limit, e.g. 3 becomes 2 after BuyItem(1).
        item_data.limit_max_pay_count -= index;
        data_.shop_data.limit = item_data.limit_max_pay_count;

        int max = item_data.limit_max_pay_count;

        // At zero or below the plate is grayed out and its collider disabled.
        if (max <= 0)
        {
            max = 0;
            GrayOut();
        }
    }

    /// <summary>
    /// プレートが押された際のコールバック
    /// </summary>
    public void PushPlate()
    {
        Debug.Log(item_.item_name);
        if (call_back_ != null)
        {
            call_back_(data_);
        }
    }

    /// <summary>
    /// プレートをグレーアウトとタップ不可状態に
    /// </summary>
    public void GrayOut()
    {
        gray_out_.SetActive(true);
        // With the collider disabled the plate cannot be tapped, so PushPlate is no longer
        // reached.
        collider_.enabled = false;
    }
}
