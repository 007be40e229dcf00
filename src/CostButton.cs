using System;
using UnityEngine;

/// <summary>
/// Button that shows what pressing it costs. A tap calls the callback with whether the button is
/// enabled and the player holds enough of the cost kind.
/// </summary>
public class CostButton : Common.UI.ButtonObj
{
	[SerializeField]
	private LocalizeUILabel text_localizer_;

	[SerializeField]
	private CostAmount cost_amount_;

	private Action<bool> callback_;
	private CommonCostUI.CostKind kind_ = CommonCostUI.CostKind.Stamina;
	private int amount_ = 0;
	private bool enable_ = true;

	public LocalizeUILabel text_localizer { get { return text_localizer_; } }

	public CommonCostUI.CostKind kind { get { return kind_; } }
	public int amount { get { return amount_; } }

	/// <summary>
	/// True when the button is enabled and the holding covers the cost.
	/// </summary>
	public bool can_pay
	{
		get { return enable_ && CommonCostUI.CostKindUtility.Holding(kind_) >= amount_; }
	}

	/// <summary>
	/// Sets the callback and the cost; enable false shows the button greyed (the tap still reports
	/// false).
	/// </summary>
	public void Initialize(Action<bool> callback, CommonCostUI.CostKind kind, int amount, bool enable = true)
	{
		callback_ = callback;
		kind_ = kind;
		amount_ = amount;
		enable_ = enable;

		if (cost_amount_ != null)
		{
			cost_amount_.mode_ = CostAmount.Mode.ShowArgument;
			cost_amount_.show_kind = kind;
			cost_amount_.amount = amount;
		}
		function_state = can_pay;
	}

	protected override void Send()
	{
		if (callback_ == null) return;
		ButtonManager button_manager = GameSystem.instance.button_manager;
		if (button_manager.send_button_) return;
		button_manager.send_button_ = true;
		if (!string.IsNullOrEmpty(sound_on_push_))
		{
			GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_);
		}
		callback_(can_pay);
	}
}
