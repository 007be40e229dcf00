using UnityEngine;

/// <summary>
/// The terms-of-use popup a new player sees: it stays open (is_open) until the player agrees or
/// disagrees; agreed tells which.
/// </summary>
public class AgreementPopup : PopupBase
{
	//同意する
	[SerializeField]
	private Common.UI.ButtonObj agree_button_;

	//同意しない
	[SerializeField]
	private Common.UI.ButtonObj disagree_button_;

	[SerializeField]
	private UILabel header_label_;

	[SerializeField]
	private UILabel message_label_;

	[SerializeField]
	private string header_text_key_ = "agreement_title";

	[SerializeField]
	private string message_text_key_ = "agreement_message";

	private bool waiting_ = false;

	/// <summary>
	/// True from Open until the popup has closed after an answer.
	/// </summary>
	public new bool is_open { get { return waiting_; } }

	/// <summary>
	/// True when the player agreed.
	/// </summary>
	public bool agreed { get; private set; }

	public override void Awake()
	{
		base.Awake();
		WireButton(agree_button_, "PushAgree");
		WireButton(disagree_button_, "PushDisagree");
	}

	public override void Open()
	{
		agreed = false;
		waiting_ = true;
		Common.UI.UIText.SetLabel(header_label_, header_text_key_);
		Common.UI.UIText.SetLabel(message_label_, message_text_key_);
		base.Open();
	}

	public void PushAgree()
	{
		Answer(true);
	}

	public void PushDisagree()
	{
		Answer(false);
	}

	protected override void OnBackKey()
	{
		Answer(false);
	}

	private void Answer(bool agree)
	{
		if (!waiting_ || is_animating) return;
		agreed = agree;
		GameSystem.instance.sound_ctrl.PlaySE(agree ? "se_co_0001" : "se_co_0003");
		Close(() =>
		{
			waiting_ = false;
			gameObject.SetActive(false);
		});
	}
}
