/*
 * Selection state for power-up: every item is selectable, and the first one chosen goes to
 * PowerupTabState.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
    public class SelectPowerupEquipState : SelectEquipStateBase
    {
        protected override void OnUnselectableEquipTouched(UserEquipParam equip)
        {
            // IsSelectable never rejects an item, so this only logs.
            Debug.LogError("UnSelected");
        }

        protected override bool IsSelectable(UserEquipParam equip)
        {
            return true;
        }

        protected override void OnEquipSelected(List<UserEquipParam> selected_equips)
        {
            SetState(new PowerupTabState(selected_equips[0]));
        }
    }
}
