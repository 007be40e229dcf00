/*
 * Shows the memoria's level as the single insert value of the localized level label.
 */
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoPowerupResult : MemoriaInfoBase
	{
		[SerializeField]
		private LocalizeUILabel level_localizer_ = null;

		protected override void UpdateUI(UserEquipParam equip)
		{
			level_localizer_.InsertText = new string[] { equip.level.ToString() };
		}
	}
}
