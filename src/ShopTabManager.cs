/*
 * Builds the shop tab row and routes taps. SetTab spawns a pooled ShopTabButton for each shop
 * whose type is not 6, lays them out, and sets each badge. OnTapButton marks the tapped tab, shows
 * or hides the shared CostAmount, and passes the index on through push_call_back_. MoveSaleShop
 * and FailureShop cast a SaleKind to that index, so sale kinds and shop types share one numbering.
 * Arena and Speedrun failures instead fade out to another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.Struct;

public class ShopTabManager : MonoBehaviour {
    public Action<int> call_back_;
    public Action<int> push_call_back_;

    [SerializeField] private GameObject tab_buton_obj_;
    [SerializeField] private Transform tab_parent_;
    [SerializeField] private UIGrid grid_;

    private List<ShopTabButton> tab_button_ = new List<ShopTabButton>();
    public CostAmount cost_amount_;
    public ShopSaleList shop_sale_;

    public ShopKind kind_;

    public void SetTab(List<ShopListData> shop_data_, List<ShopInfo> shop_info_) {
        int list_count = 0;
        PoolSystem pool = GameSystem.instance.pool_system;
        ShopTabButton tab_script = null;
        Transform tr = null;

        int index = 0;
        foreach (var shop in shop_info_) {
            list_count = GetShopType(shop.manage_shop_id);

            // Type 6 shops get no tab, so the badge pass below finds no tab for them.
            if (list_count != 6) {
                tr = pool.Spawn("Shop", tab_buton_obj_.transform, Vector3.zero, Quaternion.identity);
                tr.SetParent(tab_parent_);
                // Tabs start at y 0 and step down by one each before grid_.Reposition lays them
                // out.
                tr.localPosition = new Vector3(0f, index, 0f);
                tr.localScale = Vector3.one;

                tab_script = tr.GetComponent<ShopTabButton>();
                tab_script.SetTab(list_count, OnTapButton, shop.manage_shop_id);

                tab_button_.Add(tab_script);

                index--;
            }
        }

        grid_.Reposition();

        // Matches shops to tabs by manage_shop_id, since skipped types break any index link
        // between the two lists.
        foreach (var shop in shop_info_) {
            foreach (var tab in tab_button_) {
                if (shop.manage_shop_id == tab.manage_shop_id) {
                    tab.SetBadge(shop.is_new, shop.is_sale);
                    break;
                }
            }
        }
    }

    protected virtual void OnTapButton(int button_index) {
        for (int i = 0; i < tab_button_.Count; i++) {
            if (tab_button_[i].index == button_index) {
                tab_button_[i].PushTab(true);
            } else {
                tab_button_[i].PushTab(false);
            }
        }

        if (cost_amount_ != null) {
            cost_amount_.mode_ = CostAmount.Mode.ShowHolding;

            // Type 3 shows battle points and type 4 shows speedrun points; any other tab hides the
            // cost display.
            switch (button_index) {
                case 3:
                    cost_amount_.gameObject.SetActive(true);
                    cost_amount_.show_kind = CommonCostUI.CostKind.BattlePoint;
                    break;
                case 4:
                    cost_amount_.gameObject.SetActive(true);
                    cost_amount_.show_kind = CommonCostUI.CostKind.SpeedrunPoint;
                    break;
                default:
                    cost_amount_.gameObject.SetActive(false);
                    break;
            }
        }

        if (push_call_back_ != null) {
            push_call_back_(button_index);
        }
    }

    public void MoveSaleShop(SaleKind kind_) {
        OnTapButton((int)kind_);
    }

    public void FailureShop(SaleKind kind_) {
        // Sale kinds other than these three do nothing here.
        if (kind_ == SaleKind.Gem) {
            OnTapButton((int)kind_);
        } else if (kind_ == SaleKind.Arena) {
            StartCoroutine(FadeOut("Menu_Arena"));
        } else if (kind_ == SaleKind.Speedrun) {
            StartCoroutine(FadeOut("Menu_Speedrun_Top"));
        }
    }

    private IEnumerator FadeOut(string next_scene) {
        Fade fade = GameSystem.instance.fade;
        fade.fade_out();


        // Pools are emptied and the scene changed only once the fade has ended.
        while (true) {
            if (fade.is_end) {
                break;
            } else {
                yield return null;
            }
        }

        GameSystem.instance.pool_system.DespawnAll("Shop");
        GameSystem.instance.pool_system.DespawnAll("Menu");
        // The menu is set back to the plain shop kind before the scene changes.
        GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Shop;

        GameSystem.instance.scene_ctrl.setScene(next_scene);
    }

    public void ResetShopData() {
        shop_sale_.ResetShopData();
    }

    public void BuyEnd(int success) {
        if (call_back_ != null) {
            call_back_(success);
        }
    }

    public int GetShopType(int manage_shop_id) {
        // Reads the third and fourth digits: 100301 gives "03", parsed as 3. An id with fewer than
        // four digits makes Substring throw.
        string num = manage_shop_id.ToString().Substring(2, 2);
        int ret = System.Int32.Parse(num);

        return ret;
    }
}
