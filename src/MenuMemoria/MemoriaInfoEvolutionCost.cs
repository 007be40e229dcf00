/*
 * Displays one material cost row and classifies it as Enough, NotEnough or Unrequired.
 * MemoriaInfoEvolutionChanges.enough_cost reads that classification. Master id 0 means the slot is
 * unused.
 */
using System.Collections.Generic;

using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoEvolutionCost : MemoriaInfoBase
	{
		public enum CostEnoughCondition
		{
			Enough,
			NotEnough,
			Unrequired,
		}

		#region Inspector
		[SerializeField]
		private ExternalizedUILabel amount_label_;

		[SerializeField]
		List<GameObject> inactive_on_no_cost_;
		#endregion

		#region Properties
		public CostEnoughCondition enough_condition
		{
			get; private set;
		}
		#endregion

		#region Public
		public void SetCost(int item_master_id, int required_amount, int holding_amount)
		{
			this.common_icon_instances_[0].SetIcon(item_master_id, false);

			foreach (GameObject go in inactive_on_no_cost_)
			{
				go.SetActive(item_master_id != 0);
			}

			// An unused slot ignores the amounts, shows "---" and counts as Unrequired.
			if (item_master_id == 0)
			{
				amount_label_.text = "---";
				enough_condition = CostEnoughCondition.Unrequired;
				return;
			}

			// Holding 1200 against 5 required shows "999+/5" with a white icon. Holding 3 against
			// 5 shows "3/5" with the holding part in a color tag and a gray icon; the holding
			// count is not capped in that branch.
			if (required_amount <= holding_amount)
			{
				amount_label_.text = string.Format("{0}/{1}",
					holding_amount <= 999 ? holding_amount.ToString() : "999+",//むちゃくちゃだがレイアウトの都合上。
					required_amount);
				this.common_icon_instances_[0].SetColor(Color.white, true);
				enough_condition = CostEnoughCondition.Enough;
			}
			else
			{
				amount_label_.text = string.Format("[FF1F1FFF]{0}[-]/{1}",
					holding_amount,
					required_amount);
				this.common_icon_instances_[0].SetColor(Color.gray, true);
				enough_condition = CostEnoughCondition.NotEnough;
			}
		}
		#endregion
	}
}
