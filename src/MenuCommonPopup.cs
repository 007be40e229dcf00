using UnityEngine;

/// <summary>
/// The common message popup that PopupSystem opens: header, message, an OK (yes) button and, in
/// the select modes, a back (no) button. A button calls its callback when one is set (the
/// caller then closes the popup), and closes the popup itself otherwise. close_call_back_ runs
/// when it has closed.
/// </summary>
public class MenuCommonPopup : PopupBase
{
	[SerializeField]
	private UILabel header_label_;

	[SerializeField]
	private UILabel message_label_;

	[SerializeField]
	private UILabel button_label_;

	[SerializeField]
	private UILabel back_button_label_;

	//OK(YES)ボタン
	[SerializeField]
	private Common.UI.ButtonObj ok_button_;

	//戻る(NO)ボタン
	[SerializeField]
	private Common.UI.ButtonObj no_button_;

	public WindowCallBack ok_call_back_ = null;
	public WindowCallBack no_call_back_ = null;
	public WindowCallBack close_call_back_ = null;

	private bool has_back_button_ = false;

	public override void Awake()
	{
		base.Awake();
		WireButton(ok_button_, "PushOkButton");
		WireButton(no_button_, "PushNoButton");
	}

	protected override void OnSpawned()
	{
		base.OnSpawned();
		ok_call_back_ = null;
		no_call_back_ = null;
		close_call_back_ = null;
		has_back_button_ = false;
		if (no_button_ != null) no_button_.gameObject.SetActive(false);
	}

	public void SetHeader(string key)
	{
		Common.UI.UIText.SetLabel(header_label_, key);
	}

	public void SetFixedHeader(string text)
	{
		if (header_label_ != null) header_label_.text = text;
	}

	/// <summary>
	/// Sets the message to the text of key, formatted with args ({0}, {1}...).
	/// </summary>
	public void SetMessage(string key, params object[] args)
	{
		if (message_label_ == null) return;
		Common.UI.UIText.SetLabel(message_label_, key);
		if (args != null && args.Length > 0)
		{
			try
			{
				message_label_.text = string.Format(message_label_.text, args);
			}
			catch (System.FormatException)
			{
				// A text without matching placeholders is shown as it is.
			}
		}
	}

	public void SetFixedMessage(string text)
	{
		if (message_label_ != null) message_label_.text = text;
	}

	/// <summary>
	/// Text of the OK (yes) button.
	/// </summary>
	public void SetButtonText(string key)
	{
		Common.UI.UIText.SetLabel(button_label_, key);
	}

	/// <summary>
	/// Text of the back (no) button; setting it shows the button.
	/// </summary>
	public void SetBackButtonText(string key)
	{
		has_back_button_ = true;
		if (no_button_ != null) no_button_.gameObject.SetActive(true);
		Common.UI.UIText.SetLabel(back_button_label_, key);
	}

	public override void Close(WindowCallBack one_shot_on_close)
	{
		WindowCallBack on_close = close_call_back_;
		base.Close(one_shot_on_close + on_close);
	}

	/// <summary>
	/// Closes without a callback to do it: through PopupSystem when it opened this popup (so it
	/// is despawned there), directly otherwise.
	/// </summary>
	private void CloseSelf()
	{
		PopupSystem popup_system = game_system.popup_system;
		if (popup_system != null && transform.parent == popup_system.transform && popup_system.is_popup_open)
		{
			popup_system.Close();
		}
		else
		{
			Close(null);
		}
	}

	/// <summary>
	/// OK (yes) button.
	/// </summary>
	public void PushOkButton()
	{
		if (ok_call_back_ != null)
		{
			ok_call_back_();
		}
		else
		{
			CloseSelf();
		}
	}

	/// <summary>
	/// Back (no) button.
	/// </summary>
	public void PushNoButton()
	{
		if (no_call_back_ != null)
		{
			no_call_back_();
		}
		else
		{
			CloseSelf();
		}
	}

	/// <summary>
	/// The back key answers no where there is a no button, OK otherwise.
	/// </summary>
	protected override void OnBackKey()
	{
		if (has_back_button_) PushNoButton();
		else PushOkButton();
	}
}
