using UnityEngine;

/// <summary>
/// Shows the time left until a limit, counting down every frame: the limit is seconds after
/// the moment the server's answer arrived (Time.unscaledTime then).
/// </summary>
public class MenuCountDown : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private UILabel label_;

	//期限切れで表示するもの(任意)
	[SerializeField]
	private GameObject expired_obj_;

	private int seconds_ = 0;
	private float received_time_ = 0.0f;
	private bool is_count_ = false;
	private int shown_ = int.MinValue;

	public UILabel label
	{
		get
		{
			if (label_ == null) label_ = GetComponentInChildren<UILabel>();
			return label_;
		}
	}

	/// <summary>
	/// Seconds left now (0 once the limit has passed).
	/// </summary>
	public int remain
	{
		get
		{
			int passed = Mathf.FloorToInt(Time.unscaledTime - received_time_);
			return Mathf.Max(0, seconds_ - passed);
		}
	}

	public bool is_expired { get { return is_count_ && remain <= 0; } }

	/// <summary>
	/// Starts counting down from seconds, measured from received_time.
	/// </summary>
	public void SetStartCountDown(int seconds, float received_time)
	{
		seconds_ = seconds;
		received_time_ = received_time;
		is_count_ = true;
		shown_ = int.MinValue;
		Refresh();
	}

	void Update()
	{
		if (is_count_) Refresh();
	}

	private void Refresh()
	{
		int left = remain;
		if (left == shown_) return;
		shown_ = left;
		if (label != null)
		{
			label.text = left > 0 ? Utility.ConvertUnixTimeToTime(left, Utility.TextPattern.Remained) : string.Empty;
		}
		if (expired_obj_ != null) expired_obj_.SetActive(left <= 0);
	}
}
