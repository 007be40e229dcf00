using UnityEngine;

/// <summary>
/// Full-screen flash for the adventure scripts: play() shows the flash widget in a colour at
/// full alpha and fades it out over the given seconds.
/// </summary>
public class FlashEffect : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private UIWidget widget_;

	private float time_ = 0.0f;
	private float duration_ = 0.0f;
	private bool is_play_ = false;

	public bool is_play { get { return is_play_; } }

	public UIWidget widget
	{
		get
		{
			if (widget_ == null) widget_ = GetComponentInChildren<UIWidget>();
			return widget_;
		}
	}

	/// <summary>
	/// Flashes in color, fading out over time seconds.
	/// </summary>
	public void play(Color color, float time)
	{
		duration_ = time;
		time_ = 0.0f;
		is_play_ = true;
		UIWidget w = widget;
		if (w != null)
		{
			color.a = 1.0f;
			w.color = color;
		}
		if (duration_ <= 0.0f) stop();
	}

	/// <summary>
	/// White flash.
	/// </summary>
	public void play(float time)
	{
		play(Color.white, time);
	}

	/// <summary>
	/// Ends the flash at once.
	/// </summary>
	public void stop()
	{
		is_play_ = false;
		UIWidget w = widget;
		if (w != null) w.alpha = 0.0f;
	}

	void Update()
	{
		if (!is_play_) return;
		time_ += Time.deltaTime;
		if (time_ >= duration_)
		{
			stop();
			return;
		}
		UIWidget w = widget;
		if (w != null) w.alpha = 1.0f - time_ / duration_;
	}
}
