/*
 * Page for powering up a memoria's first symbol. Awake spawns the cost button under its parent.
 * UpdateUI stores equip.symbol[0], and Setcallback must be called afterwards because it reads that
 * symbol. Setcallback either prices the next level or sets up a zero-cost button when the symbol
 * is at its rarity's max level, and exposes the pair in cost_id_amount_pair.
 */
using CommonCostUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaSymbolPage : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private CostButton button_prefab_;
		[SerializeField]
		private Transform button_parent_;

		[SerializeField]
		private string powerup_symbol_textkey_;
		#endregion

		#region Private
		private CostButton button_instance_;
		private SymbolParam target_symbol;
		#endregion

		#region Public
		public KeyValuePair<CommonCostUI.CostKind, int> cost_id_amount_pair
		{
			get; private set;
		}
		#endregion

		protected override void Awake()
		{
			base.Awake();

			button_instance_ = Instantiate(button_prefab_);
			Transform t = button_instance_.transform;
			t.SetParent(button_parent_);
			// Reset after SetParent so the button sits at the parent's origin at unit scale.
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}

		protected override void UpdateUI(UserEquipParam equip)
		{
			target_symbol = equip.symbol[0];
		}

		public void Setcallback(Action<bool> callback)
		{
			int max_level = MemoriaSettings.k_max_symbol_level(target_symbol.GetSymbolRarity());
			int next_level = target_symbol.level + 1;
			// Level 4 with a max of 5 gives next level 5, which is priced from the level-5 entry.
			// Level 5 gives 6, which exceeds the max and takes the else branch.
			if (next_level <= max_level)
			{
				var symbolCost = dict_system.GetSymbolCostDictionary(next_level);
				int power_up_cost = symbolCost.symbol_cost.coin;
				// The amount comes from the cost entry's coin field and is paired with
				// CostKind.StrengthenStone.
				cost_id_amount_pair = new KeyValuePair<CommonCostUI.CostKind, int>(CostKind.StrengthenStone, power_up_cost);
				button_instance_.Initialize(callback, cost_id_amount_pair.Key, cost_id_amount_pair.Value);
				button_instance_.text_localizer.Key = powerup_symbol_textkey_;
			}
			else
			{
				// At max level the pair carries amount 0, and the button is initialized with an
				// extra false argument.
				cost_id_amount_pair = new KeyValuePair<CommonCostUI.CostKind, int>(CostKind.StrengthenStone, 0);
				button_instance_.Initialize(callback, cost_id_amount_pair.Key, cost_id_amount_pair.Value, false);
				button_instance_.text_localizer.Key = powerup_symbol_textkey_;
			}
						
		}
	}
}
