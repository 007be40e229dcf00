/*
 * Counts frames and, once at least half a second of real time has passed, shows frames divided by
 * elapsed time, then restarts the count. For example, 30 frames in 0.5 s shows FPS: 60.0.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	private const float INTERVAL = 0.5f;

	[SerializeField] private UILabel FpsText_;

	private float old_time_;
	private int frame_;
	private float frame_rate_;

	// Use this for initialization
	void Start()
	{
		this.old_time_ = Time.realtimeSinceStartup;
		this.FpsText_.depth = 100;
	}

	// Update is called once per frame
	void Update()
	{
		this.frame_++;
		var diff_time = Time.realtimeSinceStartup - this.old_time_;
		if(FPSCounter.INTERVAL <= diff_time)
		{
			this.frame_rate_ = this.frame_ / diff_time;
			this.FpsText_.text = string.Format("FPS: {0:F1}", this.frame_rate_);
			this.old_time_ = Time.realtimeSinceStartup;
			this.frame_ = 0;
		}
	}
}
