/*
 * Opens the shop window and switches between its sale lists. Start spawns the window frame and, in
 * the "Menu_Shop" scene, a shared CostAmount kept on ShopMain. SetShopData spawns one ShopSaleList
 * per prefab, builds the tabs, wires their callbacks, and selects the starting sale kind, which
 * reaches SetShop through OnTapButton. SetShop shows the list for that kind, starts its data
 * fetch, and links its purchase, failure and data-end callbacks back here. OpenWindow waits for
 * the scale animation and the selected list's data before turning buttons back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient;
using WebClient.Struct;

public class ShopWindowManager : MonoBehaviour {
    private List<Transform> shop_list_ = new List<Transform>();
    private List<ShopSaleList> list_script_ = new List<ShopSaleList>();

    public Action<int> call_back_;
    public Action fade_call_back_;
    private bool end_fade_;

    [SerializeField] private Transform menu_window_base_;
    [SerializeField] private ScaleAnimation scale_animation_;

    [SerializeField] private UIScrollView tab_scroll_view_;
    [SerializeField] private UIGrid tab_grid_;
    [SerializeField] private Transform sale_parent_;
    [SerializeField] private ShopTabManager shop_tab_manager_;

    [SerializeField] private Transform shop_resource_prefab_;
    [SerializeField] private UIWidget shop_resource_widget_;

    private SaleKind sale_ = SaleKind.Shop;
    private ShopSaleList shop_sale_;

    private bool open_window_;
    private ShopKind shop_;
    private ShopMain main_;

    void Start() {
        PoolSystem pool = GameSystem.instance.pool_system;
        Transform tr = null;

        tr = pool.Spawn("Shop", menu_window_base_, menu_window_base_.localPosition, Quaternion.identity);
        // worldPositionStays false keeps the spawned frame's local position under this window.
        tr.SetParent(transform, false);
        tr.localScale = Vector3.one;

        if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Menu_Shop") {
            main_ = GameObject.Find("/ShopMain").GetComponent<ShopMain>();
            // The CostAmount is created only once and kept on ShopMain, so later windows reuse it.
            if (main_.cost_amount_ == null) {
                var anchor_tr = main_.prefab_manager_.GetAnchor(Anchor.TopRight);

                tr = pool.Spawn("Shop", shop_resource_prefab_, Vector3.zero, Quaternion.identity);
                tr.parent = anchor_tr;
                // Placed left of the Stamina anchor child by the widget width, at y -75, and
                // hidden until a tab or back scene needs it.
                tr.localPosition = new Vector3(anchor_tr.FindChild("Stamina").localPosition.x - shop_resource_widget_.width, -75f, 0f);
                tr.localScale = Vector3.one;

                tr.gameObject.SetActive(false);

                main_.cost_amount_ = tr.GetComponent<CostAmount>();
            }

            shop_tab_manager_.cost_amount_ = main_.cost_amount_;
            // Coming back from Arena or Speedrun shows that scene's points right away.
            switch (GameSystem.instance.data_system.menu_system.back_scene_) {
                case "Menu_Arena":
                    main_.cost_amount_.gameObject.SetActive(true);
                    main_.cost_amount_.show_kind = CommonCostUI.CostKind.BattlePoint;
                    break;
                case "Menu_Speedrun_Top":
                    main_.cost_amount_.gameObject.SetActive(true);
                    main_.cost_amount_.show_kind = CommonCostUI.CostKind.SpeedrunPoint;
                    break;
            }
        }
    }

    public void SetShopData(ShopKind shop, SaleKind sale, List<Transform> list_, List<ShopListData> shop_data_, List<ShopInfo> shop_info_) {
        PoolSystem pool = GameSystem.instance.pool_system;

        Transform tr = null;
        ShopSaleList list = null;

        shop_ = shop;

        sale_ = sale;

        // shop_list_ and list_script_ keep prefab order, and SetShop reads them at sale kind minus
        // one, so kind 1 is the first prefab.
        foreach (var prefab in list_) {
            tr = pool.Spawn("Shop", prefab, Vector3.zero, Quaternion.identity, sale_parent_);

            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;

            list = tr.GetComponent<ShopSaleList>();

            shop_list_.Add(tr);
            list_script_.Add(list);

            prefab.gameObject.SetActive(false);
        }

        shop_tab_manager_.SetTab(shop_data_, shop_info_);
        shop_tab_manager_.kind_ = shop_;

        // The callbacks are set before MoveSaleShop because that call reaches SetShop through
        // push_call_back_. Without them shop_sale_ would stay null, and OpenWindow reads its
        // end_get_data.
        shop_tab_manager_.call_back_ = BuyEnd;
        shop_tab_manager_.push_call_back_ = SetShop;

        shop_tab_manager_.MoveSaleShop(sale_);

        // The window opens only on the first SetShopData call.
        if (!open_window_) {
            StartCoroutine(OpenWindow());
            tab_scroll_view_.ResetPosition();
            tab_grid_.Reposition();

            open_window_ = true;
        }
    }

    public void SetShop(int sale) {
        // Hides the list shown so far, read from the old sale_, before switching: going from 1 to
        // 3 hides shop_list_[0] and shows shop_list_[2].
        shop_list_[(int)sale_ - 1].gameObject.SetActive(false);

        sale_ = (SaleKind)sale;

        shop_list_[sale - 1].gameObject.SetActive(true);
        shop_sale_ = list_script_[sale - 1];
        shop_sale_.fade_call_back_ = EndGetData;
        shop_sale_.GetSaleData(shop_, sale_);
        shop_sale_.call_back_ = BuyEnd;
        shop_sale_.failure_call_back_ = FailureShop;
        shop_tab_manager_.shop_sale_ = shop_sale_;
    }

    public void BuyEnd(int success) {
        // Arena and Speedrun purchases refresh the shown points from the user's item count before
        // the result is forwarded.
        if (main_ != null) {
            switch (sale_) {
                case SaleKind.Arena:
                    main_.cost_amount_.UpdateAmount(GameSystem.instance.data_system.user_param.get_item_count(CommonCostUI.CostKindUtility.kBattlePointItemId));
                    break;
                case SaleKind.Speedrun:
                    main_.cost_amount_.UpdateAmount(GameSystem.instance.data_system.user_param.get_item_count(CommonCostUI.CostKindUtility.kSpeedrunPointItemId));
                    break;
            }
        }

        if (call_back_ != null) {
            call_back_(success);
        }
    }

    public void EndGetData() {
        // end_fade_ is never reset, so fade_call_back_ fires at most once per window.
        if (fade_call_back_ != null && !end_fade_) {
            end_fade_ = true;
            fade_call_back_();
        }
    }

    public void ResetShopData() {
        shop_tab_manager_.ResetShopData();
    }

    public void FailureShop(SaleKind kind_) {
        shop_tab_manager_.FailureShop(kind_);
    }

    public virtual IEnumerator OpenWindow() {
        scale_animation_.play();

        while (true) {
            if (scale_animation_.isEnd()) {
                break;
            } else {
                yield return null;
            }
        }

        while (true) {
            // Buttons keep their earlier state until the selected list reports its data.
            if (shop_sale_.end_get_data) {
                break;
            } else {
                yield return null;
            }
        }

        // Menu shops free all buttons; other kinds limit input to the window.
        if (shop_ == ShopKind.Menu) {
            GameSystem.instance.button_system.state = ButtonState.All;
        } else {
            GameSystem.instance.button_system.state = ButtonState.Window;
        }
    }

    public virtual IEnumerator CloseWindow() {
        scale_animation_.reverse();

        while (true) {
            if (scale_animation_.isEnd()) {
                break;
            } else {
                yield return null;
            }
        }
    }
}
