using UnityEngine;

/// <summary>
/// The message window of a story scene. open() and close() are called every frame and answer
/// true once the window is fully open or closed. play() types the message out; a tap (on the
/// window's button, or the MessageButton given to play) shows it all at once, is_message_end
/// then holds, and the next tap ends the message (is_play turns false).
/// </summary>
public class MessageObj : MonoBehaviour
{
	private enum WindowState
	{
		Closed,
		Opening,
		Opened,
		Closing,
	}

	[SerializeField]
	private GameObject body_;

	[SerializeField]
	private UILabel message_label_;

	[SerializeField]
	private UILabel name_label_;

	//名前枠(位置ごと)
	[SerializeField]
	private GameObject[] name_plates_ = new GameObject[0];

	//ウィンドウのボタン
	[SerializeField]
	private Common.UI.ButtonObj button_obj_;

	//1秒に表示する文字数
	[SerializeField]
	private float chars_per_second_ = 40.0f;

	[SerializeField]
	private float open_time_ = 0.2f;

	private WindowState window_state_ = WindowState.Closed;
	private float window_time_ = 0.0f;
	private string message_ = string.Empty;
	private float shown_chars_ = 0.0f;
	private bool is_play_ = false;
	private bool is_message_end_ = false;
	private MessageButton message_button_;

	public Common.UI.ButtonObj button_obj { get { return button_obj_; } }

	/// <summary>
	/// True while a message plays (until the tap after it is all shown).
	/// </summary>
	public bool is_play { get { return is_play_; } }

	/// <summary>
	/// True once the whole message is shown.
	/// </summary>
	public bool is_message_end { get { return is_message_end_; } }

	/// <summary>
	/// True while the window is closed.
	/// </summary>
	public bool is_end { get { return window_state_ == WindowState.Closed; } }

	public bool is_open { get { return window_state_ == WindowState.Opened; } }

	public string message { get { return message_; } }

	void Awake()
	{
		if (button_obj_ != null) button_obj_.SetDefaultMessage(gameObject, "PushMessage");
		if (window_state_ == WindowState.Closed && body_ != null) body_.SetActive(false);
	}

	public void setMessage(string text)
	{
		message_ = text ?? string.Empty;
		shown_chars_ = 0.0f;
		is_message_end_ = false;
		if (message_label_ != null) message_label_.text = string.Empty;
	}

	/// <summary>
	/// Shows name on the name plate at position (an empty name or "-" hides the plates).
	/// </summary>
	public void setNamePlate(string name, int position)
	{
		bool shown = !string.IsNullOrEmpty(name) && name != "-";
		if (name_label_ != null) name_label_.text = shown ? name : string.Empty;
		for (int i = 0; i < name_plates_.Length; i++)
		{
			if (name_plates_[i] != null) name_plates_[i].SetActive(shown && i == position);
		}
	}

	/// <summary>
	/// Opens the window; true once it is open.
	/// </summary>
	public bool open()
	{
		if (window_state_ == WindowState.Closed || window_state_ == WindowState.Closing)
		{
			window_state_ = WindowState.Opening;
			window_time_ = 0.0f;
			if (body_ != null) body_.SetActive(true);
		}
		return window_state_ == WindowState.Opened;
	}

	/// <summary>
	/// Closes the window; true once it is closed.
	/// </summary>
	public bool close()
	{
		if (window_state_ == WindowState.Opened || window_state_ == WindowState.Opening)
		{
			window_state_ = WindowState.Closing;
			window_time_ = 0.0f;
			is_play_ = false;
		}
		return window_state_ == WindowState.Closed;
	}

	/// <summary>
	/// Starts typing the message; button (may be null) is another place to tap.
	/// </summary>
	public void play(MessageButton button)
	{
		if (message_button_ != null) message_button_.on_push -= PushMessage;
		message_button_ = button;
		if (message_button_ != null)
		{
			message_button_.is_push = false;
			message_button_.on_push += PushMessage;
		}
		shown_chars_ = 0.0f;
		is_message_end_ = message_.Length == 0;
		is_play_ = true;
		ShowChars();
	}

	/// <summary>
	/// A tap: shows the whole message, or ends it when it is all shown.
	/// </summary>
	public void PushMessage()
	{
		if (!is_play_) return;
		if (!is_message_end_)
		{
			shown_chars_ = message_.Length;
			is_message_end_ = true;
			ShowChars();
			return;
		}
		is_play_ = false;
		if (message_button_ != null) message_button_.on_push -= PushMessage;
		message_button_ = null;
	}

	void Update()
	{
		switch (window_state_)
		{
			case WindowState.Opening:
				window_time_ += Time.deltaTime;
				if (window_time_ >= open_time_) window_state_ = WindowState.Opened;
				break;
			case WindowState.Closing:
				window_time_ += Time.deltaTime;
				if (window_time_ >= open_time_)
				{
					window_state_ = WindowState.Closed;
					if (body_ != null) body_.SetActive(false);
				}
				break;
		}

		if (is_play_ && !is_message_end_)
		{
			shown_chars_ += chars_per_second_ * Time.deltaTime;
			if (shown_chars_ >= message_.Length)
			{
				shown_chars_ = message_.Length;
				is_message_end_ = true;
			}
			ShowChars();
		}
	}

	private void ShowChars()
	{
		if (message_label_ == null) return;
		int count = Mathf.Clamp(Mathf.FloorToInt(shown_chars_), 0, message_.Length);
		message_label_.text = message_.Substring(0, count);
	}
}
