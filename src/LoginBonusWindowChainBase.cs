using System;

/// <summary>
/// A login bonus window of a chain: a tap (or the timeout) fades it out, and when it has faded
/// out CompletedAllInteraction moves the chain on.
/// </summary>
public abstract class LoginBonusWindowChainBase : CommonLoginBonusWindowBaseWithGotAnimation
{
	//操作がない時に自動で進むまでの秒数
	private const float INTERACTION_EXPIRES = 5.0f;

	private bool fading_ = false;

	protected LoginBonusWindowChainBase()
	{
		Interacted += OnInteracted;
		Fadeouted += OnFadeouted;
	}

	/// <summary>
	/// Shows the next bonus of the chain (fading in again).
	/// </summary>
	public void Show()
	{
		fading_ = false;
		if (FadeComponent != null) FadeComponent.PlayForward();
		ReserveStartGotAnimation();
		StartInteractionTimeout(INTERACTION_EXPIRES);
	}

	private void OnInteracted(object sender, EventArgs e)
	{
		if (fading_) return;
		fading_ = true;
		StartFadeoutAnimation();
	}

	private void OnFadeouted(object sender, EventArgs e)
	{
		CompletedAllInteraction();
	}

	/// <summary>
	/// This window is done.
	/// </summary>
	protected abstract void CompletedAllInteraction();
}
