/*
 * Multi-select sale state: as the player picks items, the count and strengthen-stone value update
 * live. On entry it spawns the count and value widgets and then acts on the previous state. From
 * MemoriaTopState it builds the window through the base; from MemoriaDismantleState it leaves the
 * window as it was; from any other state it reuses the window and clears its selection. Deciding
 * keeps the window open, asks for agreement when a high-rarity item is included and moves to
 * MemoriaDismantleState. Widgets and window are torn down only when leaving for MemoriaTopState.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
    public class SelectSellEquipState : SelectEquipStateBase
    {
        CostAmount sell_value_ui_;
        SellCount sell_count_ui_;
        /// <summary>
        /// When set, the next entry through the last branch refreshes the window once and clears
        /// the flag.
        /// </summary>
        bool is_after_errored_;

        public SelectSellEquipState(bool is_after_errored)
        {
            is_after_errored_ = is_after_errored;
        }

        protected override bool multiple_select { get { return true; } }
        protected override bool keep_open_on_decide { get { return true; } }

        public override void OnEnter(MemoriaStateCtrl context)
        {
            Transform container_obj = context.memoria_main.SpawnMemoriaPrefab(MemoriaMain.MemoriaPrefabKind.SellCount);
            sell_count_ui_ = container_obj.GetComponent<SellCount>();

            // A widget whose parent is not named PANEL is moved under the transform found at
            // ../PANEL relative to itself.
            if (container_obj.parent.name != "PANEL")
            {
                container_obj.parent = container_obj.Find("../PANEL").transform;
            }

            Transform bprefab3 =context.memoria_main.SpawnMemoriaPrefab(MemoriaMain.MemoriaPrefabKind.SaleValue);
            sell_value_ui_ = bprefab3.GetComponent<CostAmount>();

            if (bprefab3.parent.name != "PANEL")
            {
                bprefab3.parent = bprefab3.Find("../PANEL").transform;
            }

            sell_value_ui_.mode_ = CostAmount.Mode.ShowArgument;
            sell_value_ui_.show_kind = CommonCostUI.CostKind.StrengthenStone;

            if (context.PreviousStateIs<MemoriaTopState>())
            {
                base.OnEnter(context);

                // Set after base.OnEnter, which nulls this callback, so the counters follow the
                // selection.
                equip_selector_.on_selection_changed_ = OnSelectionChanged;

                sell_count_ui_.count = 0;
                sell_value_ui_.amount = 0;
            }
            else if(context.PreviousStateIs<MemoriaDismantleState>())
            {
                // Returning from dismantling leaves the window, selection and counters as they
                // were.
                return;
            }
            else
            {
                equip_selector_ = context.memoria_main.SpawnMemoriaPrefab(MemoriaMain.MemoriaPrefabKind.MenuIconWindow).GetComponent<MenuIconWindow>();

                equip_selector_.ClearSelection();

                //ui切替
                equip_selector_.UpdateEquipNum();
                // ウィンドウの表示を切り替える際にwindow_mode_を見ているので退避して対応
                var before_mode = equip_selector_.window_mode_;
                // Switches window_mode_ to the other tab and rebuilds, then restores it and
                // rebuilds again, so both tabs are refreshed and the original tab is left showing.
                equip_selector_.window_mode_ = (before_mode == SelectWindowMode.Equipment) ? SelectWindowMode.Costume : SelectWindowMode.Equipment;
                equip_selector_.SetWindowItem(IconWindowType.Normal, true);
                equip_selector_.window_mode_ = before_mode;
                equip_selector_.SetWindowItem(IconWindowType.Normal, true);

                if(is_after_errored_)
                {
                    equip_selector_.Reflesh();
                    is_after_errored_ = false;
                }

                sell_count_ui_.count = 0;
                sell_value_ui_.amount = 0;
            }
        }

        public override void OnExit(MemoriaStateCtrl context)
        {
            // Leaving for any other state keeps the widgets and window alive, and the entry
            // branches above reuse them.
            if (context.NextStateIs<MemoriaTopState>())
            {
                context.memoria_main.Despawn(MemoriaMain.MemoriaPrefabKind.SellCount);
                context.memoria_main.Despawn(MemoriaMain.MemoriaPrefabKind.SaleValue);

                base.OnExit(context);
            }
        }

        protected void OnSelectionChanged(List<UserEquipParam> latest_selection)
        {
            sell_count_ui_.count = latest_selection.Count;
            sell_value_ui_.amount = CalcSellValue(latest_selection);
        }

        //  StrengthenRegisterBase.cs 「CalcSellValue()」より引用
        protected int CalcSellValue(List<UserEquipParam> selection)
        {
            if (selection.IsNullOrEmpty())
            {
                return 0;
            }
            Dictionary<int, int> add_info = new Dictionary<int, int>();
            // Seeding the stone key with 0 lets the final lookup succeed even when no item yields
            // stones.
            add_info.Add(CommonCostUI.CostKindUtility.kStrengthenStoneItemId, 0);
            foreach (var reg_equip in selection)
            {
                foreach (var item in reg_equip.CalcSellValue())
                {
                    // Sums values per item id across the selection; items giving 100 and 50 stones
                    // total 150, and other item ids are summed but not returned.
                    add_info.AddOrMod(item.Key, item.Value, (current_val, addition_val) => current_val + addition_val);
                }
            }
            return add_info[CommonCostUI.CostKindUtility.kStrengthenStoneItemId];
        }

        private int CalcStrengthStoneAmount(int base_value, int rarity, int level)
        {
            // Example: rarity 3 at level 5 gives 25, a magnification of 2.5, so a base of 100
            // returns 100 * 3.5 = 350.
            int totalLevel = (rarity - 1) * 10 + level;

            float rarity_magnification = totalLevel / 10.0f;

            float level_magnification = base_value * (1 + rarity_magnification);

            return (int)level_magnification;
        }

        protected override bool IsSelectable(UserEquipParam equip)
        {
            return equip.can_be_material && !IsUsedInDefence(equip);
        }

        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            // Checks run in order and the first match wins, with main and locked tested before
            // either alone.
            if(equip.is_main && equip.is_lock)
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_and_locked");
            }
            else if (equip.is_lock)
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_locked_equip");
            }
            else if(equip.is_main)
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_equip");
            }
            else if(IsUsedInDefence(equip))
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_used_in_arena_defence");
            }
        }

        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            if (selected_equips.Count == 0)
            {
                CreateErrorPopup("memoria_header_selling_failed", "memoria_select_sell_equips");
            }
            else if (selected_equips.Any(eq => (eq.rare >= MemoriaSettings.k_notifiy_rarity)))
            {
                // The selection is copied, since the agreement callback runs later.
                var selection = new List<UserEquipParam>(selected_equips);

                System.Action<bool> sell_agreement_callback = (bool yes) =>
                {
                    // Declining leaves the state and the selection as they are.
                    if (yes)
                    {
                        SetState(new MemoriaDismantleState(selection));
                    }
                };

                CreateSelectPopup("memoria_header_agreement_sell", "memoria_agreement_high_rare", sell_agreement_callback);
            }
            else
            {
                SetState(new MemoriaDismantleState(selected_equips));
            }
        }
    }
}
