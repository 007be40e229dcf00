/*
 * Fills one sale plate from a ShopItemData. SetData sets a gem picture or a pooled item icon, plus
 * the name, remaining time, price, count or discount labels, bonus text, purchase limit and
 * currency sprite. ReSetMaxPayCount can also be called alone to refresh the limit label and to
 * lock the plate once its count runs out. Both setters replace data_, which is what BuyItem hands
 * to push_call_back.
 */
using System;
using UnityEngine;
using WebClient;
using WebClient.Struct;

public class ShopSalePlate : MonoBehaviour {
    /// <summary>
    /// 2,592,000 seconds, i.e. 30 days; a remaining time at or above this is not shown.
    /// </summary>
    private const int SHOW_TIMER_ = 60 * 60 * 24 * 30;

    [SerializeField] private Transform common_icon_;
    [SerializeField] private GameObject item_icon_obj_;
    [SerializeField] private GameObject gem_icon_obj_;

    [SerializeField] private UISprite gem_sprite_;
    [SerializeField] private UISprite buy_sprite_;
    [SerializeField] private GameObject pay_gem_object_;

    [SerializeField] private UILabel item_name_;
    [SerializeField] private UILabel price_;
    [SerializeField] private UILabel day_;
    [SerializeField] private GameObject day_obj_;
    [SerializeField] private UILabel limit_;
    [SerializeField] private GameObject sale_count_obj_;
    [SerializeField] private UILabel sale_count_text_;

    [SerializeField] private GameObject discount_parent_;
    [SerializeField] private UILabel discount_origin_count_;
    [SerializeField] private UILabel discount_price_count_;

    [SerializeField] private GameObject bonus_parent_;
    [SerializeField] private UILabel bonus_count_;

    [SerializeField] private BoxCollider collider_;
    [SerializeField] private GameObject object_;

    private ShopItemData data_ = new ShopItemData();
    private float recieved_time_;

    public Action<ShopItemData> push_call_back;

