/*
 * Base for the item selection states. OnEnter spawns a selection window, fills it with filtered
 * weapons and costumes, and wires its callbacks to overridable members. Subclasses supply the
 * filter, the selectable test, the reaction to a tap on an unselectable item and the decision
 * handler. Virtual properties choose the prefab and window type and whether the window stays open
 * on decide. OnExit restores the header buttons and despawns the same prefab kind, so
 * selector_kind must return the same value on enter and exit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
    public abstract class SelectEquipStateBase : MemoriaStateBase
    {
        protected MenuIconWindow equip_selector_;

        protected abstract void OnEquipSelected(List<UserEquipParam> selected_equips);
        protected abstract void OnUnselectableEquipTouched(UserEquipParam equip);

        protected virtual MemoriaMain.MemoriaPrefabKind selector_kind { get { return MemoriaMain.MemoriaPrefabKind.MenuIconWindow; } }
        protected virtual bool show_magic_stone { get { return false; } }
        protected virtual bool multiple_select { get { return false; } }
        protected virtual bool keep_open_on_decide { get { return false; } }
        protected virtual bool equip_count_might_change { get { return false; } }

        public override void OnEnter(MemoriaStateCtrl context)
        {
            Transform container_obj = context.memoria_main.SpawnMemoriaPrefab(selector_kind);
            equip_selector_ = container_obj.GetComponent<MenuIconWindow>();

            List<UserEquipParam> filtered_weapons = ListupEquips(game_system.data_system.user_param.weapon_list);
            List<UserEquipParam> filtered_costumes = ListupEquips(game_system.data_system.user_param.costume_list);
            // This compares references: the base filter returns the user's own lists, so the
            // result is true only when a subclass built new lists, for example through ToList.
            bool new_list = (filtered_weapons != game_system.data_system.user_param.weapon_list) || (filtered_costumes != game_system.data_system.user_param.costume_list);
            equip_selector_.Init(filtered_weapons, filtered_costumes);

            equip_selector_.on_selection_changed_ = null;
            equip_selector_.call_back_ = OnDecideEquip;
            equip_selector_.is_selectable_callback_ = IsSelectable;
            equip_selector_.push_unselectable_callback_ = OnUnselectableEquipTouched;
            equip_selector_.back_key_ = () =>
            {
                // The window closes first and BackKeyCallback runs afterwards, so the next state
                // starts with the window gone.
                equip_selector_.Close(BackKeyCallback);
            };

            context.memoria_main.menu_name.SetButtonGroup(ButtonState.Popup);
            context.memoria_main.menu_home.SetButtonGroup(ButtonState.Popup);
            equip_selector_.Open(multiple_select, equip_selector_.window_mode_, show_magic_stone ? IconWindowType.MagicStone : IconWindowType.Normal, equip_count_might_change);

            if (new_list)
            {
                // Only filtered lists trigger the reset, and it runs after Open.
                equip_selector_.ResetWindow();
            }
        }

        private void OnDecideEquip(List<UserEquipParam> selection)
        {
            // When the window stays open the handler runs at once; otherwise it runs from the
            // close callback, after the window has closed.
            if (keep_open_on_decide)
            {
                OnEquipSelected(selection);
            }
            else
            {
                equip_selector_.Close(() => {
                    OnEquipSelected(selection);
                });
            }
        }

        public override void OnExit(MemoriaStateCtrl context)
        {
            context.memoria_main.menu_name.SetButtonGroup(ButtonState.Normal);
            context.memoria_main.menu_home.SetButtonGroup(ButtonState.Normal);
            context.memoria_main.Despawn(selector_kind);
        }

        protected virtual void BackKeyCallback()
        {
            this.SetState<MemoriaTopState>();
        }

        protected virtual List<UserEquipParam> ListupEquips(List<UserEquipParam> all_equips)
        {
            return all_equips;
        }

        protected virtual bool IsSelectable(UserEquipParam equip)
        {
            return true;
        }

        protected bool IsUsedInDefence(UserEquipParam equip)
        {
            return GameSystem.instance.data_system.user_param.IsUsedInArenaDefence(equip);
        }
    }
}
