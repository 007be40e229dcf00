using UnityEngine;

/// <summary>
/// Counts a label's number from now to end over frame frames, shown with format
/// (int.ToString format, e.g. "#,0").
/// </summary>
public class CountAnimation : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private UILabel label_;

	public int now = 0;
	public int end = 0;
	public int frame = 30;
	public string format = string.Empty;

	private int start_ = 0;
	private int count_ = 0;
	private bool is_play_ = false;

	public bool is_play { get { return is_play_; } }

	public UILabel label
	{
		get
		{
			if (label_ == null) label_ = GetComponentInChildren<UILabel>();
			return label_;
		}
	}

	/// <summary>
	/// Shows now without counting.
	/// </summary>
	public void init()
	{
		is_play_ = false;
		count_ = 0;
		Show(now);
	}

	/// <summary>
	/// Starts counting from now to end.
	/// </summary>
	public void play()
	{
		start_ = now;
		count_ = 0;
		is_play_ = true;
		if (frame <= 0 || start_ == end)
		{
			stop();
		}
	}

	/// <summary>
	/// Jumps to end.
	/// </summary>
	public void stop()
	{
		is_play_ = false;
		now = end;
		Show(now);
	}

	void Update()
	{
		if (!is_play_) return;
		count_++;
		if (count_ >= frame)
		{
			stop();
			return;
		}
		now = start_ + (int)((long)(end - start_) * count_ / frame);
		Show(now);
	}

	private void Show(int value)
	{
		UILabel l = label;
		if (l == null) return;
		l.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
	}
}
