/*
 * Two selection states for awakening: one picks the item to awaken, the other fills one material
 * slot for it. Both use the material-select prefab and report that the equip count may change. The
 * filter, the selectable rule and the error popup come from overrides. Each choice leads into
 * MemoriaAwakeState with the target and the material list.
 */
using System.Linq;
using System.Collections.Generic;

namespace MenuMemoria
{
    public class SelectAwakeEquipState : SelectEquipStateBase
    {
        protected override bool equip_count_might_change { get { return true; } }

        protected override MemoriaMain.MemoriaPrefabKind selector_kind
        {
            get { return MemoriaMain.MemoriaPrefabKind.MaterialSelectWindow; }
        }

        protected override List<UserEquipParam> ListupEquips(List<UserEquipParam> all_equips)
        {
            // Already-awakened items stay listed, but IsSelectable accepts only awakable ones, so
            // tapping the rest shows the error popup.
            return all_equips.Where(eq => eq.is_awakable || eq.is_awaken).ToList();
        }

        protected override bool IsSelectable(UserEquipParam equip)
        {
            return equip.is_awakable;
        }

        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            CreateErrorPopup("memoria_header_awakening_failed", "memoria_cant_awake_anymore");
        }

        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            // アウェイク対象を１つ取得して覚醒確認画面に遷移しています
            this.SetState(new MemoriaAwakeState(selected_equips[0], null));
        }
    }

    public class SelectAwakeMaterialState : SelectEquipStateBase
    {
        UserEquipParam awake_target_;
        List<UserEquipParam> material_list_;
        /// <summary>
        /// Slot in material_list_ that the chosen item overwrites.
        /// </summary>
        int index_;
        int required_master_id_;
        int required_rack_;

        public SelectAwakeMaterialState(UserEquipParam awake_target, List<UserEquipParam> material_list, int index, int required_master_id, int required_rack)
        {
            awake_target_ = awake_target;
            material_list_ = material_list;
            index_ = index;
            required_master_id_ = required_master_id;
            required_rack_ = required_rack;
        }

        protected override bool equip_count_might_change { get { return true; } }

        protected override MemoriaMain.MemoriaPrefabKind selector_kind
        {
            get { return MemoriaMain.MemoriaPrefabKind.MaterialSelectWindow; }
        }
        protected override void BackKeyCallback()
        {
            // Backing out returns the list unchanged, so earlier slot choices are kept.
            this.SetState(new MemoriaAwakeState(awake_target_, material_list_));
        }
        protected override bool IsSelectable(UserEquipParam equip)
        {
            // An item qualifies only if it has the required master id and at least the required
            // rack, is not the target, can be a material and is not set for arena defence.
            return equip.id == required_master_id_ && equip.rack >= required_rack_ && equip.instance_id != awake_target_.instance_id && equip.can_be_material && !IsUsedInDefence(equip);
        }
        protected override List<UserEquipParam> ListupEquips(List<UserEquipParam> all_equips)
        {
            return all_equips.Where(eq => (eq.id == required_master_id_)).ToList();
        }
        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            // アウェイク素材を検索して格納しています
            material_list_[index_] = selected_equips[0];
            // material_list_ was written in place, so the list the caller passed in now holds the
            // new material.
            this.SetState(new MemoriaAwakeState(awake_target_, material_list_));
        }

        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            // Checks run in order and only the first match shows a popup; lock with support is
            // tested before lock or support alone, so an item that is both gets the combined
            // message.
            if(equip.instance_id == awake_target_.instance_id)
            {
                // 進化もとは進化素材にできません
                CreateErrorPopup("memoria_header_selection_failed", "memoria_cant_constume_itself_awake");
            }
            else if (equip.id != required_master_id_)
            {
                // データベースIDが異なるため素材にできません
                CreateErrorPopup("memoria_header_selection_failed", "memoria_cant_be_material_equip");
            }
            else if(equip.rack < required_rack_)
            {
                //ラックが足りないため素材にできません
                CreateErrorPopup("memoria_header_selection_failed", "memoria_not_enough_rack");
            }
            else if(equip.is_lock && equip.is_main)
            {
                // サポート中と記載。サポート中 かつ 保護中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_and_locked");
            }
            else if(equip.is_lock)
            {
                // 保護中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_locked_equip");
            }
            else if (equip.is_main)
            {
                // サポート中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_equip");
            }
            else if(IsUsedInDefence(equip))
            {
                // 防衛指定中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_used_in_arena_defence");
            }
        }
    }
}