    public void SetData(ShopItemData data, float recieved_time) {
        PoolSystem pool = GameSystem.instance.pool_system;

        Transform tr = null;

        data_ = data;
        recieved_time_ = recieved_time;

        // item_id must hold at least one entry, since [0] is read before Count is checked. Only a
        // single-item sale of id 70100002 takes the picture branch.
        if (data_.item_id[0] == 70100002 && data_.item_id.Count == 1) {
            string sprite_name_ = string.Empty;

            item_icon_obj_.SetActive(false);
            gem_icon_obj_.SetActive(true);

            int count = data_.count[0];
            int sprite_pl = 0;

            // Bands by count: 200 is past 150 but within 340, so it gets shop_icon_jem_04 with
            // height 155. Counts of 60 or less keep the sprite's own size, since sprite_pl stays
            // 0.
            if (count <= 10) {
                sprite_name_ = "shop_icon_jem_01";
            } else if (count <= 60) {
                sprite_name_ = "shop_icon_jem_02";
            } else if (count <= 150) {
                sprite_name_ = "shop_icon_jem_03";
                sprite_pl = 175;
            } else if (count <= 340) {
                sprite_name_ = "shop_icon_jem_04";
                sprite_pl = 155;
            } else if (count <= 800) {
                sprite_name_ = "shop_icon_jem_05";
                sprite_pl = 160;
            } else {
                sprite_name_ = "shop_icon_jem_06";
                sprite_pl = 170;
            }

            UISpriteData image_data = gem_sprite_.atlas.GetSprite(sprite_name_);
            // Free aspect lets width and height be set to the sprite's native size independently.
            // Switching to BasedOnHeight then makes the later height change rescale the width with
            // it.
            gem_sprite_.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            gem_sprite_.width = image_data.width;
            gem_sprite_.height = image_data.height;
            gem_sprite_.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

            if (sprite_pl > 0) {
                gem_sprite_.height = sprite_pl;
            }

            gem_sprite_.spriteName = sprite_name_;
        } else {
            MenuCommonIcon icon = null;

            item_icon_obj_.SetActive(true);
            gem_icon_obj_.SetActive(false);

            // The icon comes from the "Shop" pool and is centred under item_icon_obj_.
            tr = pool.Spawn("Shop", common_icon_, Vector3.zero, Quaternion.identity);
            tr.SetParent(item_icon_obj_.transform);
            tr.localPosition = Vector3.zero;

            // Integer division keeps the leading digits: 190012345 / 10000000 is 19, so ids from
            // 190000000 to 199999999 get the 1.7 scale.
            if (data_.item_id[0] / 10000000 == 19) {
                tr.localScale = new Vector3(1.7f, 1.7f, 1f);
            } else {
                tr.localScale = Vector3.one;
            }

            icon = tr.GetComponent<MenuCommonIcon>();
            icon.SetIcon(data_.item_id[0]);
            icon.SetBoxCollider(false);
        }

        item_name_.text = Utility.GetName(data.item_id[0]);

        int sysTime = Utility.FromDateTime(System.DateTime.Now);
        // Seconds to end_time, less the time passed since recieved_time_. With end_time 10,000
        // seconds past now and 100 seconds elapsed, remainedTime is 9,900.
        int remainedTime = (int)(data_.end_time - sysTime - (Time.unscaledTime - recieved_time_));

        if (remainedTime > 0 && SHOW_TIMER_ > remainedTime) {
            day_obj_.SetActive(true);
            day_.text = Utility.ConvertUnixTimeToTime(remainedTime, Utility.TextPattern.Remained);
        } else {
            day_obj_.SetActive(false);
        }

        price_.text = data_.pay_count.ToString();

        // With no discount, "×count" shows only for counts above one. A discount instead fills the
        // original-count and discount labels.
        if (data_.discount == 0) {
            if (data.count[0] > 1) {
                sale_count_obj_.SetActive(true);

                sale_count_text_.text = "×" + data_.count[0].ToString();
            } else {
                sale_count_obj_.SetActive(false);
            }
        } else {
            discount_origin_count_.text = data_.count[0].ToString();
            discount_price_count_.text = data_.discount.ToString();

            discount_parent_.SetActive(true);
        }

        SetBonus();

        ReSetMaxPayCount(data);

        buy_sprite_.gameObject.SetActive(true);
        pay_gem_object_.SetActive(false);

        // Id 0 swaps the sprite for pay_gem_object_. An id not listed leaves the sprite active
        // with whatever name it last had.
        switch (data_.pay_item_id) {
            case 71000001:
            case 71000002:
                buy_sprite_.spriteName = "common_item_icon_yarikomi";
                break;
            case 70100003:
                buy_sprite_.spriteName = "common_item_icon_jem";
                break;
            case 0:
                buy_sprite_.gameObject.SetActive(false);
                pay_gem_object_.SetActive(true);
                break;
            case 70800001:
                buy_sprite_.spriteName = "common_item_icon_medal";
                break;
        }

    }

    private void SetBonus() {
        string bonus_text = data_.discount_comment;
        // Only an exact empty string hides the bonus; any other text, including whitespace, is
        // shown.
        if (bonus_text == string.Empty) {
            bonus_parent_.SetActive(false);
        } else {
            bonus_parent_.SetActive(true);

            bonus_count_.text = bonus_text;
        }
    }

    public void ReSetMaxPayCount(ShopItemData data) {
        data_ = data;

        // buy_limit_flg 1 turns on the limit label and fills the "shop"/"buy_limit" format with
        // the remaining count.
        if (data_.buy_limit_flg == 1) {
            limit_.gameObject.SetActive(true);

            string format = GameSystem.instance.text_manager.GetTextData("shop", "buy_limit").text;
            limit_.text = string.Empty;
            limit_.text = string.Format(format, data.limit_max_pay_count);
        } else {
            limit_.gameObject.SetActive(false);
        }

        // A limited item with 0 or fewer buys left loses its collider, so taps no longer reach it,
        // and object_ is shown over it.
        if (data.buy_limit_flg == 1 && data_.limit_max_pay_count <= 0) {
            collider_.enabled = false;
            object_.SetActive(true);
        } else {
            collider_.enabled = true;
            object_.SetActive(false);
        }
    }

    public void BuyItem() {
        // Without a callback nothing happens. With one, buttons are switched off before the data
        // is handed over.
        if (push_call_back != null) {
            GameSystem.instance.button_system.state = ButtonState.Off;

            push_call_back(data_);
        }
    }
}
