/*
 * Fills the level label with the current level, and the rack label with the current rack plus a
 * fixed ceiling of 10, passed as insert values to the localized texts.
 */
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoLevel : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		protected LocalizeUILabel level_localizer_ = null;
		[SerializeField]
		protected LocalizeUILabel rack_localizer_ = null;
		#endregion

		protected override void UpdateUI(UserEquipParam equip)
		{
			level_localizer_.InsertText = new string[] { equip.level.ToString() };
			rack_localizer_.InsertText = new string[] { equip.rack.ToString(), 10.ToString() };
		}
	}
}
