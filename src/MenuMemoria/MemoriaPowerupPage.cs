using System;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The level-up page: one button raises a level, the other up to kMaxLevels levels (never past
	/// the level cap). Each shows its strengthen stone cost (the powerup table's num for every
	/// level passed) and tells its callback whether it can be done.
	/// </summary>
	public class MemoriaPowerupPage : MemoriaInfoBase
	{
		//まとめて上げる最大レベル数
		public const int kMaxLevels = 10;

		[SerializeField]
		private CostButton level_button_;

		[SerializeField]
		private CostButton unit_button_;

		private Action<bool>[] callbacks_ = new Action<bool>[0];

		/// <summary>
		/// Callbacks of the one-level button and the many-levels button, in that order.
		/// </summary>
		public void SetCallback(Action<bool>[] callbacks)
		{
			callbacks_ = callbacks ?? new Action<bool>[0];
			if (equip != null) UpdateUI(equip);
		}

		protected override void UpdateUI(UserEquipParam equip)
		{
			int level_max = equip.GetLevelMax();
			int levels_left = Mathf.Max(0, level_max - equip.level);
			bool can_rise = levels_left > 0;

			SetButton(level_button_, 0, LevelCost(equip.level, Mathf.Min(levels_left, 1)), can_rise);
			SetButton(unit_button_, 1, LevelCost(equip.level, Mathf.Min(levels_left, kMaxLevels)), can_rise);
		}

		private void SetButton(CostButton button, int index, int cost, bool enable)
		{
			if (button == null) return;
			Action<bool> callback = index < callbacks_.Length ? callbacks_[index] : null;
			button.Initialize(callback, CommonCostUI.CostKind.StrengthenStone, cost, enable);
		}

		/// <summary>
		/// Strengthen stones needed to rise count levels from level: the powerup table's entry of
		/// each level reached (level + 1 to level + count), as UserEquipParam counts them.
		/// </summary>
		public int LevelCost(int level, int count)
		{
			var table = dict_system.powerup_dictionary;
			int cost = 0;
			for (int i = 1; i <= count; i++)
			{
				DictionaryPowerup entry;
				if (table != null && table.TryGetValue(level + i, out entry)) cost += entry.num;
			}
			return cost;
		}
	}
}
