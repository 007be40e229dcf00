using UnityEngine;

/// <summary>
/// Screen-covering transition effect. play() runs the covering half (in_time_ seconds) and then
/// holds with is_wait set; setting is_out runs the uncovering half (out_time_ seconds), after
/// which is_end and is_fade are set again. is_fade is true while the effect rests uncovered.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	private enum Phase
	{
		Idle,
		In,
		Wait,
		Out,
	}

	[SerializeField]
	private float in_time_ = 0.5f;

	[SerializeField]
	private float out_time_ = 0.5f;

	//覆う部分(表示/非表示を切り替える)
	[SerializeField]
	private GameObject body_;

	//覆い具合を付けるAnimator(任意)
	[SerializeField]
	private Animator animator_;

	private Phase phase_ = Phase.Idle;
	private float time_ = 0.0f;

	/// <summary>
	/// True while resting uncovered (before play and after the out half).
	/// </summary>
	public bool is_fade { get; private set; }

	/// <summary>
	/// True while the screen is covered and the effect waits for is_out.
	/// </summary>
	public bool is_wait { get; private set; }

	/// <summary>
	/// Set to start the uncovering half.
	/// </summary>
	public bool is_out { get; set; }

	/// <summary>
	/// True once the uncovering half has finished (and before the first play).
	/// </summary>
	public bool is_end { get; private set; }

	/// <summary>
	/// How far the screen is covered, 0..1.
	/// </summary>
	public float cover { get; private set; }

	public FadeEffect()
	{
		is_fade = true;
		is_end = true;
	}

	void Awake()
	{
		if (body_ != null) body_.SetActive(false);
	}

	/// <summary>
	/// Starts covering the screen.
	/// </summary>
	public void play()
	{
		phase_ = Phase.In;
		time_ = 0.0f;
		is_fade = false;
		is_wait = false;
		is_out = false;
		is_end = false;
		cover = 0.0f;
		if (body_ != null) body_.SetActive(true);
		if (animator_ != null) animator_.SetTrigger("in");
	}

	void Update()
	{
		switch (phase_)
		{
			case Phase.In:
				time_ += Time.deltaTime;
				cover = in_time_ > 0.0f ? Mathf.Clamp01(time_ / in_time_) : 1.0f;
				if (cover >= 1.0f)
				{
					phase_ = Phase.Wait;
					is_wait = true;
				}
				break;
			case Phase.Wait:
				if (is_out)
				{
					phase_ = Phase.Out;
					time_ = 0.0f;
					is_wait = false;
					if (animator_ != null) animator_.SetTrigger("out");
				}
				break;
			case Phase.Out:
				time_ += Time.deltaTime;
				cover = out_time_ > 0.0f ? 1.0f - Mathf.Clamp01(time_ / out_time_) : 0.0f;
				if (cover <= 0.0f)
				{
					phase_ = Phase.Idle;
					is_out = false;
					is_end = true;
					is_fade = true;
					if (body_ != null) body_.SetActive(false);
				}
				break;
		}
	}
}
