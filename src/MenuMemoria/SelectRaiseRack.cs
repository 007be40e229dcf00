/*
 * Two selection states for raising rack: one picks the item to raise, the other picks a material
 * or stone for it. Both report that the equip count may change. The material state also uses the
 * material-select prefab and the magic-stone window type. Each choice leads into RaiseRackState
 * with the target, an optional material and a flag for stone use.
 */
using System.Linq;
using System.Collections.Generic;

namespace MenuMemoria
{
    public class SelectRaiseRackEquipState : SelectEquipStateBase
    {
        protected override bool equip_count_might_change { get { return true; } }

        protected override bool IsSelectable(UserEquipParam equip)
        {
            // A master id of 0 and the instance id 70400001 are both made untappable.
            if(equip.id == 0 || equip.instance_id == 70400001)
            {
                // 空・所持枠解放のエラー時はタップ不可
                return false;
            }

            var skill_list = new EquipSkillList(equip).all_skills;
            // Selectable while the rack is below the maximum or any unlocked skill is below the
            // maximum level; an item at max rack whose unlocked skills are all at max is rejected
            // and shows the popup below.
            return equip.rack < MemoriaSettings.k_max_rack || skill_list.Where(skill => skill.is_unlocked).Any(skill => skill.skill_level < MemoriaSettings.k_max_skill_level);
        }

        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            // 既に最大ラーック進化スキルレベルに達しているため、選択できません。
            CreateErrorPopup("memoria_header_selection_failed", "memoria_already_max_rack_skill_level");
        }

        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            // Starts with no material and no stone.
            this.SetState(new RaiseRackState(selected_equips[0], null, false));
        }
    }

    public class SelectRaiseRackMaterialState : SelectEquipStateBase
    {
        UserEquipParam target_;
        UserEquipParam material_;
        bool use_stone_;
        /// <summary>
        /// Master ids allowed as material; both the list filter and the selectable test use them.
        /// </summary>
        List<int> selectable_equip_master_ids_;

        public SelectRaiseRackMaterialState(UserEquipParam raise_rack_target, UserEquipParam material, bool use_stone, List<int> selectable_equip_master_ids)
        {
            target_ = raise_rack_target;
            material_ = material;
            use_stone_ = use_stone;
            selectable_equip_master_ids_ = selectable_equip_master_ids;
        }

        protected override MemoriaMain.MemoriaPrefabKind selector_kind
        {
            get { return MemoriaMain.MemoriaPrefabKind.MaterialSelectWindow; }
        }

        protected override bool show_magic_stone { get { return true; } }
        protected override bool equip_count_might_change { get { return true; } }

        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            // An instance id of item kind sets the stone flag and leaves the material empty; any
            // other choice becomes the material.
            if(Utility.GetDictionaryKind_Enum(selected_equips[0].instance_id) == GameDefine.TYPE.ITEM_TYPE_ITEM)
            {
                this.SetState(new RaiseRackState(target_, null, true));
            }
            else
            {
                this.SetState(new RaiseRackState(target_, selected_equips[0], false));
            }
        }

        protected override void BackKeyCallback()
        {
            // Backing out restores the material and stone choice held on entry.
            SetState(new RaiseRackState(target_, material_, use_stone_));
        }

        protected override bool IsSelectable(UserEquipParam equip)
        {
            // This instance id passes before any other check runs.
            if (equip.instance_id == 70400001)
            {
                // 所持枠解放なら常時変更してもOK
                return true;
            }
            //変更不可
            if (equip.can_be_material == false)
            {
                return false;
            }
            //ターゲット自身もNG
            if (equip.instance_id == target_.instance_id)
            {
                return false;
            }
            //防衛いれてない
            if(IsUsedInDefence(equip))
            {
                return false;
            }
            //許可されたマスターIDかどうか
            return selectable_equip_master_ids_.Contains(equip.id);
        }

        protected override List<UserEquipParam> ListupEquips(List<UserEquipParam> all_equips)
        {
            // Only items with an allowed master id are listed at all.
            return all_equips.Where(eq => selectable_equip_master_ids_.Contains(eq.id)).ToList();
        }

        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            // The first matching check shows its popup; the target test comes first, and lock with
            // support comes before lock or support alone.
            if(equip.instance_id == target_.instance_id)
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_cant_consume_itself_rack");
            }
            else if (!selectable_equip_master_ids_.Contains(equip.id))
            {
                CreateErrorPopup("memoria_header_selection_failed", "memoria_cant_be_material_equip");
            }
            else if (equip.is_lock && equip.is_main)
            {
                // サポート中と記載。サポート中 かつ 保護中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_and_locked");
            }
            else if (equip.is_lock)
            {
                // 保護中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_locked_equip");
            }
            else if (equip.is_main)
            {
                // サポート中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_support_equip");
            }
            else if (IsUsedInDefence(equip))
            {
                // 防衛指定中
                CreateErrorPopup("memoria_header_selection_failed", "memoria_is_used_in_arena_defence");
            }
        }
    }
}
