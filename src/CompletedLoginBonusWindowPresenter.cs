using System;
using UnityEngine;

/// <summary>
/// Shows the monthly login bonus in the completed-bonus window beside it (every day of the month's
/// bonus, today's tile playing its "got" animation) and reports to the window's controller when the
/// player has seen it: a tap, or the window's timeout, fades the window out and the controller moves
/// the menu on. Without a monthly bonus it moves on at once.
/// </summary>
[RequireComponent(typeof(CompletedLoginBonusWindow))]
public class CompletedLoginBonusWindowPresenter : MonoBehaviour
{
	private CompletedLoginBonusWindow window_;
	private CompletedLoginBonusWindowController controller_;
	private bool fading_;

	void Start()
	{
		window_ = GetComponent<CompletedLoginBonusWindow>();
		controller_ = GetComponent<CompletedLoginBonusWindowController>();
		var source = MonthlyLoginBonusDataFacade.Source;
		if (source == null || source.items == null || source.items.Count == 0)
		{
			Finish();
			return;
		}
		fading_ = false;
		window_.Interacted += OnInteracted;
		window_.Fadeouted += OnFadeouted;
		CompletedLoginBonusData.Import(source).Deploy(window_);
		window_.ReserveStartGotAnimation();
		window_.StartInteractionTimeout();
	}

	void OnDestroy()
	{
		if (window_ == null) return;
		window_.Interacted -= OnInteracted;
		window_.Fadeouted -= OnFadeouted;
	}

	private void OnInteracted(object sender, EventArgs e)
	{
		if (fading_) return;
		fading_ = true;
		window_.StartFadeoutAnimation();
	}

	private void OnFadeouted(object sender, EventArgs e)
	{
		window_.Interacted -= OnInteracted;
		window_.Fadeouted -= OnFadeouted;
		Finish();
	}

	private void Finish()
	{
		if (controller_ != null) controller_.NextBonus();
	}
}
