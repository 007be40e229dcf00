using System;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The evolution page: the execute button tells its callback whether the memoria can evolve
	/// (below the top rarity, at its level cap, every evolution cost held).
	/// </summary>
	public class MemoriaEvolutionPage : MemoriaInfoBase
	{
		//最高レアリティ
		public const int kMaxRarity = 6;

		[SerializeField]
		private Common.UI.ButtonObj execute_button_;

		private Action<bool> callback_;

		public bool can_evolve
		{
			get
			{
				if (equip == null || equip.rare >= kMaxRarity) return false;
				if (equip.level < equip.GetLevelMax()) return false;
				MemoriaInfoEvolutionChanges changes = GetComponentInChildren<MemoriaInfoEvolutionChanges>(true);
				return changes == null || changes.enough_cost;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (execute_button_ != null) execute_button_.SetDefaultMessage(gameObject, "PushExecuteButton");
		}

		public void Setcallback(Action<bool> callback)
		{
			callback_ = callback;
			if (execute_button_ != null) execute_button_.function_state = can_evolve;
		}

		public void PushExecuteButton()
		{
			if (callback_ != null) callback_(can_evolve);
		}
	}
}
