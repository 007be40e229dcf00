/*
 * Shows level, current rack, and the rack after applying a material. The rack gain is the
 * material's rack, or 1 with no material, capped at 10. For example, rack 8 with a rack-3 material
 * shows "10/10".
 */
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoRack : MemoriaInfoBase
	{
		[SerializeField]
		protected LocalizeUILabel level_localizer_;
		[SerializeField]
		protected LocalizeUILabel rack_current_localizer_;
		[SerializeField]
		protected ExternalizedUILabel rack_after_label_;

		public void SetData(UserEquipParam equip, UserEquipParam material)
		{
			level_localizer_.InsertText = new string[] { equip.level.ToString() };
			rack_current_localizer_.InsertText = new string[] { equip.rack.ToString() };

			int max = 10;
			int rack_up = material != null ? material.rack : 1;

			rack_after_label_.text = Mathf.Min(equip.rack + rack_up, max).ToString() + "/" + max.ToString();
		}
	}
}
