using UnityEngine;

/// <summary>
/// The "connecting" indicator that blocks the screen while a request runs. play() and stop()
/// nest: it shows from the first play until as many stops.
/// </summary>
public class ConnectingCtrl : MonoBehaviour
{
	[SerializeField]
	private GameObject body_;

	private int count_ = 0;

	public bool is_play { get { return count_ > 0; } }

	void Awake()
	{
		if (body_ != null) body_.SetActive(false);
	}

	public void play()
	{
		count_++;
		if (body_ != null) body_.SetActive(true);
	}

	public void stop()
	{
		if (count_ > 0) count_--;
		if (count_ == 0 && body_ != null) body_.SetActive(false);
	}
}
